namespace VelteVio.Scala40
{
    /// <summary>
    /// Names a run on the table by its Id.
    /// </summary>
    public class RunId
    {
        public int Value { get; set; }

        public static implicit operator RunId(Run run)
        {
            return run == null ? null : new RunId { Value = run.Id };
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
