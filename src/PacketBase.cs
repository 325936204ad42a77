/// <summary>
/// Base of packet records such as PacketHeader; ChainedCipher.DecryptFromStream takes one.
/// </summary>
internal abstract class PacketBase
{
}
