namespace VelteVio.Multiplayer
{
    /// <summary>
    /// An invite sent to a friend; the game's own invite type derives from it.
    /// </summary>
    public class Invite
    {
    }
}
