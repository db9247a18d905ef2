/*
 * Serializable settings for the multiplayer manager: separate incoming and outgoing invite
 * timeouts, plus a default CreateRoomOptions instance.
 */
using System;

namespace VelteVio.Multiplayer
{
    [Serializable]
    public class MultiplayerManagerConfig
    {
        public float                incomingInviteTimeout   = 15.0f;
        public float                outgoingInviteTimeout   = 20.0f;
        public CreateRoomOptions    defaultCreateRoomOptions = new CreateRoomOptions(4);
    }
}
