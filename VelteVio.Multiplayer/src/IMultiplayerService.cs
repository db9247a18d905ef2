/*
 * Defines the event-driven multiplayer backend. Its methods start operations and return either
 * void or a bool. Results arrive through the events declared at the end, and no method takes a
 * callback. The contract covers connection, the room lifecycle, room and user property sync,
 * sending moves and removing them from a cache, invitations, friend lists, private notifications
 * and chat status. Rooms are exposed as the base Room type, and friend lists are passed as arrays.
 */
using System;
using System.Collections.Generic;

namespace VelteVio.Multiplayer
{
    public interface IMultiplayerService
    {
        #region Connection

        void Connect(User me);
        void Disconnect();

        #endregion

        #region Matchmaking

        void CreateRoom(CreateRoomOptions createRoomOptions);
        void JoinRoom(string roomName);
        void RejoinRoom(Object rejoinData);
        void LeaveRoom();

        #endregion

        #region Messaging

        /// <summary>
        /// Takes the new values and a second map of expected values. Both parameters are required
        /// here, while the user variant below defaults the expected map to null.
        /// </summary>
        void UpdateRoomProperties(IDictionary<string, object> actualValues, IDictionary<string, object> expectedValues);
        void UpdateUserProperties(IDictionary<string, object> actualValues, IDictionary<string, object> expectedValues = null);

        bool SendMove(Move move);
        bool RemoveFromCache(Move move);
        void RemoveAllMovesFromCache();

        void KickPlayer(string playerId, KickedReason reason);

        #endregion

        #region friendship

        bool InvitePlayer(Invite invite);
        bool CancelInvite(string friendId);
        bool AcceptInvite(string friendId);
        bool RefuseInvite(string friendId);

        #endregion

        #region queries

        Room GetCurrentRoom();
        IEnumerable<Room> GetAllRooms();
        bool IsReady { get; }
        bool RoomVisible { get; }

        #endregion

        bool AddFriends(string[] friendIds);
        bool RemoveFriends(string[] friendIds);

        bool SendPrivateNotification(string friendId, string message);

        void SetChatStatus(ChatStatusCode statusCode);
        bool OpenRoomForLobby();

        #region events
        /// <summary>
        /// The connect and disconnect completion events carry a bool result payload.
        /// </summary>
        event EventHandler<OperationEventArgs<bool>> ConnectDone;

        event EventHandler<OperationEventArgs<bool>> DisconnectDone;

        /// <summary>
        /// This is the only completion event declared here that carries a Room result.
        /// </summary>
        event EventHandler<OperationEventArgs<Room>> JoinOrCreateRoomDone;

        event EventHandler<OperationEventArgs> RoomLeft;

        event EventHandler<SingleEventArgs<IDictionary<string, object>>> RoomPropertiesChanged;

        event EventHandler<SingleEventArgs<IDictionary<string, object>>> UserPropertiesChanged;

        event EventHandler<SingleEventArgs<Move>> MoveReceived;

        event EventHandler<OperationEventArgs<Invite>> InviteSent;

        event EventHandler<SingleEventArgs<Invite>> InviteReceived;
        event EventHandler<SingleEventArgs<string>> InviteCanceled;

        event EventHandler<SingleEventArgs<string>> InviteAccepted;
        event EventHandler<SingleEventArgs<string>> InviteRefused;

        event EventHandler ConnectionStolen;

        event EventHandler<NotificationMessageEventArgs> NotificationMessageReceived;

        event EventHandler<SingleEventArgs<User>> UserJoined;

        event EventHandler<SingleEventArgs<User>> UserLeft;

        /// <summary>
        /// One declaration creates two events, UserPaused and UserResumed, with the same handler
        /// type.
        /// </summary>
        event EventHandler<SingleEventArgs<User>> UserPaused, UserResumed;

        event EventHandler<SingleEventArgs<KickedReason>> Kicked;

        event EventHandler<ChatOnlineStatusEventArgs> FriendStatusChanged;

        event EventHandler<SingleEventArgs<int>> RoomListUpdated;

        event EventHandler LostConnection;
        #endregion
    }
}
