using System;

namespace VelteVio.Scala40
{
    /// <summary>
    /// Rule variants of a game, combined as flags.
    /// </summary>
    [Flags]
    public enum GameVariants : byte
    {
        None = 0,
        FirstCanPlayAfterDrawing = 1
    }
}
