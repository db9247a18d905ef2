/*
 * A play policy for a bot that has not yet opened. It searches the hand for sets of opening runs,
 * may randomly postpone opening with a chance that shrinks as rounds pass, and turns the most
 * valuable set into validated MakeRun actions followed by ConfirmOpen. Once the player is open, or
 * has just opened, it queues its own removal and queues the run-dropping and attaching policies on
 * the parent bot. A null result means no action, and failure paths also set lastException.
 */
using System.Collections.Generic;

namespace VelteVio.Scala40.AI
{
	public class PlayPolicy_TryToOpen : PlayPolicy
	{
		public PlayPolicy_TryToOpen (ScalaBot parentBot, PlayPolicy fallbackPolicy = null) : base (parentBot, fallbackPolicy) { }

		protected override List<GameAction> Evaluate_Internal (GameState gameState, List<GameAction> prevActions = null)
		{
			System.Console.WriteLine ("TryToOpen EvalInternal {0}: {1}", gameState.CurrentPlayer.Mano.Cards.Count, gameState.CurrentPlayer.Mano);
			// Opening is attempted only with four or more cards in hand; otherwise the policy
			// records an exception and returns null.
			if (gameState.CurrentPlayer.Mano.Cards.Count > 3)
			{
				bool playerAlreadyOpn = gameState.CurrentPlayer.Aperto;
				bool hasJolly = false;
				bool canOpen = false;

				System.Console.Out.WriteLine ("Already open {0}", playerAlreadyOpn);
				// An already-open player has nothing to open, so the policies are swapped for the
				// post-opening ones before returning null.
				if (playerAlreadyOpn) {
					lastException = new Scala40IAException ("[IA] TryToOpen policy: player already opened!");
					// IA player cannot open, so setup Close policies
					SetupPlayPolicies ();
					return null; 

				} else {
					for (int i = 0; i < gameState.CurrentPlayer.Mano.Cards.Count && !hasJolly; ++i)
						if (gameState.CurrentPlayer.Mano.Cards [i].Jolly)
							hasJolly = true;

					List<List<Run>> listOfOpeningRuns = AIHelper.GetOpeningRuns (gameState.CurrentPlayer.Mano.Cards,
						 (int)ScalaBot.GetVariableSkillParameters (ScalaBot.SkillParameters.OpeningRunsSearchDepth),
						(int)ScalaBot.GetVariableSkillParameters (ScalaBot.SkillParameters.OpeningRunsSearchLimit),
						gameState,
						parentBot.RunValidator);

					if (listOfOpeningRuns != null && listOfOpeningRuns.Count > 0) {
						canOpen = true;
					}
					System.Console.Out.WriteLine ("Can open {0}opening runs count {1}", canOpen, listOfOpeningRuns?.Count);

					List<GameAction> res = null;
					if (canOpen) {
						float waitProb = 0f;
						// player gets harsher about not opening it asap everytime they wait. 
						int cumulatedTurnsToPlayer = (((gameState.CumulatedTurn - 1) / gameState.Players.Length));
						// This computes e^(-rounds*players/3), so 0 rounds gives 1 and, with 4
						// players, 1 round gives about 0.26.
						waitProb = (float)System.Math.Pow (System.Math.E, -cumulatedTurnsToPlayer / (3f / gameState.Players.Length));

						// big bonus for making ppl opening first: another incentive to open not alone
						for (int i = 0; i < gameState.Players.Length; i++) {
							// Each opponent or self already open scales the waiting chance by
							// 0.95, so two open players leave 0.9025 of it.
							if (gameState.Players [i].Aperto)
								waitProb *= 0.95f;
						}
					
						// A true result means the bot waits this turn.
						bool didntOpen = AIHelper.MakeNonDeterministicDecision (waitProb, false);

						if (didntOpen) {

							AILogger.Log ("Postponing opening...");
							return null;
						}

						res = new List<GameAction> (); // all actions stored here

						List<Run> intelligentOpeningRuns = AIFitnessCalculator.GetMostValuableOpeningRun (gameState, parentBot.RunValidator, listOfOpeningRuns);

						int cardsToBeUsed = 0; // for checking in the next if (to not close in first turn)
						for (int i = 0; i < intelligentOpeningRuns.Count; i++) {
							MakeRun run = new MakeRun () { 
								PlayerId = parentBot.Owner.Id,
								SelectedCards = intelligentOpeningRuns [i].Cards,		
								JokerReplaces = intelligentOpeningRuns [i].JokerReplacement
							};
							// This total is compared with the hand size below to detect opening
							// that would leave a single card.
							cardsToBeUsed += intelligentOpeningRuns [i].Cards.Count;

							// if runs are valid, let's add them
							if (run.Accept (parentBot.ActionValidator, gameState) == ActionValidity.Ok)
								res.Add (run);
							else {
								lastException = new Scala40IAException ("[IA] One of the runs of the game is invalid!");
								return null;
							}
						}

						// while turn = 1 (cumulatedTurn <= playerCount), don't close:
						if (cumulatedTurnsToPlayer == 0 && cardsToBeUsed == gameState.CurrentPlayer.Mano.Cards.Count - 1)
						{
							// For example, with 13 cards in hand, runs using 12 are refused during
							// the first round.
							AILogger.Log ("Cannot close in first turn!");
							return null;
						}


						// If no runs were chosen, res stays an empty list with no ConfirmOpen, and
						// the policies are left unchanged.
						if (res.Count > 0) {
							// open runs now
							res.Add (new ConfirmOpen () {
								PlayerId = gameState.CurrentPlayerId
							});

							// ^-^ setup new policy now that I opened (most of times)
							SetupPlayPolicies ();	
						}
					} else
						lastException = new Scala40IAException ("[IA] No opening runs");
					// res is still null when no opening runs were found.
					return res;
				}
			} else {
				lastException = new Scala40IAException ("[IA] Cannot open with less than 3 cards in hand!");
				return null;
			}
		}

		/// <summary>
		/// The change is only queued on the parent bot's policiesToRemove and policiesToAdd lists.
		/// </summary>
		private void SetupPlayPolicies ()
		{
			parentBot.policiesToRemove.Add (this);
			parentBot.policiesToAdd.Add (new PlayPolicy_DropNewRuns (parentBot, null));
			parentBot.policiesToAdd.Add (new PlayPolicy_AttachASAP (parentBot, false, null));
		}
	}
}
