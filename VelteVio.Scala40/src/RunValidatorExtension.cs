/*
 * Extension methods on IRunValidator that answer whether cards form a run or extend one, by
 * building a temporary Run and passing it to Validate. The attach checks join the new cards with
 * the target run's cards and joker replacement, and a null target falls back to forming a run from
 * the cards alone. A result that needs a joker replacement is reported through the ambiguousJoker
 * output.
 */
using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40
{
    public static class RunValidatorExtension
    {
        public static bool IsValid(this IRunValidator validator, Run run)
        {
            return RunValidityExtension.Valid(validator.Validate(run));
        }

        public static bool CanMakeRun(this IRunValidator validator,
                                      IEnumerable<Card> cards,
                                      out bool ambiguousJoker,
                                      Card jokerReplacement = null)
        {
            var tmpRun = new Run
            {
                Cards = cards.ToList(),
                JokerReplacement = jokerReplacement
            };
            var outcome = validator.Validate(tmpRun);
            // ambiguousJoker is true only when Validate reports NeedsJokerReplacement, separately
            // from whether Valid accepts the outcome.
            ambiguousJoker = (outcome == RunValidity.NeedsJokerReplacement);
            return RunValidityExtension.Valid(outcome);
        }

        public static bool CanAttach(this IRunValidator validator,
                                     IList<Card> cards,
                                     Run attachTo)
        {
            bool ambiguousJoker;
            // An attach that only lacks a joker replacement still counts as possible here.
            return CanAttach(validator, cards, attachTo, out ambiguousJoker) || ambiguousJoker;
        }

        public static bool CanAttach(this IRunValidator validator,
                                     IList<Card> cards,
                                     Run attachTo,
                                     out bool ambiguousJoker,
                                     Card jokerReplacement = null)
        {
            if (attachTo == null)
            {
                // With no target run the cards must form a run on their own.
                return CanMakeRun(validator, cards, out ambiguousJoker, jokerReplacement);
            }
            // Cards with a joker cannot be attached to a run that already holds one.
            if (attachTo.Cards.Any(c => c.Jolly) && cards.Any(c => c.Jolly))
            {
                ambiguousJoker = false;
                return false;
            }
            // If a new card has the same face value as the card the target's joker stands for,
            // every joker is removed from the combined cards and the replacement is cleared, so
            // validation sees the real card in the joker's place.
            bool attachingResolvesJoker = (attachTo.JokerReplacement != null) && cards.Any(c => c.EqualsFaceValue(attachTo.JokerReplacement));
            var tmpRun = new Run()
            {
                Cards = cards.Concat(attachTo.Cards).ToList(),
                JokerReplacement = attachTo.JokerReplacement ?? jokerReplacement
            };
            if (attachingResolvesJoker)
            {
                tmpRun.Cards.RemoveAll(c => c.Jolly);
                tmpRun.JokerReplacement = null;
            }
            var outcome = validator.Validate(tmpRun);
            ambiguousJoker = (outcome == RunValidity.NeedsJokerReplacement);
            return RunValidityExtension.Valid(outcome);
        }
    }
}
