/// <summary>
/// Base of packet records such as PacketHeader; ChainedCipher.EncryptWithHeader takes one.
/// </summary>
internal abstract class PacketBase
{
}
