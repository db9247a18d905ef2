namespace VelteVio.Scala40.AI {
	/// <summary>
	/// Policies store this as lastException to record why they returned no actions.
	/// </summary>
	public class Scala40IAException : System.Exception {
		public Scala40IAException (string message) : base(message) { }
		public Scala40IAException (string message, System.Exception inner) : base (message, inner) { }
	}
}
