using System;
using System.Collections.Generic;

namespace VelteVio.Multiplayer
{
    /// <summary>
    /// This interface offers a callback-oriented API.
    /// It abstracts the underlying API of a concrete implementation of <see cref="IMultiplayerService"/>.
    /// </summary>
    public interface IMultiplayerManager<TRoom, TInvite>
    where TRoom : Room
    where TInvite : Invite
    {
        #region Connection

        /// <summary>
        /// Callbacks are optional; the matching Done events report the same results.
        /// </summary>
        void Connect(User user, Callback<bool> callback = null);
        void Disconnect(Callback<bool> callback = null);

        #endregion

        #region Matchmaking

        void CreateRoom(CreateRoomOptions roomOptions, Callback<TRoom> callback = null);
        /// <summary>
        /// seatNumber selects the seat in the room's MatchOrder.
        /// </summary>
        void JoinRoom(string roomId, int seatNumber, Callback<TRoom> callback = null);
        /// <summary>
        /// lastMoveId is sent on rejoin as the last move received, likewise kept in
        /// User.lastReceivedMoveID.
        /// </summary>
        void RejoinRoom(object rejoinData, int lastMoveId, Callback<TRoom> callback = null);

        void LeaveRoom(Callback<bool> callback = null);

        void EndMatch();
        void AskRematch();

        void DoHostOperation(Action operation, Callback<bool> callback = null);

        #endregion

        #region Friendship

        /// <summary>
        /// A seatNumber of -1 leaves the seat unspecified.
        /// </summary>
        void InvitePlayer(string playerId, int seatNumber = -1, Callback<TInvite> callback = null);
        void CancelInvite(string playerId);

        void AcceptInvite(Callback<TRoom> callback = null);
        void RefuseInvite();

        void AddFriends(IList<string> friendIds);
        void RemoveFriends(IList<string> friendIds);

        #endregion

        #region MessagingAndMove

        bool SendPrivateNotification(string receiver, string message);

        bool OpenRoomForLobby();
        bool ReadyFor1vs1();
        bool SendMove(Move move);
        /// <summary>
        /// Returns false when no move is available; move is then left unset.
        /// </summary>
        bool ReceiveGameAction(out Move move);
        /// <summary>
        /// timeout is nullable; null passes no timeout value.
        /// </summary>
        void SetTurn(int nextTurn, int expected, int? timeout);

        #endregion

        /// <summary>
        /// Processes internal time events. It MUST be called every frame.
        /// </summary>
        void Update(float deltaTime);

        #region Queries

        [Obsolete("use FriendOnlineStatus")]
        bool IsPlayerOnline(string playerId);
        ChatStatusCode FriendOnlineStatus(string friendId);

        TRoom CurrentRoom { get; }

        bool RoomVisible { get; }

        IEnumerable<TRoom> AllRooms { get; }

        TInvite CurrentIncomingInvite { get; }

        bool IsConnected { get; }
        bool IsReady { get; }
        bool IsRecovering { get; }
        User LocalUser { get; }

        #endregion

        void SetPaused(bool paused);

        #region Callbacks

        /// <summary>Dispatched when an asynchronous connection operation is completed.</summary>
        event EventHandler<OperationEventArgs> ConnectDone;

        /// <summary>Dispatched when an asynchronous disconnection operation is completed.</summary>
        event EventHandler<OperationEventArgs> DisconnectDone;

        /// <summary>Dispatched when an asynchronous room creation operation is completed.</summary>
        event EventHandler<OperationEventArgs<TRoom>> RoomCreated;

        /// <summary>Dispatched when an asynchronous room join operation is completed.</summary>
        event EventHandler<OperationEventArgs<TRoom>> RoomJoined;

        /// <summary>Dispatched when an asynchronous room leave operation is completed.</summary>
        event EventHandler<OperationEventArgs> RoomLeft;

        /// <summary>Dispatched when the local user is kicked from a room due to an inactivity probable cause.</summary>
        event EventHandler<SingleEventArgs<KickedReason>> KickedFromRoom;

        /// <summary>This event is only raised when the Connect call completes successfully.</summary>
        event EventHandler<ChatOnlineStatusEventArgs> FriendOnlineStatusChanged;

        /// <summary>Dispatched when rooms have been added or removed.
        /// Arguments is the total number of rooms as of the event.</summary>
        event EventHandler<SingleEventArgs<int>> RoomListUpdated;

        /// <summary>Raised when any user has been added to the current room.</summary>
        event EventHandler<SingleEventArgs<User>> UserJoinedRoom;

        /// <summary>Raised when any user has been removed from the current room.</summary>
        event EventHandler<SingleEventArgs<User>> UserLeftRoom;

        /// <summary>Raised when properties belonging to any user in the current room are updated.</summary>
        event EventHandler<RoomPropertiesChangedEventArgs<TRoom>> RoomPropertiesChanged;

        /// <summary>Raised when properties of any user (updated or not) in the current room are synchronized.
        /// Note that some updated properties may receive several consecutive events for each formerly pending modification,
        /// which can merely mean that its original update operation is being disseminated to the other clients with delays (the value is unchanged).</summary>
        event EventHandler<UserPropertiesChangedEventArgs> UserPropertiesChanged;

        /// <summary>Raised when the user pauses its client (by pausing the application or otherwise).</summary>
        event EventHandler<SingleEventArgs<User>> UserPaused;

        /// <summary>Raised when the user resumes its client after a call to <see cref="SetPaused"/>.</summary>
        event EventHandler<SingleEventArgs<User>> UserResumed;

        /// <summary>This event is only raised when the Connect call completes successfully.</summary>
        event EventHandler<SingleEventArgs<TInvite>> InviteReceived;

        /// <summary>This event may be raised when the invite receiver refuses to reply to an invite (due to connectivity problems)</summary>
        event EventHandler<SingleEventArgs<string>> InviteCanceled;

        event EventHandler<SingleEventArgs<string>> InviteAccepted;
        event EventHandler<SingleEventArgs<string>> InviteRefused;

        /// <summary>Raised when a match is started for this client. (Also used for resuming a paused match.)</summary>
        event EventHandler<SingleEventArgs<byte[]>> MatchStarted;

        /// <summary>Receives a remote <see cref="Move"/>.</summary>
        event EventHandler<SingleEventArgs<Move>> MoveReceived;

        /// <summary>Dispatched when the user timed out for 1vs1 matchmaking.
        /// Passes the longest seconds while waiting in the queue as the argument.</summary>
        event EventHandler<SingleEventArgs<int>> UserTimedOut;

        /// <summary>Dispatched when an uncaught asynchronous exception is thrown from the underlying service.</summary>
        event EventHandler<SingleEventArgs<Exception>> ExceptionOccurred;

        /// <summary>Dispatched when no long needs to recover.</summary>
        event EventHandler RoomReopened;

        /// <summary>
        /// Recovery is shown through these events and IsRecovering.
        /// </summary>
        event EventHandler<RecoverStartEventArgs> RecoverStarted;
        event EventHandler<RecoverEndEventArgs> RecoverEnded;

        event EventHandler<NotificationMessageEventArgs> PrivateNotificationReceived;

        /// <summary>
        /// Raised when the connection is lost to another session.
        /// </summary>
        event EventHandler ConnectionStolen;

        #endregion
    }
}
