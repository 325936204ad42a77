/// <summary>
/// The header of one segment: its number, type, referred segments, page and data length.
/// </summary>
public sealed class IHandler
{
    private int segmentNumber;

    private int segmentType;

    private bool largePageAssociation;

    private int referredSegmentCount;

    private short[] retentionFlags;

    private int[] referredSegments;

    private int pageAssociation;

    private int dataLength;

    /// <summary>
    /// Bits 0 to 5 hold the segment type; bit 6 says the page association takes four bytes.
    /// </summary>
    public void SetFlags(short flags)
    {
        segmentType = flags & 63;
        largePageAssociation = (flags & 64) != 0;
    }

    public int GetSegmentType()
    {
        return segmentType;
    }

    public bool HasLargePageAssociation()
    {
        return largePageAssociation;
    }

    public int GetSegmentNumber()
    {
        return segmentNumber;
    }

    public void SetSegmentNumber(int value)
    {
        segmentNumber = value;
    }

    public int GetReferredSegmentCount()
    {
        return referredSegmentCount;
    }

    public void SetReferredSegmentCount(int value)
    {
        referredSegmentCount = value;
    }

    public void SetRetentionFlags(short[] value)
    {
        retentionFlags = value;
    }

    public int[] GetReferredSegments()
    {
        return referredSegments;
    }

    public void SetReferredSegments(int[] value)
    {
        referredSegments = value;
    }

    public int GetPageAssociation()
    {
        return pageAssociation;
    }

    public void SetPageAssociation(int value)
    {
        pageAssociation = value;
    }

    public int GetDataLength()
    {
        return dataLength;
    }

    public void SetDataLength(int value)
    {
        dataLength = value;
    }
}
