namespace VelteVio.Multiplayer
{
    /// <summary>
    /// A move sent to the other clients: its type and its id, the number a rejoin sends back as
    /// the last move received.
    /// </summary>
    public class Move
    {
        public MoveType Type;
        public int Id;
    }
}
