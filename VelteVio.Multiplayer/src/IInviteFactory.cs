/*
 * Builds an Invite addressed to the given friend id.
 */
namespace VelteVio.Multiplayer
{
    public interface IInviteFactory
    {
        Invite CreateInvite(string friendId);
    }
}
