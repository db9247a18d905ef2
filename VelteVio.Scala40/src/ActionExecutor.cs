/*
 * Turns each game action into the ordered state changes that carry it out, acting as a visitor
 * that the actions call back through Accept. StartGame, Draw, MakeRun and Discard are iterators,
 * so code after each yield runs only when the caller asks for the next change. A check such as the
 * Mazzo count or Giochi.Runs.Last() therefore sees an earlier change only if the caller has
 * already applied it. The score calculator is used only when a discard ends the game, and the run
 * validator only when making a run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40
{
	using StateChangeBuilder = System.Collections.Generic.IEnumerable<IGameStateChange>;

    public class ActionExecutor : IActionExecutor, IActionVisitor<GameState, StateChangeBuilder>
    {
		private readonly ITotalScoreCalculator ScoreCalculator;
		private readonly IRunValidator RunValidator;
		const int NumberOfCardsDealt = 13;

		public ActionExecutor(ITotalScoreCalculator scoreCalculator, IRunValidator runValidator)
		{
			if (scoreCalculator == null) throw new ArgumentNullException("scoreCalculator");
			ScoreCalculator = scoreCalculator;
			RunValidator = runValidator;
		}

		#region IActionVisitor<GameState,StateChangeBuilder> Members

		public StateChangeBuilder Visit(StartGame action, GameState gameState)
		{
			var cardsMoved = 0;
			// Deals 13 cards per player in turn from the end of Mazzo: with 2 players, 26 changes
			// go to players 0, 1, 0, 1 and so on. Then the card at index 0 of Mazzo goes to
			// Scarti, and turn 1 starts in the Draw phase for the starting player.
			while (cardsMoved < gameState.NumberOfPlayers * NumberOfCardsDealt)
			{
				yield return new CardStateChange()
				{
					FromZone = gameState.Mazzo,
					ToZone = gameState.Players[cardsMoved % gameState.NumberOfPlayers].Mano,
					AffectedCards = new[] { gameState.Mazzo.Cards.Last() },
				};
				cardsMoved++;
			}
			yield return new CardStateChange()
			{
				FromZone = gameState.Mazzo,
				ToZone = gameState.Scarti,
				AffectedCards = new[] { gameState.Mazzo[0] },
			};
			yield return new TurnStateChange()
			{
				PreviousPlayerId = gameState.CurrentPlayerId,
				NextPlayerId = gameState.StartingPlayerId,
				PreviousPhase = TurnPhase.None,
				NextPhase = TurnPhase.Draw,
				PreviousTurn = 0,
				NextTurn = 1
			};
		}

		public StateChangeBuilder Visit(Draw action, GameState gameState)
		{
			yield return GameStateChange.DrawCard(gameState);
			// This count is read after DrawCard is yielded; an empty Mazzo is refilled from Scarti
			// and shuffled before the Play phase.
			if (gameState.Mazzo.Cards.Count == 0)
			{
				yield return GameStateChange.RiciclaScarti(gameState);
				yield return GameStateChange.MischiaMazzo(gameState);
			}
			yield return GameStateChange.SetTurnPhase(gameState, TurnPhase.Play);
		}

		public StateChangeBuilder Visit(PickUp action, GameState gameState)
		{
			Card pickedCard;
			// Array elements are evaluated in order, so PickUpTopWaste sets pickedCard before
			// MustPlayWaste reads it.
			return new IGameStateChange[] {
				GameStateChange.PickUpTopWaste(gameState, out pickedCard),
				GameStateChange.MustPlayWaste(gameState, pickedCard),
				GameStateChange.SetTurnPhase(gameState, TurnPhase.Play)
			};
		}

		public StateChangeBuilder Visit(MakeRun action, GameState gameState)
		{
			Run run = gameState.Giochi.GetRun(action.AttachTo);
			yield return GameStateChange.MakeRun(gameState, action.SelectedCards, run);
			// This is read before Validate, which can overwrite the run's JokerReplacement through
			// its ref parameter. A null run means a new run, taken as the last one in Giochi.
			Card toReplace = (run ?? gameState.Giochi.Runs.Last()).JokerReplacement;
			RunValidator.Validate(run ?? gameState.Giochi.Runs.Last());
			// Playing the picked-up waste card removes the duty to play it.
			if (gameState.CurrentPlayer.PickedWaste != null && action.SelectedCards.Contains(gameState.CurrentPlayer.PickedWaste))
			{
				yield return GameStateChange.MustPlayWaste(gameState, null);
			}
			if (action.JokerReplaces != null)
			{
				Run trowRun = gameState.Giochi.GetRun(action.SelectedCards.First());
				if (trowRun != null)
					yield return GameStateChange.SetJokerReplaces(gameState, trowRun, action.JokerReplaces);
			}
			// If the run now holds a card with the old replacement's face, the joker is freed: the
			// replacement is cleared and the player takes the joker, which they must then play.
			if (run != null && run.Cards.Contains(toReplace, Card.FaceEqualityComparer))
			{
				yield return GameStateChange.SetJokerReplaces(gameState, run, null);
				Card pickedJoker;
				yield return GameStateChange.PickUpJoker(gameState, run, out pickedJoker);
				yield return GameStateChange.MustPlayJoker(gameState, pickedJoker);
			}
			else if (gameState.CurrentPlayer.PickedJoker != null && action.SelectedCards.Contains(gameState.CurrentPlayer.PickedJoker))
			{
				// Otherwise, playing a held joker removes the duty to play it.
				yield return GameStateChange.MustPlayJoker(gameState, null);
			}
		}

		public StateChangeBuilder Visit(Discard action, GameState gameState)
		{
			yield return GameStateChange.Discard(gameState, action.SelectedCard);

			// This is read after the discard: an empty hand ends the game with scoring, and any
			// other hand passes the turn.
			if (gameState.CurrentPlayer.Mano.Cards.Count == 0)
			{
				yield return GameStateChange.EndGame(gameState, gameState.CurrentPlayer, ScoreCalculator);
			}
			else
			{
				yield return GameStateChange.NextTurn(gameState);
			}
		}

		public StateChangeBuilder Visit(ConfirmOpen action, GameState gameState)
		{
			return new IGameStateChange[] { GameStateChange.Open(gameState) };
		}

		public StateChangeBuilder Visit(CompositeAction action, GameState gameState)
		{
			// Sub-actions are visited lazily and in order, each against the same gameState.
			return  action.Actions.SelectMany(a => a.Accept(this, gameState));
		}

		#endregion
    }
}
