/*
 * Abstract base for discard policies, storing an optional fallback discard policy.
 */
namespace VelteVio.Scala40.AI
{
    public abstract class DiscardPolicy : BotPolicy
    {
        public DiscardPolicy(ScalaBot parentBot, DiscardPolicy fallbackPolicy = null) : base(parentBot)
        {
            this.fallbackPolicy = fallbackPolicy;
        }
    }
}
