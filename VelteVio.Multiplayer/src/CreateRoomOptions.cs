using System;

namespace VelteVio.Multiplayer
{
    /// <summary>
    /// Options for a new room: the number of seats.
    /// </summary>
    [Serializable]
    public class CreateRoomOptions
    {
        public int NumberOfPlayers;

        public CreateRoomOptions(int numberOfPlayers)
        {
            NumberOfPlayers = numberOfPlayers;
        }
    }
}
