/// <summary>
/// Colour space of a native image; the values are OpenJPEG's OPJ_COLOR_SPACE.
/// </summary>
public enum FrameInfo
{
    Unknown = -1,
    Unspecified = 0,
    Srgb = 1,
    Gray = 2,
    Sycc = 3,
    Eycc = 4,
    Cmyk = 5,
}
