/*
 * Lists the chat presence levels: offline, in a lobby, or playing.
 */
namespace VelteVio.Multiplayer
{
    public enum ChatStatusCode
    {
        Offline     = 0,
        InLobby     = 1,
        Playing     = 2,
    }
}
