/*
 * Names the multiplayer operations, covering connection, room lifecycle, host operations and each
 * invite step, with fixed integer values from 0 to 9.
 */
namespace VelteVio.Multiplayer
{
    public enum Operation
    {
        Connect                 = 0,
        Disconnect              = 1,
        CreateRoom              = 2,
        JoinRoom                = 3,
        LeaveRoom               = 4,
        HostOperation           = 5,
        InviteReceived          = 6,
        InviteCanceled          = 7,
        AcceptInvite            = 8,
        RefuseInvite            = 9
    }
}
