namespace VelteVio.Scala40
{
    /// <summary>
    /// Marks the types that Scala40Serializer writes.
    /// </summary>
    public interface IProtoSerializable
    {
    }
}
