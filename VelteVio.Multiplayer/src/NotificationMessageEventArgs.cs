using System;

namespace VelteVio.Multiplayer
{
    /// <summary>
    /// A private notification received from another user.
    /// </summary>
    public class NotificationMessageEventArgs : EventArgs
    {
        public readonly string Sender;
        public readonly string Message;

        public NotificationMessageEventArgs(string sender, string message)
        {
            Sender = sender;
            Message = message;
        }
    }
}
