/*
 * Contract for checking a run and reporting its RunValidity outcome.
 */
namespace VelteVio.Scala40
{
    public interface IRunValidator
    {
        RunValidity Validate(Run run);
    }
}
