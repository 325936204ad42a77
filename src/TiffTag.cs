/// <summary>
/// TIFF tag numbers written by ImageInfo's TIFF headers.
/// </summary>
internal enum TiffTag
{
    SUBFILETYPE = 254,
    IMAGEWIDTH = 256,
    IMAGELENGTH = 257,
    BITSPERSAMPLE = 258,
    COMPRESSION = 259,
    PHOTOMETRIC = 262,
    STRIPOFFSETS = 273,
    SAMPLESPERPIXEL = 277,
    ROWSPERSTRIP = 278,
    STRIPBYTECOUNTS = 279
}

/// <summary>
/// TIFF field types.
/// </summary>
internal enum TiffType
{
    SHORT = 3,
    LONG = 4
}
