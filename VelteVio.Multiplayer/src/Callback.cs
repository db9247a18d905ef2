namespace VelteVio.Multiplayer
{
    /// <summary>
    /// Receives the result of an asynchronous operation.
    /// </summary>
    public delegate void Callback<T>(T result);
}
