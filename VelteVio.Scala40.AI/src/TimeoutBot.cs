/*
 * Configures a ScalaBot that always draws from the talon and has no play policies. Its discard
 * list holds a smart discard followed by discard-first.
 */
using System.Collections.Generic;

namespace VelteVio.Scala40.AI
{

    public class TimeoutBot : ScalaBot
    {
        public TimeoutBot (Player owner, IRunValidator runValidator, IActionValidator actionValidator) : base(owner, runValidator, actionValidator)
        {
            DrawPolicies = new List<DrawPolicy>();
            PlayPolicies = new List<PlayPolicy>();
            DiscardPolicies = new List<DiscardPolicy>();

            DrawPolicies.Add(new DrawPolicy_AlwaysDrawFromTalon(this, null));
            
            DiscardPolicies.Add(new DiscardPolicy_SmartDiscard(this, null));
            DiscardPolicies.Add(new DiscardPolicy_DiscardFirst(this, null));
        }
    }
}
