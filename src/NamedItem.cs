/// <summary>
/// Mutable descriptor holding a name, visible and read-only flags, a slot array, and order and
/// level numbers, each behind a plain get/set pair with no checks; its Kind is always 4.
/// </summary>
internal sealed class NamedItem : Descriptor
{
    private string name;

    private bool visible;

    private bool readOnly;

    private Slot[] items;

    /// <summary>
    /// Order and level start at -1 and keep that value until their setters are called.
    /// </summary>
    private int order = -1;

    private int level = -1;

    public NamedItem()
    {
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public bool GetVisible()
    {
        return visible;
    }

    public void SetVisible(bool value)
    {
        visible = value;
    }

    public bool GetReadOnly()
    {
        return readOnly;
    }

    public void SetReadOnly(bool value)
    {
        readOnly = value;
    }

    public Slot[] GetItems()
    {
        // Returns the stored array itself, so callers share it and can change its elements.
        return items;
    }

    public void SetItems(Slot[] value)
    {
        items = value;
    }

    public int GetOrder()
    {
        return order;
    }

    public void SetOrder(int value)
    {
        order = value;
    }

    public int GetLevel()
    {
        return level;
    }

    public void SetLevel(int value)
    {
        level = value;
    }

    public override byte Kind
    {
        get
        {
            return 4;
        }
    }
}
