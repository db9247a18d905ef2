/*
 * Seat occupancy states, with a helper that returns true only for a bot or a seated human.
 */
namespace VelteVio.Multiplayer
{
    public enum SeatStatus : byte
    {
        Empty = 0,
        InvitePending = 1,
        PlayerSeated = 2,
        Bot = 3,
    }

    public static class SeatStatusExt
    {
        public static bool IsBotOrHuman(this SeatStatus ss) { return ss == SeatStatus.Bot || ss == SeatStatus.PlayerSeated; }
    }
}
