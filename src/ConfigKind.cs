/// <summary>
/// Digital cinema mode of the encoder settings; the values are OpenJPEG's OPJ_CINEMA_MODE.
/// </summary>
public enum ConfigKind
{
    Off = 0,
    Cinema2K24 = 1,
    Cinema2K48 = 2,
    Cinema4K24 = 3,
}
