using System;

namespace VelteVio.Scala40
{
    /// <summary>
    /// Thrown when a run that must be valid is not.
    /// </summary>
    public class InvalidRunException : Exception
    {
        public InvalidRunException(string message)
            : base(message)
        {
        }
    }
}
