/*
 * Abstract byte stream: subclasses supply reading, writing and positioning, while single-byte
 * access and closing are built on them; Dispose and Close both end in the protected Dispose(true)
 * hook.
 */
using System;

internal abstract partial class ByteStreamBase : IDisposable
{
	public abstract bool CanRead { get; }

	public abstract bool CanSeek { get; }

	public abstract long Position { get; }

	public abstract void SetPosition(long a);

	public abstract long Seek(long a, int b);

	public abstract void SetLength(long a);

	public abstract int Read(byte[] a, int b, int c);

	public abstract void Write(byte[] a, int b, int c);

	public virtual void Close()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	public void Dispose()
	{
		this.Close();
	}

	protected virtual void Dispose(bool a)
	{
	}

	public virtual int ReadByte()
	{
		byte[] array = new byte[1];
		// A zero-byte read means no data is left, and that is reported as -1.
		if (this.Read(array, 0, 1) == 0)
		{
			return -1;
		}
		return array[0];
	}

	public virtual void WriteByte(byte a)
	{
		byte[] a2 = new byte[1];
		a2[0] = a;
		this.Write(a2, 0, 1);
	}
}
