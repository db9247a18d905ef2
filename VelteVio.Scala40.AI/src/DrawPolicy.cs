/*
 * Abstract base for draw policies, storing an optional fallback draw policy.
 */
namespace VelteVio.Scala40.AI
{
    public abstract class DrawPolicy : BotPolicy
    {
        public DrawPolicy(ScalaBot parentBot, DrawPolicy fallbackPolicy = null) : base(parentBot)
        {
            this.fallbackPolicy = fallbackPolicy;
        }
    }
}
