namespace VelteVio.Scala40
{
    public static class RunValidityExtension
    {
        /// <summary>
        /// True for the three valid outcomes: a group, a sequence and a sequence from the ace.
        /// </summary>
        public static bool Valid(this RunValidity validity)
        {
            return validity == RunValidity.ValidGroup
                || validity == RunValidity.ValidSequence
                || validity == RunValidity.ValidSequenceFromAce;
        }
    }
}
