using System;
using System.Collections.Generic;

namespace VelteVio.Scala40.AI {
	public class DrawPolicy_TryFromPit : DrawPolicy
	{
		public DrawPolicy_TryFromPit (ScalaBot parentBot, DrawPolicy fallbackPolicy = null) : base (parentBot, fallbackPolicy) { }

		protected override List<GameAction> Evaluate_Internal (GameState gameState, List<GameAction> prevActions = null)
		{
			AILogger.Log ("TryFromPit Evaluate Internal {0}", gameState.CurrentPlayer.Mano);

			// An empty discard pile leaves nothing to pick, so the else branch returns null.
			if (gameState.Scarti.Cards.Count > 0) {
				bool playerAlreadyOpn = gameState.CurrentPlayer.Aperto;
				// LOOK AHEAD FOR PLAYING
				bool canOpenWithPick = false, canPlayWithPick = false, hasJolly = false;
				// The top discard is always the last element of Scarti.Cards.
				bool isTopPitCardJolly = gameState.Scarti.Cards [gameState.Scarti.Cards.Count - 1].Jolly;

				// check if hand has a joker
				for (int i = 0; i < gameState.CurrentPlayer.Mano.Cards.Count && !hasJolly; ++i)
					if (gameState.CurrentPlayer.Mano.Cards [i].Jolly)
						hasJolly = true;

				// Copy, so adding the pit card never changes the real hand.
				List<Card> manoWithPit = new List<Card> (gameState.CurrentPlayer.Mano.Cards);
				// a jolly pit card goes first, any other pit card at the end
				if (gameState.Scarti.Cards [gameState.Scarti.Cards.Count - 1].Jolly)
					manoWithPit.Insert (0, gameState.Scarti.Cards [gameState.Scarti.Cards.Count - 1]);
				else
					manoWithPit.Add (gameState.Scarti.Cards [gameState.Scarti.Cards.Count - 1]);


				// First, look for valid matrices with pit card
				List<int[,]> matricesWithPit = CardsMatrix.GetValidMatrices (CardsMatrix.GetMatrixFromCardsList (manoWithPit), hasJolly || isTopPitCardJolly);

				// IF they found anything, compare with the matrices w/o pit card
				if (matricesWithPit.Count > 0) {
					// A normal pit card must add matrices beyond those the hand already has, or
					// picking it gains nothing.
					if (!isTopPitCardJolly) {
						List<int[,]> matricesWithoutPit = CardsMatrix.GetValidMatrices (CardsMatrix.GetMatrixFromCardsList (gameState.CurrentPlayer.Mano.Cards), hasJolly);
						if (matricesWithPit.Count > matricesWithoutPit.Count)
							canPlayWithPick = true; // we can play WITH pick up, and have more possibilities than w/o pit card
					} else
						canPlayWithPick = true; // top pit card is a jolly and we CAN play with it, so yes we can!
				}
				AILogger.Log ("Can use pit card: {0}({1}) already open: {2}", canPlayWithPick, gameState.Scarti.Cards [gameState.Scarti.Cards.Count - 1], playerAlreadyOpn);

				// last preps depends on game variant
				List<List<Run>> listOfOpeningRuns = null;
				// Opening together with the picked card is considered only under the
				// FirstCanPlayAfterDrawing variant.
				if (canPlayWithPick && !playerAlreadyOpn && gameState.Variants.AnyFlags (GameVariants.FirstCanPlayAfterDrawing)) {
					// The top card is passed as the last argument unless it is a jolly, in which
					// case null is passed.
					listOfOpeningRuns = AIHelper.GetOpeningRuns (manoWithPit, 
						(int)ScalaBot.GetVariableSkillParameters (ScalaBot.SkillParameters.OpeningRunsSearchDepth),
						(int)ScalaBot.GetVariableSkillParameters (ScalaBot.SkillParameters.OpeningRunsSearchLimit),
						gameState,
						parentBot.RunValidator,
						isTopPitCardJolly ? null : gameState.Scarti.Cards [gameState.Scarti.Cards.Count - 1]);


					if (listOfOpeningRuns != null && listOfOpeningRuns.Count > 0) {
						canOpenWithPick = true;
					}
					Console.WriteLine (listOfOpeningRuns?.Count);
				}

				// if we cannot do anything with pit card, return null
				if (!canPlayWithPick) {
					// Null means this policy yields no draw action this turn.
					return null;
				} else {
					// if we can:
					if (playerAlreadyOpn || canOpenWithPick) {
						// first check if we can open and use top card
						List<GameAction> allActions = new List<GameAction> (); // all actions stored here
						if (canOpenWithPick) {
							// Only the single best-scored combination of opening runs is tried.
							List<Run> intelligentOpeningRuns = AIFitnessCalculator.GetMostValuableOpeningRun (gameState, parentBot.RunValidator, listOfOpeningRuns);
							for (int i = 0; i < intelligentOpeningRuns.Count; i++) {
								MakeRun run = new MakeRun () {
									PlayerId = parentBot.Owner.Id,
									SelectedCards = intelligentOpeningRuns [i].Cards,
									JokerReplaces = intelligentOpeningRuns [i].JokerReplacement
								};

								allActions.Add (run);
							}
							CompositeAction validityCheck = new CompositeAction () {
								Actions = allActions
							};
							ActionValidity result = validityCheck.Accept (parentBot.ActionValidator, gameState);
							if (result == ActionValidity.Ok) {
								// we can open with pit card
								// add open
								allActions.Add (new ConfirmOpen () {
									PlayerId = gameState.CurrentPlayerId
								});
								// add pickup at start
								allActions.Insert (0, new PickUp () {
									PlayerId = parentBot.Owner.Id
								});
							} else {
								// UNVALID
								lastException = new Scala40IAException ("[IA] Invalid action " + result.ToString());
								return null;
							}
						} else if (playerAlreadyOpn) {
							// else check if we should use top card
							Card cardFromPit;
							// Only the first valid matrix is tried.
							List<Card> runCards = CardsMatrix.GetCardsListFromMatrix (matricesWithPit [0], manoWithPit, out cardFromPit);
							MakeRun run = new MakeRun () {
								PlayerId = parentBot.Owner.Id,
								SelectedCards = runCards,
								JokerReplaces = cardFromPit
							};
							ActionValidity result = run.Accept (parentBot.ActionValidator, gameState);
							bool notOutOfCards = true;
							// Rejects a run using at least as many cards as the hand held before
							// the pickup; e.g. 3 cards in hand and a 3-card run gives 0, so it is
							// refused.
							if (gameState.CurrentPlayer.Mano.Cards.Count - run.SelectedCards.Count < 1)
								notOutOfCards = false;
							if (result == ActionValidity.Ok && notOutOfCards) {
								// we can and should make run with top pit card
								// pickup first and play then
								allActions.Add (new PickUp () {
									PlayerId = parentBot.Owner.Id
								});
								allActions.Add (run);
							} else {
								// UNVALID
								lastException = new Scala40IAException ("[IA] Validation failed with result: " + result);
								return null;
							}

						} else {
							// cannot do anything with top pit card, so it's an invalid choice
							lastException = new Scala40IAException ("[IA] Invalid pickup");
							return null;
						}

						// Reached only with a validated, non-empty action list.
						return allActions;
					} else {
						// else return null
						return null;
					}
				}

			} else {
				lastException = new Scala40IAException ("[IA] Tried to pickup from empty pit");
				return null;
			}
		}
	}
}
