using System;

namespace VelteVio.Multiplayer
{
    /// <summary>
    /// Event arguments carrying one value.
    /// </summary>
    public class SingleEventArgs<T> : EventArgs
    {
        public readonly T Value;

        public SingleEventArgs(T value)
        {
            Value = value;
        }
    }
}
