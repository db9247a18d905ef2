/*
 * Exercises the Scala 40 run rules. RunValidator sorts card lists into groups (one rank, different
 * suits) and sequences (one suit, consecutive ranks), stores in JokerReplacement the card a joker
 * stands for, and answers whether cards can form or extend a run. RunSorter, JokerPositionSelector
 * and ScoreCalculator each take that validator and build on its verdicts to order runs, list joker
 * placements and score runs.
 */
using System.Collections.Generic;
using System.Linq;
using VelteVio.Scala40;
using Xunit;
using static VelteVio.Tests.Game;

namespace VelteVio.Tests
{
    public class RunTests
    {
        readonly RunValidator validator = new RunValidator();

        static Run R(params Card[] cards) => new Run { Cards = cards.ToList() };

        [Fact]
        public void GroupsAreValidated()
        {
            Assert.Equal(RunValidity.ValidGroup, validator.Validate(R(C(7, Suit.Cuori), C(7, Suit.Quadri), C(7, Suit.Fiori))));
            var withJoker = R(C(7, Suit.Cuori), Joker(), C(7, Suit.Quadri), C(7, Suit.Picche));
            Assert.Equal(RunValidity.ValidGroup, validator.Validate(withJoker));
            // With Cuori, Quadri and Picche present, Fiori is the only free suit, so the joker is
            // fixed as that seven.
            Assert.Equal(C(7, Suit.Fiori), withJoker.JokerReplacement);
            // With two suits free, the joker's card is undecided, so Validate asks for a
            // replacement instead of accepting the group.
            Assert.Equal(RunValidity.NeedsJokerReplacement, validator.Validate(R(C(7, Suit.Cuori), C(7, Suit.Quadri), Joker())));
            // Two Cuori sevens that differ only in the third argument still break the group, while
            // two identical cards are reported as DuplicateCard.
            Assert.False(validator.IsValid(R(C(7, Suit.Cuori), C(7, Suit.Cuori, 1), C(7, Suit.Quadri))));
            Assert.Equal(RunValidity.DuplicateCard, validator.Validate(R(C(7, Suit.Cuori), C(7, Suit.Cuori), C(7, Suit.Quadri))));
            Assert.Equal(RunValidity.LessThanThreeCards, validator.Validate(R(C(7, Suit.Cuori), C(7, Suit.Quadri))));
            Assert.Equal(RunValidity.AllJokers, validator.Validate(R(Joker(0), Joker(1), Joker(2))));
        }

        [Fact]
        public void SequencesAreValidated()
        {
            Assert.Equal(RunValidity.ValidSequence, validator.Validate(R(C(1, Suit.Fiori), C(2, Suit.Fiori), C(3, Suit.Fiori))));
            // Q-K-A gets its own result, apart from a low-ace sequence like A-2-3.
            Assert.Equal(RunValidity.ValidSequenceFromAce, validator.Validate(R(C(12, Suit.Fiori), C(13, Suit.Fiori), C(1, Suit.Fiori))));
            var gap = R(C(4, Suit.Cuori), Joker(), C(6, Suit.Cuori));
            Assert.Equal(RunValidity.ValidSequence, validator.Validate(gap));
            Assert.Equal(C(5, Suit.Cuori), gap.JokerReplacement);
            // Two jokers filling 5 and 6 between 4 and 7 are still rejected.
            Assert.False(validator.IsValid(R(C(4, Suit.Cuori), Joker(0), Joker(1), C(7, Suit.Cuori))));
            // 2-3-6 leaves 4 and 5 missing with no joker to fill them.
            Assert.Equal(RunValidity.GapTooLong, validator.Validate(R(C(2, Suit.Cuori), C(3, Suit.Cuori), C(6, Suit.Cuori))));
            Assert.Equal(RunValidity.SuitNotMatch, validator.Validate(R(C(2, Suit.Cuori), C(3, Suit.Cuori), C(4, Suit.Quadri))));
            // K-A-2 fails: the ace does not link a king to a two.
            Assert.Equal(RunValidity.GapTooLong, validator.Validate(R(C(13, Suit.Cuori), C(1, Suit.Cuori), C(2, Suit.Cuori))));
        }

        [Fact]
        public void CardsAreAskedToFormOrExtendARun()
        {
            var table = R(C(5, Suit.Picche), C(6, Suit.Picche), C(7, Suit.Picche));
            // 8 extends 5-6-7 but 9 would leave a gap; a joker cannot join 4-J-6, which already
            // holds one.
            Assert.True(validator.CanAttach(new[] { C(8, Suit.Picche) }, table));
            Assert.False(validator.CanAttach(new[] { C(9, Suit.Picche) }, table));
            Assert.False(validator.CanAttach(new[] { Joker() }, R(C(4, Suit.Cuori), Joker(1), C(6, Suit.Cuori))));

            bool ambiguous;
            // A lone joker could go below 5 or above 7, so the out overload says false and sets
            // ambiguous, the two-argument form accepts, and naming 8 Picche settles it.
            Assert.False(validator.CanAttach(new[] { Joker() }, table, out ambiguous));
            Assert.True(ambiguous);
            Assert.True(validator.CanAttach(new[] { Joker() }, table));
            Assert.True(validator.CanAttach(new[] { Joker() }, table, out ambiguous, C(8, Suit.Picche)));

            // 9-9-joker leaves two free suits until the joker is named 9 Picche; CanAttach with a
            // null run gives the same answer here.
            Assert.False(validator.CanMakeRun(new[] { C(9, Suit.Cuori), C(9, Suit.Fiori), Joker() }, out ambiguous));
            Assert.True(ambiguous);
            Assert.True(validator.CanMakeRun(new[] { C(9, Suit.Cuori), C(9, Suit.Fiori), Joker() }, out ambiguous, C(9, Suit.Picche)));
            Assert.True(validator.CanAttach(new[] { C(9, Suit.Cuori), C(9, Suit.Fiori), Joker() }, null, out ambiguous, C(9, Suit.Picche)));
            // Unrelated cards fail outright and leave ambiguous false.
            Assert.False(validator.CanMakeRun(new[] { C(9, Suit.Cuori), C(2, Suit.Fiori), C(5, Suit.Fiori) }, out ambiguous));
            Assert.False(ambiguous);

            // Playing the card a table joker stands for frees it.
            var withJoker = R(C(4, Suit.Cuori), Joker(1), C(6, Suit.Cuori));
            // This Validate call fills in withJoker.JokerReplacement (5 Cuori, as in the gap case
            // above) before the attach check.
            validator.Validate(withJoker);
            Assert.True(validator.CanAttach(new[] { C(5, Suit.Cuori, 1) }, withJoker));
        }

        [Fact]
        public void RunsAreSorted()
        {
            var sorter = new RunSorter(validator);
            var group = R(C(7, Suit.Picche), Joker(), C(7, Suit.Cuori));
            // Setting JokerReplacement by hand fixes the joker as 7 Quadri before sorting.
            group.JokerReplacement = C(7, Suit.Quadri);
            sorter.Sort(group);
            // Suits follow on cyclically from the missing one (Fiori).
            Assert.Equal(new[] { C(7, Suit.Picche), C(7, Suit.Cuori), Joker() }, group.Cards);

            var sequence = R(C(6, Suit.Cuori), Joker(), C(4, Suit.Cuori));
            sorter.Sort(sequence);
            // A sequence comes out in ascending rank with the joker in the gap.
            Assert.Equal(new[] { C(4, Suit.Cuori), Joker(), C(6, Suit.Cuori) }, sequence.Cards);

            var high = R(C(1, Suit.Cuori), C(13, Suit.Cuori), C(12, Suit.Cuori));
            sorter.Sort(high);
            // The high ace sorts after the king.
            Assert.Equal(new[] { 12, 13, 1 }, high.Cards.Select(c => c.Rank));

            // A joker in the middle of 13 cards keeps its place; in all 14 it is the ace after the king.
            var thirteen = R(Enumerable.Range(1, 13).Where(r => r != 6).Select(r => C(r, Suit.Cuori)).Reverse().Append(Joker()).ToArray());
            sorter.Sort(thirteen);
            Assert.Equal(Joker(), thirteen.Cards[5]);
            var fourteen = R(Enumerable.Range(1, 13).Select(r => C(r, Suit.Cuori)).Prepend(Joker()).ToArray());
            sorter.Sort(fourteen);
            Assert.Equal(Joker(), fourteen.Cards.Last());
            // 1-5-9 is no run, so Sort throws rather than guessing an order.
            Assert.Throws<InvalidRunException>(() => sorter.Sort(R(C(1, Suit.Cuori), C(5, Suit.Cuori), C(9, Suit.Cuori))));
        }

        [Fact]
        public void JokerAlternativesAreListed()
        {
            var selector = new JokerPositionSelector(validator);
            // Each alternative is a card the joker could stand for: the two free suits of the
            // nines, or 4 or 7 around 5-6.
            Assert.Equal(new[] { C(9, Suit.Quadri), C(9, Suit.Picche) },
                selector.GetJokerPositionAlternatives(R(C(9, Suit.Cuori), Joker(), C(9, Suit.Fiori))));
            Assert.Equal(new[] { C(4, Suit.Picche), C(7, Suit.Picche) },
                selector.GetJokerPositionAlternatives(R(C(5, Suit.Picche), C(6, Suit.Picche), Joker())));
            Assert.Equal(new[] { C(5, Suit.Cuori) },
                selector.GetJokerPositionAlternatives(R(C(4, Suit.Cuori), Joker(), C(6, Suit.Cuori))));
            // A run without a joker has nothing to list, while an invalid run throws.
            Assert.Empty(selector.GetJokerPositionAlternatives(R(C(4, Suit.Cuori), C(5, Suit.Cuori), C(6, Suit.Cuori))));
            Assert.Throws<InvalidRunException>(() => selector.GetJokerPositionAlternatives(R(C(4, Suit.Cuori), C(9, Suit.Fiori), Joker())));
        }

        [Fact]
        public void RunsAreScored()
        {
            var scores = new ScoreCalculator(validator);
            // Aces count 1 in A-2-3 (1+2+3 = 6) but 11 each in the group of three (33); Q-K-A
            // gives 31.
            Assert.Equal(6, scores.GetScore(R(C(1, Suit.Fiori), C(2, Suit.Fiori), C(3, Suit.Fiori))));
            Assert.Equal(31, scores.GetScore(R(C(12, Suit.Fiori), C(13, Suit.Fiori), C(1, Suit.Fiori))));
            Assert.Equal(33, scores.GetScore(R(C(1, Suit.Fiori), C(1, Suit.Cuori), C(1, Suit.Picche))));
            // The joker takes its replacement's value: 4+5+6 = 15, and four tens make 40; an
            // invalid run scores 0, and a list sums its runs, 6+15 = 21.
            Assert.Equal(15, scores.GetScore(R(C(4, Suit.Cuori), Joker(), C(6, Suit.Cuori))));
            Assert.Equal(40, scores.GetScore(R(C(10, Suit.Cuori), Joker(), C(10, Suit.Fiori), C(10, Suit.Picche))));
            Assert.Equal(0, scores.GetScore(R(C(4, Suit.Cuori), C(9, Suit.Fiori), C(1, Suit.Cuori))));
            Assert.Equal(21, scores.GetScore(new List<Run> { R(C(1, Suit.Fiori), C(2, Suit.Fiori), C(3, Suit.Fiori)), R(C(4, Suit.Cuori), Joker(), C(6, Suit.Cuori)) }));
        }
    }
}
