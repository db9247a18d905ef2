
/*
 * Base for play policies that can chain to another play policy as fallback.
 */
namespace VelteVio.Scala40.AI
{
    public abstract class PlayPolicy : BotPolicy
    {
        public PlayPolicy(ScalaBot parentBot, PlayPolicy fallbackPolicy = null)
            : base(parentBot)
        {
            this.fallbackPolicy = fallbackPolicy;
        }
    }
}
