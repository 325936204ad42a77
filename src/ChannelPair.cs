/// <summary>
/// A public key: the first element is the modulus, the second the exponent.
/// </summary>
internal sealed class ChannelPair
{
    private readonly BitBuffer modulus;

    private readonly BitBuffer exponent;

    public ChannelPair(BitBuffer modulus, BitBuffer exponent)
    {
        this.modulus = modulus;
        this.exponent = exponent;
    }

    public BitBuffer GetModulus()
    {
        return this.modulus;
    }

    public BitBuffer GetExponent()
    {
        return this.exponent;
    }
}
