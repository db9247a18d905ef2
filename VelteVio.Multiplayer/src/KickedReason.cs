/*
 * Reason codes carried when a user is kicked from a room.
 */
namespace VelteVio.Multiplayer
{
    public enum KickedReason
    {
        None                    = 0,
        RematchAlone            = 1,
        RestartPaused           = 2,
        MySeatBecameEmpty       = 3
    }
}
