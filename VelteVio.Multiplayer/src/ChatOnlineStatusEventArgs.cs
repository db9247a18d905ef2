/*
 * Carries one friend's changed online status to event handlers; the friend id and status are set
 * in the constructor and read-only afterwards.
 */
using System;

namespace VelteVio.Multiplayer
{
    /// <summary>
    /// A friend's online status has changed.
    /// </summary>
    public class ChatOnlineStatusEventArgs : EventArgs
    {
        public readonly string FriendId;
        public readonly ChatStatusCode Status;

        public ChatOnlineStatusEventArgs(string friendId, ChatStatusCode status)
        {
            FriendId = friendId;
            Status = status;
        }
    }
}
