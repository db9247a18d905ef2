namespace VelteVio.Scala40.AI
{
    /// <summary>
    /// Receives the bots' log messages, as format strings with their arguments.
    /// </summary>
    public interface ILogger
    {
        void Info(string format, params object[] args);
    }
}
