using System;
using System.Runtime.InteropServices;

/// <summary>
/// Wraps one native settings object; every accessor first checks that the wrapper is not disposed,
/// then forwards the call to the native side through the handle.
/// </summary>
public sealed class NativeSettingsHandle : DisposableHandle
{
    /// <summary>
    /// Passing true lets the base class treat the handle as owned, so the native object is released
    /// in OnNativeDispose.
    /// </summary>
    public NativeSettingsHandle() : base(true)
    {
        // The native object is created here and stored before any accessor can run.
        base.SetHandle(NativeMethods.a());
    }

    /// <summary>
    /// Copies the native int array into a new managed array, so the result stays valid after the
    /// native buffer changes or the handle is released.
    /// </summary>
    public unsafe int[] IsDisposed()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        // The native side returns a pointer and a count; the count is cast to int, so it is only
        // correct while the count fits in an int.
        NativeMethods.a(this.GetHandle(), out gws, out num);
        // A count of zero gives an empty array, and Marshal.Copy then copies nothing.
        int[] array = new int[(int)num];
        // The copy reads count ints starting at the returned pointer; that memory must hold at
        // least that many values.
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    /// <summary>
    /// Sends the whole array with its length; a native GeneralOutOfRange result becomes an
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void WriteIntBuffer1(int[] value)
    {
        this.ThrowIfDisposed();
        // Only GeneralOutOfRange is checked, so any other error code returned here is silently
        // ignored.
        if (NativeMethods.a(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    /// <summary>
    /// Same copy pattern as the first int array read, using the second native array accessor.
    /// </summary>
    public unsafe int[] OwnsHandle()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.b(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    /// <summary>
    /// The write counterpart of OwnsHandle; it rejects out-of-range arrays in the same way as
    /// WriteIntBuffer1.
    /// </summary>
    public void WriteIntBuffer2(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.b(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    /// <summary>
    /// The remaining int array reads follow one rule: the count comes from the native side and the
    /// data is copied out immediately.
    /// </summary>
    public unsafe int[] ReadIntBuffer3()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.c(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    /// <summary>
    /// The remaining int array writes follow one rule: the array length is passed along unchanged,
    /// and only the out-of-range result raises an exception.
    /// </summary>
    public void WriteIntBuffer3(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.c(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    public unsafe int[] ReadIntBuffer4()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.d(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void WriteIntBuffer4(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.d(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    public unsafe int[] ReadIntBuffer5()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.e(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void WriteIntBuffer5(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.e(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    public unsafe int[] ReadIntBuffer6()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.f(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void WriteIntBuffer6(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.f(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    public unsafe int[] ReadIntBuffer7()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.g(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void WriteIntBuffer7(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.g(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    public unsafe int[] ReadIntBuffer8()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.h(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void WriteIntBuffer8(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.h(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    public unsafe int[] ReadIntBuffer9()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.i(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void WriteIntBuffer9(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.i(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    /// <summary>
    /// The float reads share native method names with the int reads; C# picks the overload from the
    /// float pointer type.
    /// </summary>
    public unsafe float[] ReadFloatBuffer1()
    {
        this.ThrowIfDisposed();
        float* gws;
        uint num;
        NativeMethods.a(this.GetHandle(), out gws, out num);
        // The array is sized from the native count in the same way as the int reads.
        float[] array = new float[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    /// <summary>
    /// Writes a float array and raises the same out-of-range exception as the int writes.
    /// </summary>
    public void WriteFloatBuffer1(float[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.a(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    public unsafe float[] ReadFloatBuffer2()
    {
        this.ThrowIfDisposed();
        float* gws;
        uint num;
        NativeMethods.b(this.GetHandle(), out gws, out num);
        float[] array = new float[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void WriteFloatBuffer2(float[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.b(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    /// <summary>
    /// The scalar accessors below are plain get and set pairs; none of them check the native return
    /// value.
    /// </summary>
    public int ReadCounter()
    {
        this.ThrowIfDisposed();
        return NativeMethods.ry(this.GetHandle());
    }

    public void WriteCounter(int value)
    {
        this.ThrowIfDisposed();
        // Overload resolution on the int argument picks this setter; the ushort, uint, enum, bool
        // and sbyte setters use the same name with other parameter types.
        NativeMethods.a(this.GetHandle(), value);
    }

    public int ReadStart()
    {
        this.ThrowIfDisposed();
        return NativeMethods.b(this.GetHandle());
    }

    public void WriteStart(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.b(this.GetHandle(), value);
    }

    public int ReadLimit()
    {
        this.ThrowIfDisposed();
        return NativeMethods.c(this.GetHandle());
    }

    public void WriteLimit(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.c(this.GetHandle(), value);
    }

    public ConfigKind ReadIdentifier()
    {
        this.ThrowIfDisposed();
        return NativeMethods.a(this.GetHandle());
    }

    public void WriteIdentifier(ConfigKind value)
    {
        this.ThrowIfDisposed();
        NativeMethods.a(this.GetHandle(), value);
    }

    public ushort ReadShortValue()
    {
        this.ThrowIfDisposed();
        return NativeMethods.rx(this.GetHandle());
    }

    public void WriteShortValue(ushort value)
    {
        this.ThrowIfDisposed();
        NativeMethods.a(this.GetHandle(), value);
    }

    public int ReadPosition()
    {
        this.ThrowIfDisposed();
        return NativeMethods.d(this.GetHandle());
    }

    public void WritePosition(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.d(this.GetHandle(), value);
    }

    public int ReadLength()
    {
        this.ThrowIfDisposed();
        return NativeMethods.e(this.GetHandle());
    }

    public void WriteLength(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.e(this.GetHandle(), value);
    }

    public int ReadWidth()
    {
        this.ThrowIfDisposed();
        return NativeMethods.f(this.GetHandle());
    }

    public void WriteWidth(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.f(this.GetHandle(), value);
    }

    public ModeFlags ReadMode()
    {
        this.ThrowIfDisposed();
        return NativeMethods.ru(this.GetHandle());
    }

    public void WriteMode(ModeFlags value)
    {
        this.ThrowIfDisposed();
        NativeMethods.a(this.GetHandle(), value);
    }

    public int ReadGain()
    {
        this.ThrowIfDisposed();
        return NativeMethods.g(this.GetHandle());
    }

    public void WriteGain(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.g(this.GetHandle(), value);
    }

    public int ReadDepth()
    {
        this.ThrowIfDisposed();
        return NativeMethods.h(this.GetHandle());
    }

    public void WriteDepth(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.h(this.GetHandle(), value);
    }

    public int ReadRate()
    {
        this.ThrowIfDisposed();
        return NativeMethods.i(this.GetHandle());
    }

    public void WriteRate(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.i(this.GetHandle(), value);
    }

    public int ReadTimeout()
    {
        this.ThrowIfDisposed();
        return NativeMethods.j(this.GetHandle());
    }

    public void WriteTimeout(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.j(this.GetHandle(), value);
    }

    public int ReadRetries()
    {
        this.ThrowIfDisposed();
        return NativeMethods.k(this.GetHandle());
    }

    public void WriteRetries(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.k(this.GetHandle(), value);
    }

    public int ReadTiming()
    {
        this.ThrowIfDisposed();
        return NativeMethods.l(this.GetHandle());
    }

    public void WriteTiming(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.l(this.GetHandle(), value);
    }

    public int ReadBias()
    {
        this.ThrowIfDisposed();
        return NativeMethods.m(this.GetHandle());
    }

    public void WriteBias(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.m(this.GetHandle(), value);
    }

    public int ReadScale()
    {
        this.ThrowIfDisposed();
        return NativeMethods.n(this.GetHandle());
    }

    public void WriteScale(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.n(this.GetHandle(), value);
    }

    public int ReadFilter()
    {
        this.ThrowIfDisposed();
        return NativeMethods.o(this.GetHandle());
    }

    public void WriteFilter(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.o(this.GetHandle(), value);
    }

    /// <summary>
    /// The native value is read as an int, and only 1 counts as true; any other nonzero value reads
    /// as false.
    /// </summary>
    public bool ReadEnabled()
    {
        this.ThrowIfDisposed();
        return NativeMethods.p(this.GetHandle()) == 1;
    }

    public void WriteEnabled(bool value)
    {
        this.ThrowIfDisposed();
        // Writes 1 or 0 to match the read rule above.
        NativeMethods.p(this.GetHandle(), value ? 1 : 0);
    }

    public int ReadSpeed()
    {
        this.ThrowIfDisposed();
        return NativeMethods.q(this.GetHandle());
    }

    public void WriteSpeed(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.q(this.GetHandle(), value);
    }

    public int ReadSlope()
    {
        this.ThrowIfDisposed();
        return NativeMethods.r(this.GetHandle());
    }

    public void WriteSlope(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.r(this.GetHandle(), value);
    }

    public int ReadDelay()
    {
        this.ThrowIfDisposed();
        return NativeMethods.s(this.GetHandle());
    }

    public void WriteDelay(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.s(this.GetHandle(), value);
    }

    public int ReadHold()
    {
        this.ThrowIfDisposed();
        return NativeMethods.t(this.GetHandle());
    }

    public void WriteHold(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.t(this.GetHandle(), value);
    }

    public int ReadRelease()
    {
        this.ThrowIfDisposed();
        return NativeMethods.u(this.GetHandle());
    }

    public void WriteRelease(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.u(this.GetHandle(), value);
    }

    public int ReadAttack()
    {
        this.ThrowIfDisposed();
        return NativeMethods.v(this.GetHandle());
    }

    public void WriteAttack(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.v(this.GetHandle(), value);
    }

    public int ReadSustain()
    {
        this.ThrowIfDisposed();
        return NativeMethods.w(this.GetHandle());
    }

    public void WriteSustain(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.w(this.GetHandle(), value);
    }

    public int ReadThreshold()
    {
        this.ThrowIfDisposed();
        return NativeMethods.x(this.GetHandle());
    }

    public void WriteThreshold(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.x(this.GetHandle(), value);
    }

    public uint ReadUnsignedCount()
    {
        this.ThrowIfDisposed();
        return NativeMethods.rv(this.GetHandle());
    }

    public void WriteUnsignedCount(uint value)
    {
        this.ThrowIfDisposed();
        NativeMethods.a(this.GetHandle(), value);
    }

    public int ReadOrder()
    {
        this.ThrowIfDisposed();
        return NativeMethods.y(this.GetHandle());
    }

    public void WriteOrder(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.y(this.GetHandle(), value);
    }

    public ProfileKind ReadProfile()
    {
        this.ThrowIfDisposed();
        return NativeMethods.rw(this.GetHandle());
    }

    public void WriteProfile(ProfileKind value)
    {
        this.ThrowIfDisposed();
        NativeMethods.a(this.GetHandle(), value);
    }

    public int ReadPreset()
    {
        this.ThrowIfDisposed();
        return NativeMethods.z(this.GetHandle());
    }

    public void WritePreset(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.z(this.GetHandle(), value);
    }

    public int ReadSlot()
    {
        this.ThrowIfDisposed();
        return NativeMethods.A(this.GetHandle());
    }

    public void WriteSlot(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.A(this.GetHandle(), value);
    }

    public int ReadGroup()
    {
        this.ThrowIfDisposed();
        return NativeMethods.B(this.GetHandle());
    }

    public void WriteGroup(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.B(this.GetHandle(), value);
    }

    public int ReadIndex()
    {
        this.ThrowIfDisposed();
        return NativeMethods.C(this.GetHandle());
    }

    public void WriteIndex(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.C(this.GetHandle(), value);
    }

    public int ReadBank()
    {
        this.ThrowIfDisposed();
        return NativeMethods.D(this.GetHandle());
    }

    public void WriteBank(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.D(this.GetHandle(), value);
    }

    public int ReadRegister()
    {
        this.ThrowIfDisposed();
        return NativeMethods.E(this.GetHandle());
    }

    public void WriteRegister(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.E(this.GetHandle(), value);
    }

    /// <summary>
    /// Unlike ReadEnabled, this flag comes back from the native side directly as a bool.
    /// </summary>
    public bool ReadFlagA()
    {
        this.ThrowIfDisposed();
        return NativeMethods.rz(this.GetHandle());
    }

    public void WriteFlagA(bool value)
    {
        this.ThrowIfDisposed();
        NativeMethods.a(this.GetHandle(), value);
    }

    public bool ReadFlagB()
    {
        this.ThrowIfDisposed();
        return NativeMethods.sn(this.GetHandle());
    }

    public void WriteFlagB(bool value)
    {
        this.ThrowIfDisposed();
        NativeMethods.b(this.GetHandle(), value);
    }

    /// <summary>
    /// The sbyte values go straight through with no range check on either side.
    /// </summary>
    public sbyte ReadSignedA()
    {
        this.ThrowIfDisposed();
        return NativeMethods.sh(this.GetHandle());
    }

    public void WriteSignedA(sbyte value)
    {
        this.ThrowIfDisposed();
        NativeMethods.a(this.GetHandle(), value);
    }

    public bool ReadFlagC()
    {
        this.ThrowIfDisposed();
        return NativeMethods.st(this.GetHandle());
    }

    public void WriteFlagC(bool value)
    {
        this.ThrowIfDisposed();
        NativeMethods.c(this.GetHandle(), value);
    }

    public sbyte ReadSignedB()
    {
        this.ThrowIfDisposed();
        return NativeMethods.so(this.GetHandle());
    }

    public void WriteSignedB(sbyte value)
    {
        this.ThrowIfDisposed();
        NativeMethods.b(this.GetHandle(), value);
    }

    public sbyte ReadSignedC()
    {
        this.ThrowIfDisposed();
        return NativeMethods.su(this.GetHandle());
    }

    public void WriteSignedC(sbyte value)
    {
        this.ThrowIfDisposed();
        NativeMethods.c(this.GetHandle(), value);
    }

    /// <summary>
    /// The base disposal runs first; the native object is released only when the handle is nonzero,
    /// so a failed creation is never passed to the release call.
    /// </summary>
    protected override void OnNativeDispose()
    {
        base.OnNativeDispose();
        if (this.GetHandle() == IntPtr.Zero)
        {
            return;
        }
        NativeMethods.sp(this.GetHandle());
    }
}
