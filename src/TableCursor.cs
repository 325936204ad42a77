/// <summary>
/// Reads an entry's bits as a grid of width columns: Seek picks a row and column, and each MoveNext
/// yields that bit as 0 or 1, then steps one column right.
/// </summary>
public sealed class TableCursor
{
    private long column;

    private long row;

    private long columnCount;

    private long rowCount;

    private long rowOffset;

    private bool isValid;

    private Entry entry;

    public TableCursor(Entry bitmap)
    {
        entry = bitmap;
        rowCount = bitmap.GetHeight();
        columnCount = bitmap.GetWidth();
    }

    public void Seek(long column, long row)
    {
        this.column = column;
        this.row = row;
        isValid = true;
        // A row out of range makes MoveNext return 0 without advancing. A negative column stays
        // valid, and MoveNext returns 0 for it while stepping toward column 0.
        if (row < 0 || row >= rowCount || column >= columnCount)
        {
            isValid = false;
        }
        rowOffset = row * columnCount;
    }

    public int MoveNext()
    {
        if (!isValid)
        {
            return 0;
        }
        if (column < 0 || column >= columnCount)
        {
            column++;
            return 0;
        }
        long current = column;
        column = current + 1;
        // With width 10, Seek(3, 2) gives rowOffset 20, so this call tests bit 23.
        if (!entry.Bits.TestBit((int)(rowOffset + current)))
        {
            return 0;
        }
        return 1;
    }
}
