namespace VelteVio.Scala40
{
    /// <summary>
    /// The four suits, numbered as Card.Suit computes them, and the jokers' own value.
    /// </summary>
    public enum Suit
    {
        Cuori = 0,
        Quadri = 1,
        Fiori = 2,
        Picche = 3,
        Jolly = Card.JollyValue
    }
}
