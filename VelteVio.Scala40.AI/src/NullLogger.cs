namespace VelteVio.Scala40.AI
{
    /// <summary>
    /// A logger that drops every message.
    /// </summary>
    public class NullLogger : ILogger
    {
        public static readonly NullLogger Value = new NullLogger();

        private NullLogger()
        {
        }

        public void Info(string format, params object[] args)
        {
        }
    }
}
