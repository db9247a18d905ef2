using System;

namespace VelteVio.Multiplayer
{
    /// <summary>
    /// Reports which operation completed and whether it succeeded.
    /// </summary>
    public class OperationEventArgs : EventArgs
    {
        public readonly Operation Operation;
        public readonly bool Success;

        public OperationEventArgs(Operation operation, bool success)
        {
            Operation = operation;
            Success = success;
        }
    }
}
