/// <summary>
/// A stream over an array in memory that SourceReader reads straight from its buffer. Nothing in
/// this source creates one, so how the buffer and position are kept is left to a subclass.
/// </summary>
internal abstract class PacketSource : ByteStreamBase
{
    /// <summary>The whole buffer.</summary>
    public abstract byte[] GetBuffer();

    /// <summary>The current position in the buffer.</summary>
    public abstract int GetPosition();

    /// <summary>Moves past up to count bytes and returns how many there were.</summary>
    public abstract int Skip(int count);

    /// <summary>Reads a 32-bit integer at the position and moves past it.</summary>
    public abstract int ReadInt32();
}
