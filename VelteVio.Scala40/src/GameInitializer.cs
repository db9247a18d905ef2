namespace VelteVio.Scala40
{
    /// <summary>
    /// What a new game starts from: players, variants, the seed of the shuffle and, in a match,
    /// the match so far.
    /// </summary>
    public class GameInitializer
    {
        public int numberOfPlayers;
        public GameVariants variants;
        public int randomSeed;
        public MatchState matchState;
    }
}
