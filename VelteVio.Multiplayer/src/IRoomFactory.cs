/*
 * Builds rooms and their property maps, and names the properties the lobby exposes.
 */
using System.Collections.Generic;

namespace VelteVio.Multiplayer
{
    public interface IRoomFactory
    {
        Room CreateRoom(string id, int numberOfPlayers);
        IDictionary<string, object> GetRoomProperties(IDictionary<string, object> customProperties);
        IList<string> LobbyProperties();
    }
}
