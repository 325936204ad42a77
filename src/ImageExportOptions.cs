/// <summary>
/// A settings object for image export, holding the minimum width and height, the output path, mask
/// export and mask inversion, skipping of 1-bit black-and-white images, avoiding duplicate exports,
/// vertical flipping, colour inversion of black-and-white images, and annotation image export. Each
/// of these is a property over its own backing field and carries an XmlAttribute with a Chinese
/// attribute name. The constructor turns duplicate avoidance on and mask export off, and every
/// other field starts at its CLR default (false, 0 or null). The label has no XML attribute and can
/// be reached only through GetLabel and SetLabel.
/// </summary>
internal sealed class ImageExportOptions
{
    private bool avoidDuplicateExport;

    private bool flipVertical;

    private bool invertColors;

    private bool exportAnnotations;

    private int minHeight;

    private int minWidth;
[System.Xml.Serialization.XmlAttribute("最小宽度")]
    internal int MinWidth
    {
        get
        {
            return this.minWidth;
        }
        set
        {
            this.minWidth = value;
        }
    }
[System.Xml.Serialization.XmlAttribute("导出路径")]
    internal string ExportPath
    {
        get
        {
            return this.exportPath;
        }
        set
        {
            this.exportPath = value;
        }
    }
private string exportPath;
[System.Xml.Serialization.XmlAttribute("导出掩模")]
    internal bool ExportMask
    {
        get
        {
            return this.exportMask;
        }
        set
        {
            this.exportMask = value;
        }
    }
[System.Xml.Serialization.XmlAttribute("取反掩模")]
    internal bool InvertMask
    {
        get
        {
            return this.invertMask;
        }
        set
        {
            this.invertMask = value;
        }
    }
private bool exportMask;

    private bool invertMask;

    private bool skipMonochrome;
[System.Xml.Serialization.XmlAttribute("跳过1bit黑白图")]
    internal bool SkipMonochrome
    {
        get
        {
            return this.skipMonochrome;
        }
        set
        {
            this.skipMonochrome = value;
        }
    }

    private string label;
    internal ImageExportOptions()
    {
        this.AvoidDuplicateExport = true;
        this.ExportMask = false;
    }

    [System.Xml.Serialization.XmlAttribute("避免重复导出图片")]
    internal bool AvoidDuplicateExport
    {
        get
        {
            return this.avoidDuplicateExport;
        }
        set
        {
            this.avoidDuplicateExport = value;
        }
    }
    [System.Xml.Serialization.XmlAttribute("垂直翻转图片")]
    internal bool FlipVertical
    {
        get
        {
            return this.flipVertical;
        }
        set
        {
            this.flipVertical = value;
        }
    }
    [System.Xml.Serialization.XmlAttribute("反转黑白图片颜色")]
    internal bool InvertColors
    {
        get
        {
            return this.invertColors;
        }
        set
        {
            this.invertColors = value;
        }
    }
    [System.Xml.Serialization.XmlAttribute("导出批注图片")]
    internal bool ExportAnnotations
    {
        get
        {
            return this.exportAnnotations;
        }
        set
        {
            this.exportAnnotations = value;
        }
    }
    [System.Xml.Serialization.XmlAttribute("最小高度")]
    internal int MinHeight
    {
        get
        {
            return this.minHeight;
        }
        set
        {
            this.minHeight = value;
        }
    }

    internal string GetLabel()
    {
        return this.label;
    }

    internal void SetLabel(string value)
    {
        this.label = value;
    }
}
