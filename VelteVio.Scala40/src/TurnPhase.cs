namespace VelteVio.Scala40
{
    /// <summary>
    /// None before the game starts and after it ends; each turn is a Draw, then a Play that a
    /// discard ends.
    /// </summary>
    public enum TurnPhase
    {
        None,
        Draw,
        Play
    }
}
