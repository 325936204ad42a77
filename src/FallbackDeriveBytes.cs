using System;
using System.Security.Cryptography;

/// <summary>
/// Password-based key bytes from the framework's Rfc2898DeriveBytes, falling back to
/// KeyStreamDeriver (the same derivation in managed code) when the framework rejects the input.
/// </summary>
internal sealed class FallbackDeriveBytes : DeriveBytes
{
    private readonly DeriveBytes inner;

    public FallbackDeriveBytes(byte[] password, byte[] salt, int iterations)
    {
        try
        {
            this.inner = new Rfc2898DeriveBytes(password, salt, iterations);
        }
        catch (ArgumentException)
        {
            this.inner = new KeyStreamDeriver(password, salt, iterations);
        }
    }

    public override byte[] GetBytes(int cb)
    {
        return this.inner.GetBytes(cb);
    }

    public override void Reset()
    {
        this.inner.Reset();
    }
}
