namespace VelteVio.Multiplayer
{
    /// <summary>
    /// An operation's report that also carries its result.
    /// </summary>
    public class OperationEventArgs<T> : OperationEventArgs
    {
        public readonly T Result;

        public OperationEventArgs(Operation operation, bool success, T result)
            : base(operation, success)
        {
            Result = result;
        }
    }
}
