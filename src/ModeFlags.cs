/// <summary>
/// Profile capabilities of the encoder settings; the values are OpenJPEG's OPJ_RSIZ_CAPABILITIES.
/// </summary>
public enum ModeFlags
{
    StdRsiz = 0,
    Cinema2K = 3,
    Cinema4K = 4,
    Mct = 0x8100,
}
