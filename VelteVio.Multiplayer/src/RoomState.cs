/*
 * Byte-backed room lifecycle: waiting to fill, in a match, match over.
 */
namespace VelteVio.Multiplayer
{
    public enum RoomState : byte
    {
        WaitingForFullRoom  = 0,
        InMatch             = 1,
        MatchOver           = 2,
    }
}
