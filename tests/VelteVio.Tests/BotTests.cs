/*
 * Drives ScalaBot, IdleBot and TimeoutBot through real turns of a Game, and checks their policies,
 * CardsMatrix and AIHelper.GetOpeningRuns directly. Turn asks a bot for its actions, judges them
 * through the game's global validator and applies them, and fails the test on any refusal.
 * Scala40AIConfig is static, so the class sits in a collection that runs apart from the others.
 * Each test saves the settings in field initializers, changes them in the constructor or the test,
 * and restores them in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteVio.Scala40;
using VelteVio.Scala40.AI;
using Xunit;
using static VelteVio.Tests.Game;

namespace VelteVio.Tests
{
    /// <summary>
    /// DisableParallelization keeps this collection from running alongside any other, since its
    /// tests change static settings every other test would see.
    /// </summary>
    [CollectionDefinition("AI config", DisableParallelization = true)]
    public class AIConfigCollection
    {
    }

    /// <summary>
    /// The bots on real games, with the settings a released game uses; each test restores them.
    /// </summary>
    [Collection("AI config")]
    public class BotTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so these hold the values from before
        /// the constructor changes them. failureHandling is saved too, because some tests set it.
        /// </summary>
        readonly bool catchExceptions = Scala40AIConfig.CatchReasoningExceptions;
        readonly bool deterministic = Scala40AIConfig.AlwaysDeterministic;
        readonly Scala40AIConfig.ReasoningFailureHandling failureHandling = Scala40AIConfig.failureHandling;

        public BotTests()
        {
            Scala40AIConfig.CatchReasoningExceptions = true;
            Scala40AIConfig.AlwaysDeterministic = true;
        }

        public void Dispose()
        {
            Scala40AIConfig.CatchReasoningExceptions = catchExceptions;
            Scala40AIConfig.AlwaysDeterministic = deterministic;
            Scala40AIConfig.failureHandling = failureHandling;
        }

        /// <summary>Asks the bot, judges its actions as the game does, and plays them.</summary>
        static List<GameAction> Turn(Game game, IBot bot)
        {
            // One action is played as it is and several are wrapped for the current player.
            // Game.Play applies the action only when it is judged Ok, and the assert fails the
            // test otherwise.
            var actions = bot.CalculatePlay(game.State).ToList();
            var action = actions.Count == 1 ? actions[0] : new CompositeAction { PlayerId = game.State.CurrentPlayerId, Actions = actions };
            Assert.Equal(ActionValidity.Ok, game.Play(action));
            return actions;
        }

        [Fact]
        public void ScalaBotDrawsOpensAttachesAndDiscards()
        {
            var game = new Game();
            var state = game.State;
            // Turn 3 is past the first round, so opening and closing are allowed.
            state.CumulatedTurn = 3;
            // Player 1's run of 2-3-4 of Cuori, to which the 5 of Cuori in this hand can attach.
            var hearts = game.Table(1, C(2, Suit.Cuori), C(3, Suit.Cuori), C(4, Suit.Cuori));
            // The three kings score 30 and 5-6-7 of Picche 18, 48 in all, enough for an opening of
            // 40.
            game.SetHand(0, C(13, Suit.Cuori), C(13, Suit.Quadri), C(13, Suit.Fiori), C(5, Suit.Picche), C(6, Suit.Picche), C(7, Suit.Picche),
                C(5, Suit.Cuori), C(2, Suit.Fiori), C(4, Suit.Quadri), C(10, Suit.Fiori), C(11, Suit.Quadri), C(1, Suit.Picche), C(9, Suit.Cuori));
            // The last card is the top of the stock, so the Draw takes this second-deck 8 of
            // Fiori.
            game.Place(state.Mazzo.Cards, C(8, Suit.Fiori, 1));
            var bot = new ScalaBot(state.Players[0], game.RunValidator, game.Local);

            Assert.IsType<Draw>(Assert.Single(Turn(game, bot)));

            var open = Turn(game, bot);
            Assert.IsType<ConfirmOpen>(open.Last());
            Assert.Equal(2, open.OfType<MakeRun>().Count());
            Assert.True(state.Players[0].Aperto);

            // Only after opening can the bot attach: the 5 of Cuori goes onto player 1's run.
            var attach = (MakeRun)Assert.Single(Turn(game, bot));
            Assert.Equal(hearts.Id, attach.AttachTo.Value);
            Assert.Equal(new[] { C(5, Suit.Cuori) }, attach.SelectedCards);

            // The bot discards a card that fits no run on the table, and the turn passes to player
            // 1.
            var discard = (Discard)Assert.Single(Turn(game, bot));
            Assert.False(AIHelper.CanAttach(discard.SelectedCard, state.Giochi.Runs, game.RunValidator));
            Assert.Equal(1, state.CurrentPlayerId);
        }

        [Fact]
        public void ScalaBotOpensToCloseOnlyAfterTheFirstRound()
        {
            foreach (var turn in new[] { 1, 3 })
            {
                var game = new Game();
                var state = game.State;
                state.CumulatedTurn = turn;
                // Two five-card sequences of 20 points each plus ace-2-3 of Cuori, with the ace
                // low, use all 13 cards. After drawing the king of Picche, opening everything
                // leaves one card.
                game.SetHand(0, C(2, Suit.Quadri), C(3, Suit.Quadri), C(4, Suit.Quadri), C(5, Suit.Quadri), C(6, Suit.Quadri),
                    C(2, Suit.Fiori), C(3, Suit.Fiori), C(4, Suit.Fiori), C(5, Suit.Fiori), C(6, Suit.Fiori), C(1, Suit.Cuori), C(2, Suit.Cuori), C(3, Suit.Cuori));
                game.Place(state.Mazzo.Cards, C(13, Suit.Picche));
                game.Play(new Draw());
                var bot = new ScalaBot(state.Players[0], game.RunValidator, game.Local);
                // In the first round opening with all cards but one would leave a closing discard.
                Turn(game, bot);
                // At turn 1 the bot does not open and ends with 13 of the 14 cards it held after
                // the draw; at turn 3 it opens, keeping only the king.
                Assert.Equal(turn > 1, state.Players[0].Aperto);
                Assert.Equal(turn > 1 ? 1 : 13, state.Players[0].Mano.Cards.Count);
            }
        }

        [Fact]
        public void FallbackBotsDrawAndDiscard()
        {
            var game = new Game();
            var idle = new IdleBot(game.Local);
            Assert.IsType<Draw>(Assert.Single(Turn(game, idle)));
            Assert.IsType<Discard>(Assert.Single(Turn(game, idle)));

            var timeout = new TimeoutBot(game.State.Players[1], game.RunValidator, game.Local);
            Assert.IsType<Draw>(Assert.Single(Turn(game, timeout)));
            Assert.IsType<Discard>(Assert.Single(Turn(game, timeout)));
            // IdleBot played player 0's turn and TimeoutBot player 1's, so the turn is back with
            // player 0.
            Assert.Equal(0, game.State.CurrentPlayerId);
        }

        [Fact]
        public void PoliciesAreAddedAndRemovedOnTheNextCall()
        {
            var game = new Game();
            game.Play(new Draw());
            var bot = new ScalaBot(game.State.Players[0], game.RunValidator, game.Local);
            // With every discard policy queued for removal, the next call finds no discard and
            // returns no actions.
            bot.policiesToRemove.AddRange(bot.DiscardPolicies);
            Assert.Empty(bot.CalculatePlay(game.State));

            bot.policiesToAdd.Add(new DiscardPolicy_DiscardRandom(bot));
            Assert.IsType<Discard>(Assert.Single(Turn(game, bot)));
        }

        [Fact]
        public void APolicyThatFindsNothingFailsAsConfigured()
        {
            var game = new Game();
            // With an empty stock, the always-draw-from-talon policy finds nothing, and the three
            // failure settings give an empty list, null, or an exception about the empty deck.
            game.State.Mazzo.Cards.Clear();
            var policy = new DrawPolicy_AlwaysDrawFromTalon(new ScalaBot(game.State.Players[0], game.RunValidator, game.Local));

            Scala40AIConfig.failureHandling = Scala40AIConfig.ReasoningFailureHandling.EmptyList;
            Assert.Empty(policy.Evaluate(game.State));
            Scala40AIConfig.failureHandling = Scala40AIConfig.ReasoningFailureHandling.Null;
            Assert.Null(policy.Evaluate(game.State));
            Scala40AIConfig.failureHandling = Scala40AIConfig.ReasoningFailureHandling.ThrowException;
            var error = Assert.Throws<Scala40IAException>(() => policy.Evaluate(game.State));
            Assert.Contains("empty deck", error.Message);

            // A policy whose reasoning throws fails the same way.
            var broken = new BrokenPolicy(new ScalaBot(game.State.Players[0], game.RunValidator, game.Local));
            // With catching on, the thrown exception sits two InnerException levels under the
            // Scala40IAException. With catching off and ThrowException set it escapes unchanged,
            // while EmptyList still yields an empty list.
            Assert.IsType<InvalidOperationException>(Assert.Throws<Scala40IAException>(() => broken.Evaluate(game.State)).InnerException.InnerException);
            Scala40AIConfig.CatchReasoningExceptions = false;
            Assert.Throws<InvalidOperationException>(() => broken.Evaluate(game.State));
            Scala40AIConfig.failureHandling = Scala40AIConfig.ReasoningFailureHandling.EmptyList;
            Assert.Empty(broken.Evaluate(game.State));
        }

        class BrokenPolicy : DrawPolicy
        {
            public BrokenPolicy(ScalaBot bot) : base(bot) { }
            protected override List<GameAction> Evaluate_Internal(GameState gameState, List<GameAction> prevActions = null) => throw new InvalidOperationException();
        }

        /// <summary>
        /// Builds the card matrix, passes whether any joker is present, and turns each valid matrix
        /// back into cards; the joker reported through out is dropped.
        /// </summary>
        static List<List<Card>> Runs(params Card[] hand)
        {
            var cards = hand.ToList();
            return CardsMatrix.GetValidMatrices(CardsMatrix.GetMatrixFromCardsList(cards), cards.Any(c => c.Jolly))
                .Select(m => { Card joker; return CardsMatrix.GetCardsListFromMatrix(m, cards, out joker); })
                .ToList();
        }

        [Fact]
        public void CardsMatrixFindsSequencesAndGroups()
        {
            var found = Runs(C(4, Suit.Cuori), C(5, Suit.Cuori), C(6, Suit.Cuori), C(9, Suit.Fiori), C(9, Suit.Quadri), C(9, Suit.Picche), C(2, Suit.Fiori));
            Assert.Contains(found, r => r.SequenceEqual(new[] { C(4, Suit.Cuori), C(5, Suit.Cuori), C(6, Suit.Cuori) }));
            // The group is ordered by Id before comparing, since its order in the result is not
            // fixed.
            Assert.Contains(found, r => r.OrderBy(c => c.Id).SequenceEqual(new[] { C(9, Suit.Quadri), C(9, Suit.Fiori), C(9, Suit.Picche) }));
            Assert.DoesNotContain(found, r => r.Contains(C(2, Suit.Fiori)));

            var withJoker = Runs(C(4, Suit.Cuori), C(6, Suit.Cuori), C(9, Suit.Fiori), C(9, Suit.Quadri), Joker());
            // The joker stands between the 4 and the 6, where the missing 5 would be.
            Assert.Contains(withJoker, r => r.SequenceEqual(new[] { C(4, Suit.Cuori), Joker(), C(6, Suit.Cuori) }));
            Assert.Contains(withJoker, r => r.Count == 3 && r.Contains(C(9, Suit.Fiori)) && r.Contains(C(9, Suit.Quadri)) && r.Contains(Joker()));

            // A cell counting two copies takes the second from a joker.
            Card replaced;
            // Both copies of the 7 of Cuori fall in one matrix cell counted twice; read against a
            // list with one 7 and a joker, the second copy becomes the joker.
            var twice = CardsMatrix.GetMatrixFromCardsList(new List<Card> { C(7, Suit.Cuori), C(7, Suit.Cuori, 1) });
            Assert.Equal(new[] { C(7, Suit.Cuori), Joker() }, CardsMatrix.GetCardsListFromMatrix(twice, new List<Card> { C(7, Suit.Cuori), Joker() }, out replaced));
        }

        [Fact]
        public void OpeningRunsAreSearchedUpToThreeRuns()
        {
            var game = new Game();
            // Three runs of 18, 15 and 9 points open only together.
            var three = new List<Card> { C(5, Suit.Cuori), C(6, Suit.Cuori), C(7, Suit.Cuori), C(4, Suit.Picche), C(5, Suit.Picche), C(6, Suit.Picche),
                C(2, Suit.Fiori), C(3, Suit.Fiori), C(4, Suit.Fiori), C(10, Suit.Quadri), C(13, Suit.Quadri) };
            Assert.Equal(3, Assert.Single(AIHelper.GetOpeningRuns(three, 3, 1000, game.State, game.RunValidator)).Count);

            // A joker used by pairs that already reach 40 is still there for a third run.
            var withJoker = new List<Card> { C(3, Suit.Quadri), C(3, Suit.Fiori), C(3, Suit.Picche), C(7, Suit.Picche), C(8, Suit.Picche), C(9, Suit.Picche),
                C(8, Suit.Quadri), C(9, Suit.Quadri), Joker(), C(5, Suit.Cuori), C(13, Suit.Fiori) };
            // 7-8-9 of Picche score 24, and 8-9 of Quadri with the joker score at least 24, so
            // this pair alone passes 40. The combination asked for adds the group of 3s as a third
            // run.
            Assert.Contains(AIHelper.GetOpeningRuns(withJoker, 3, 1000, game.State, game.RunValidator), c => c.Count == 3 && c.Any(r => r.Cards.Contains(Joker())));
        }
    }
}
