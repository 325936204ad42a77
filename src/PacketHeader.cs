/*
 * Mutable holder for a packet's size, data bytes, timestamp and tag, extending PacketBase; each
 * field keeps its default until its setter is called.
 */
using System.Windows.Forms;

internal sealed class PacketHeader : PacketBase
{
    private int size;

    private byte[] data;

    private long timestamp;

    private int tag;

    public int GetSize()
    {
        return this.size;
    }

    public void SetSize(int value)
    {
        this.size = value;
    }

    public byte[] GetData()
    {
        return this.data;
    }

    /// <summary>
    /// Stores the caller's array reference without copying, so later changes to that array show
    /// through GetData.
    /// </summary>
    public void SetData(byte[] value)
    {
        this.data = value;
    }

    public long GetTimestamp()
    {
        return this.timestamp;
    }

    public void SetTimestamp(long value)
    {
        this.timestamp = value;
    }

    public int GetTag()
    {
        return this.tag;
    }

    public void SetTag(int value)
    {
        this.tag = value;
    }
}
