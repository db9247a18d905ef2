/*
 * Byte-sized move categories: game actions, reliable and unreliable misc events, self-pings.
 */
namespace VelteVio.Multiplayer
{
    public enum MoveType : byte
    {
        None                    = 0,
        GameAction              = 1,
        MiscEventReliable       = 2,
        MiscEventUnreliable     = 3,
        PingSelf                = 4
    }
}
