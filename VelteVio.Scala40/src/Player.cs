namespace VelteVio.Scala40
{
    /// <summary>
    /// A player, whose Id is also the seat number. Apertura is the turn in which the player
    /// opened, 0 before. PickedWaste and PickedJoker are cards taken this turn that must be
    /// played before it ends.
    /// </summary>
    public class Player
    {
        public int Id { get; set; }
        public SimpleZone Mano { get; set; }
        public int Apertura { get; set; }
        public Card PickedWaste { get; set; }
        public Card PickedJoker { get; set; }

        public bool Aperto
        {
            get { return Apertura > 0; }
        }

        public Player()
        {
            Mano = new SimpleZone();
        }
    }
}
