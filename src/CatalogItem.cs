/*
 * Mutable record that pairs a Guid id with a Level, a Category and a label; ItemFilters builds its
 * catalog from these and filters on the id.
 */
using System;
using System.Windows.Forms;

public sealed class CatalogItem
{
    private Guid id;

    private Level level;

    private Category category;

    private string label;

    /// <summary>
    /// Assigns each value through its setter in declaration order; the label is optional, so
    /// callers may leave it out.
    /// </summary>
    public CatalogItem(Guid id, Level level, Category category, string label = "")
    {
        this.SetId(id);
        this.SetLevel(level);
        this.SetCategory(category);
        this.SetLabel(label);
    }

    public Guid GetId()
    {
        return this.id;
    }

    public void SetId(Guid value)
    {
        this.id = value;
    }

    public Level GetLevel()
    {
        return this.level;
    }

    public void SetLevel(Level value)
    {
        this.level = value;
    }

    public Category GetCategory()
    {
        return this.category;
    }

    public void SetCategory(Category value)
    {
        this.category = value;
    }

    public string GetLabel()
    {
        return this.label;
    }

    public void SetLabel(string value)
    {
        this.label = value;
    }
}
