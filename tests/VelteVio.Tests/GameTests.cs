/*
 * Plays the rules through Game: each test arranges the cards with SetHand, Place and Table, then
 * checks moves with Judge, which leaves the state untouched, or with Play, which applies them only
 * when Ok. The asserts cover the ActionValidity codes and the state afterwards. Make, Attach and
 * All build the actions. InPlay skips the draw so tests start in player 0's Play phase after the
 * first round. Tests cover dealing, drawing, refilling the stock, opening, attaching, swapping a
 * joker, and closing with final scores.
 */
using System.Collections.Generic;
using System.Linq;
using VelteVio.Scala40;
using Xunit;
using static VelteVio.Tests.Game;

namespace VelteVio.Tests
{
    public class GameTests
    {
        static MakeRun Make(int player, params Card[] cards) => new MakeRun { PlayerId = player, SelectedCards = cards.ToList() };
        static MakeRun Attach(int player, Run run, params Card[] cards) => new MakeRun { PlayerId = player, SelectedCards = cards.ToList(), AttachTo = run };
        static CompositeAction All(params GameAction[] actions) => new CompositeAction { Actions = actions.ToList() };

        /// <summary>Player 0 in its Play phase, after the first round, holding these cards.</summary>
        static Game InPlay(params Card[] hand)
        {
            var game = new Game();
            // CumulatedTurn 3 puts the game after the first round, and the phase is set to Play
            // directly, skipping the draw.
            game.State.CumulatedTurn = 3;
            game.SetHand(0, hand);
            game.State.TurnPhase = TurnPhase.Play;
            return game;
        }

        [Fact]
        public void StartGameDealsThirteenEachAndOneDiscard()
        {
            var game = new Game(start: false);
            // Without StartGame the phase is still None, so a Draw is refused.
            Assert.Equal(ActionValidity.WrongTurnPhase, game.Judge(new Draw()));
            Assert.Equal(ActionValidity.Ok, game.Play(new StartGame()));

            var state = game.State;
            Assert.All(state.Players, p => Assert.Equal(13, p.Mano.Cards.Count));
            Assert.Single(state.Scarti.Cards);
            // 108 cards minus 2 hands of 13 and the 1 discard leaves 81 in the stock.
            Assert.Equal(108 - 27, state.Mazzo.Cards.Count);
            Assert.Equal(TurnPhase.Draw, state.TurnPhase);
            Assert.Equal(1, state.CumulatedTurn);
            Assert.Equal(-1, state.WinnerId);
            Assert.Equal(ActionValidity.GameStarted, game.Judge(new StartGame()));

            var same = new Game();
            // A second Game with the default seed deals the same hands.
            Assert.Equal(state.Players[1].Mano.Cards, same.State.Players[1].Mano.Cards);
        }

        [Fact]
        public void TurnsDrawPickUpAndDiscard()
        {
            var game = new Game();
            var state = game.State;
            var top = state.Mazzo.Cards.Last();
            Assert.Equal(ActionValidity.NotYourTurn, game.Judge(new Draw { PlayerId = 1 }));
            Assert.Equal(ActionValidity.MustDrawFirst, game.Judge(new Discard { SelectedCard = state.Players[0].Mano[0] }));
            Assert.Equal(ActionValidity.MustDrawFirst, game.Judge(Make(0, state.Players[0].Mano[0])));
            Assert.Equal(ActionValidity.MustDrawFirst, game.Judge(new ConfirmOpen()));
            // Taking the discard alone is refused; the pick-up test below plays it within a
            // composite opening.
            Assert.Equal(ActionValidity.PickWasteNeedsPlay, game.Judge(new PickUp()));

            Assert.Equal(ActionValidity.Ok, game.Play(new Draw()));
            Assert.Equal(top, state.Players[0].Mano.Cards.Last());
            Assert.Equal(TurnPhase.Play, state.TurnPhase);
            Assert.Equal(ActionValidity.WrongTurnPhase, game.Judge(new Draw()));
            Assert.Equal(ActionValidity.WrongTurnPhase, game.Judge(new PickUp()));
            Assert.Equal(ActionValidity.CardNotInYourHand, game.Judge(new Discard { SelectedCard = state.Players[1].Mano[0] }));

            Assert.Equal(ActionValidity.Ok, game.Play(new Discard { SelectedCard = top }));
            Assert.Equal(top, state.Scarti.Cards.Last());
            Assert.Equal(1, state.CurrentPlayerId);
            Assert.Equal(TurnPhase.Draw, state.TurnPhase);
            // The turn count goes from 1 to 2 when player 0 discards, so it counts each player's
            // turn.
            Assert.Equal(2, state.CumulatedTurn);

            state.Mazzo.Cards.Clear();
            // These are judged for player 1, whose turn it now is.
            Assert.Equal(ActionValidity.EmptyStock, game.Judge(new Draw { PlayerId = 1 }));
            state.Scarti.Cards.Clear();
            Assert.Equal(ActionValidity.EmptyWaste, game.Judge(new PickUp { PlayerId = 1 }));
        }

        [Fact]
        public void ADrawThatEmptiesTheStockRefillsItFromTheDiscards()
        {
            var game = new Game();
            var state = game.State;
            var last = state.Mazzo.Cards.Last();
            // Moves every stock card but the top one to the discards, so the draw empties the
            // stock.
            game.Place(state.Scarti.Cards, state.Mazzo.Cards.Take(state.Mazzo.Cards.Count - 1).ToArray());
            var topDiscard = state.Scarti.Cards.Last();
            int discards = state.Scarti.Cards.Count;

            Assert.Equal(ActionValidity.Ok, game.Play(new Draw()));
            Assert.Contains(last, state.Players[0].Mano.Cards);
            // The refill takes all discards but the top one, leaving only that card in the discard
            // pile.
            Assert.Equal(new[] { topDiscard }, state.Scarti.Cards);
            Assert.Equal(discards - 1, state.Mazzo.Cards.Count);
        }

        [Fact]
        public void RunsAreJudgedBeforeTheyArePlayed()
        {
            var game = InPlay(C(2, Suit.Cuori), C(3, Suit.Cuori), C(4, Suit.Cuori), C(9, Suit.Fiori), C(9, Suit.Quadri), Joker(), C(5, Suit.Picche));
            Assert.Equal(ActionValidity.NoCardSelected, game.Judge(Make(0)));
            // The 4 of Cuori from deck 1 is not in the hand; only the deck-0 copy is.
            Assert.Equal(ActionValidity.CardNotInYourHand, game.Judge(Make(0, C(2, Suit.Cuori), C(3, Suit.Cuori), C(4, Suit.Cuori, 1))));
            Assert.Equal(ActionValidity.InvalidRun, game.Judge(Make(0, C(2, Suit.Cuori), C(3, Suit.Cuori), C(9, Suit.Fiori))));
            // A joker in a group needs JokerReplaces to say which card it stands for; once that is
            // given, the next check reports MustOpen.
            Assert.Equal(ActionValidity.NeedsJokerReplacement, game.Judge(Make(0, C(9, Suit.Fiori), C(9, Suit.Quadri), Joker())));
            Assert.Equal(ActionValidity.MustOpen, game.Judge(Make(0, C(2, Suit.Cuori), C(3, Suit.Cuori), C(4, Suit.Cuori))));
            Assert.Equal(ActionValidity.MustOpen, game.Judge(new MakeRun { SelectedCards = new[] { C(9, Suit.Fiori), C(9, Suit.Quadri), Joker() }, JokerReplaces = C(9, Suit.Picche) }));
            // 2+3+4 scores 9, far short of the 40 needed to open.
            Assert.Equal(ActionValidity.CannotOpen, game.Judge(All(Make(0, C(2, Suit.Cuori), C(3, Suit.Cuori), C(4, Suit.Cuori)), new ConfirmOpen())));
            // The local validator does not judge composites itself; it answers CompositeAction.
            Assert.Equal(ActionValidity.CompositeAction, All(new Draw()).Accept(game.Local, game.State));

            var table = game.Table(1, C(6, Suit.Picche), C(7, Suit.Picche), C(8, Suit.Picche));
            Assert.Equal(ActionValidity.AttachNeedsOpened, game.Judge(Attach(0, table, C(5, Suit.Picche))));

            game.SetHand(0, C(2, Suit.Cuori), C(3, Suit.Cuori), C(4, Suit.Cuori));
            // Using all three cards in a run would leave nothing to discard.
            Assert.Equal(ActionValidity.MustDiscardToClose, game.Judge(Make(0, C(2, Suit.Cuori), C(3, Suit.Cuori), C(4, Suit.Cuori))));
        }

        [Fact]
        public void OpeningWithFortyPointsIsAcceptedAndPlayed()
        {
            var kings = new[] { C(13, Suit.Cuori), C(13, Suit.Quadri), C(13, Suit.Fiori) };
            var spades = new[] { C(5, Suit.Picche), C(6, Suit.Picche), C(7, Suit.Picche) };
            var game = InPlay(kings.Concat(spades).Concat(new[] { C(2, Suit.Cuori), C(9, Suit.Fiori) }).ToArray());
            // Kings 30 plus 5-6-7 of Picche 18 make 48, enough to open.
            var open = All(Make(0, kings), Make(0, spades), new ConfirmOpen());

            Assert.Equal(ActionValidity.Ok, game.Play(open));
            var state = game.State;
            Assert.True(state.Players[0].Aperto);
            // Apertura equals the CumulatedTurn of 3 set by InPlay.
            Assert.Equal(3, state.Players[0].Apertura);
            Assert.Equal(2, state.Players[0].Mano.Cards.Count);
            Assert.Equal(2, state.Giochi.Runs.Count);
            Assert.All(state.Giochi.Runs, r => Assert.Equal(0, r.Owner));
            Assert.NotEqual(state.Giochi.Runs[0].Id, state.Giochi.Runs[1].Id);
            Assert.Equal(ActionValidity.CannotOpen, game.Judge(new ConfirmOpen()));

            // Once open, a lone run and an attach are played; a card that fits is kept.
            game.SetHand(0, C(8, Suit.Picche), C(9, Suit.Picche), C(10, Suit.Fiori), C(13, Suit.Picche));
            // The 9 alone leaves a gap at 8 after 5-6-7, and run id 99 does not exist.
            Assert.Equal(ActionValidity.CannotAttach, game.Judge(Attach(0, state.Giochi.Runs[1], C(9, Suit.Picche))));
            Assert.Equal(ActionValidity.CannotAttach, game.Judge(new MakeRun { SelectedCards = new[] { C(8, Suit.Picche) }, AttachTo = new RunId { Value = 99 } }));
            // The king of Picche completes the kings group, so it may not be discarded.
            Assert.Equal(ActionValidity.CannotDiscardAttachingCard, game.Judge(new Discard { SelectedCard = C(13, Suit.Picche) }));
            Assert.Equal(ActionValidity.Ok, game.Play(Attach(0, state.Giochi.Runs[1], C(8, Suit.Picche), C(9, Suit.Picche))));
            Assert.Equal(5, state.Giochi.Runs[1].Cards.Count);
            Assert.Equal(ActionValidity.Ok, game.Play(new Discard { SelectedCard = C(10, Suit.Fiori) }));
        }

        [Fact]
        public void PickingUpTheDiscardNeedsItPlayed()
        {
            var game = new Game();
            // Outside InPlay it is turn 1 in the Draw phase. The kings and 5-8 of Picche score 30
            // + 26 = 56, and the 2 of Fiori remains to discard.
            game.SetHand(0, C(13, Suit.Cuori), C(13, Suit.Quadri), C(5, Suit.Picche), C(6, Suit.Picche), C(7, Suit.Picche), C(8, Suit.Picche), C(2, Suit.Fiori));
            game.Place(game.State.Scarti.Cards, C(13, Suit.Fiori));
            var open = All(new PickUp(), Make(0, C(13, Suit.Cuori), C(13, Suit.Quadri), C(13, Suit.Fiori)),
                Make(0, C(5, Suit.Picche), C(6, Suit.Picche), C(7, Suit.Picche), C(8, Suit.Picche)), new ConfirmOpen());

            Assert.Equal(ActionValidity.Ok, game.Play(open));
            Assert.Null(game.State.Players[0].PickedWaste);
            Assert.Equal(TurnPhase.Play, game.State.TurnPhase);
        }

        [Fact]
        public void AJokerOnTheTableIsSwappedAndPlayedAgain()
        {
            // Apertura = 1 marks player 0 as already opened, which attaching requires.
            var game = InPlay(C(5, Suit.Cuori, 1), C(2, Suit.Fiori), C(9, Suit.Fiori));
            game.State.Players[0].Apertura = 1;
            var hearts = game.Table(1, C(4, Suit.Cuori), Joker(), C(6, Suit.Cuori));
            var spades = game.Table(0, C(5, Suit.Picche), C(6, Suit.Picche), C(7, Suit.Picche));
            // Validating the table run filled in the card the joker stands for.
            Assert.Equal(C(5, Suit.Cuori), hearts.JokerReplacement);

            var swap = Attach(0, hearts, C(5, Suit.Cuori, 1));
            // Swapping takes the joker into the player's hand, and it has to be played again in
            // the same move.
            Assert.Equal(ActionValidity.MustPlayPickedJoker, game.Judge(swap));
            var again = new MakeRun { SelectedCards = new[] { Joker() }, AttachTo = spades };
            Assert.Equal(ActionValidity.NeedsJokerReplacement, game.Judge(All(swap, again)));

            again.JokerReplaces = C(8, Suit.Picche);
            Assert.Equal(ActionValidity.Ok, game.Play(All(swap, again)));
            var state = game.State;
            Assert.DoesNotContain(Joker(), state.Giochi.GetRun(hearts).Cards);
            Assert.Contains(Joker(), state.Giochi.GetRun(spades).Cards);
            Assert.Equal(C(8, Suit.Picche), state.Giochi.GetRun(spades).JokerReplacement);
            Assert.Null(state.Players[0].PickedJoker);
            // Only the two Fiori cards are left, in their order.
            Assert.Equal(new[] { C(2, Suit.Fiori), C(9, Suit.Fiori) }, state.Players[0].Mano.Cards);
        }

        [Fact]
        public void NobodyClosesInTheFirstRound()
        {
            var game = new Game();
            // Outside InPlay this is turn 1, so discarding the last card, which would close, is
            // refused.
            game.SetHand(0, C(2, Suit.Fiori));
            game.State.TurnPhase = TurnPhase.Play;
            Assert.Equal(ActionValidity.CannotCloseFirstTurn, game.Judge(new Discard { SelectedCard = C(2, Suit.Fiori) }));
        }

        [Fact]
        public void ClosingEndsTheGameWithTheFinalScores()
        {
            var game = InPlay(C(9, Suit.Fiori));
            game.State.Players[0].Apertura = 1;
            // Set back to Draw so player 0 can draw the 8 of Picche placed on the stock next.
            game.State.TurnPhase = TurnPhase.Draw;
            var spades = game.Table(0, C(5, Suit.Picche), C(6, Suit.Picche), C(7, Suit.Picche));
            game.Place(game.State.Mazzo.Cards, C(8, Suit.Picche));
            // Player 1 is left holding 25 + 11 + 10 + 7 = 53 by the final-score rules: joker, ace,
            // queen and 7.
            game.SetHand(1, Joker(), C(1, Suit.Cuori), C(12, Suit.Cuori), C(7, Suit.Quadri));

            Assert.Equal(ActionValidity.Ok, game.Play(new Draw()));
            var close = All(Attach(0, spades, C(8, Suit.Picche)), new Discard { SelectedCard = C(9, Suit.Fiori) });
            Assert.Equal(ActionValidity.Ok, game.Judge(close));
            // Apply is called directly after Judge so the test can collect the EndGameChange among
            // the changes.
            var end = game.Apply(close).OfType<EndGameChange>().Single();

            Assert.Equal(0, game.State.WinnerId);
            Assert.Equal(TurnPhase.None, game.State.TurnPhase);
            Assert.Equal(new[] { 0, 25 + 11 + 10 + 7 }, end.FinalScores);
            // Phase None after the close refuses any further draw.
            Assert.Equal(ActionValidity.WrongTurnPhase, game.Judge(new Draw { PlayerId = 1 }));
        }
    }
}
