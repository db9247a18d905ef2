namespace VelteVio.Scala40
{
    public static class GameVariantsExtension
    {
        /// <summary>
        /// True when at least one of the given flags is set.
        /// </summary>
        public static bool AnyFlags(this GameVariants variants, GameVariants flags)
        {
            return (variants & flags) != 0;
        }
    }
}
