using System;

namespace VelteVio.Multiplayer
{
    /// <summary>
    /// A recovery has started with the given steps.
    /// </summary>
    public class RecoverStartEventArgs : EventArgs
    {
        public readonly RecoverFlags Flags;

        public RecoverStartEventArgs(RecoverFlags flags)
        {
            Flags = flags;
        }
    }
}
