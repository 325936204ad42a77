/// <summary>
/// Progression order of the encoder settings; the values are OpenJPEG's OPJ_PROG_ORDER.
/// </summary>
public enum ProfileKind
{
    Unknown = -1,
    Lrcp = 0,
    Rlcp = 1,
    Rpcl = 2,
    Pcrl = 3,
    Cprl = 4,
}
