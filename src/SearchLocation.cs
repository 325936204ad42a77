/// <summary>
/// Members take the implicit values 0 to 3, so reordering them renumbers them.
/// </summary>
public enum SearchLocation
{
    MachineKey,
    ClassesRoot,
    SecondaryMachineKey,
    LegacyMachineKey
}
