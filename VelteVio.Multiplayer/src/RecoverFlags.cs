/*
 * Recovery steps as combinable bit flags; for example, Reconnect | RejoinRoom is 0x5.
 */
namespace VelteVio.Multiplayer
{
    [System.Flags]
    public enum RecoverFlags
    {
        None        = 0,
        Reconnect   = 0x1,
        RejoinLobby = 0x2,
        RejoinRoom  = 0x4,
    }
}
