/*
 * Double dispatch over actions: each action's Accept calls the overload for its own type, so a
 * validator or executor handles each kind separately.
 */
namespace VelteVio.Scala40
{
    /// <summary>
    /// One Visit for each kind of action.
    /// </summary>
    public interface IActionVisitor<TState, TResult>
    {
        TResult Visit(StartGame action, TState state);
        TResult Visit(Draw action, TState state);
        TResult Visit(PickUp action, TState state);
        TResult Visit(MakeRun action, TState state);
        TResult Visit(Discard action, TState state);
        TResult Visit(ConfirmOpen action, TState state);
        /// <summary>
        /// A composite arrives whole; splitting it into steps is up to the visitor.
        /// </summary>
        TResult Visit(CompositeAction action, TState state);
    }
}
