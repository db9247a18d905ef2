/*
 * Proposes one Draw action for the current player while Mazzo still holds cards; otherwise it
 * stores an error and returns null.
 */
using System.Collections.Generic;
using System.Linq;


namespace VelteVio.Scala40.AI
{
    public class DrawPolicy_AlwaysDrawFromTalon : DrawPolicy
    {
        public DrawPolicy_AlwaysDrawFromTalon(ScalaBot parentBot, DrawPolicy fallbackPolicy = null) :
            base(parentBot, fallbackPolicy)
        {
            
        }

        protected override List<GameAction> Evaluate_Internal(GameState gameState, List<GameAction> prevActions = null)
        {
            // Only the Mazzo card count decides the result; prevActions is ignored.
            if (gameState.Mazzo.Cards.Count > 0)
            {
                List<GameAction> newActions = new List<GameAction>();
                newActions.Add(new Draw() { PlayerId = gameState.CurrentPlayerId });
                return newActions;
            }
            else
            {
                // The error is kept in lastException rather than thrown.
                lastException = new Scala40IAException("[IA] Cannot draw from an empty deck!");
                return null;
            }
        }
    }
}
