using System;

namespace VelteVio.Multiplayer
{
    /// <summary>
    /// A recovery has ended: its steps and whether it succeeded.
    /// </summary>
    public class RecoverEndEventArgs : EventArgs
    {
        public readonly RecoverFlags Flags;
        public readonly bool Success;

        public RecoverEndEventArgs(RecoverFlags flags, bool success)
        {
            Flags = flags;
            Success = success;
        }
    }
}
