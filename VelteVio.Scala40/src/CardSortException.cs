using System;

namespace VelteVio.Scala40
{
    /// <summary>
    /// Thrown when the cards of a run cannot be put in order.
    /// </summary>
    public class CardSortException : Exception
    {
        public CardSortException(string message)
            : base(message)
        {
        }
    }
}
