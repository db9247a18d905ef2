/*
 * Contract for sorting a run; returning nothing, it acts on the run itself.
 */
namespace VelteVio.Scala40
{
    public interface IRunSorter 
    {
        void Sort(Run run);
    }
}
