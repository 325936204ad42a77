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
        base.SetHandle(NativeMethods.CreateEncoderParameters());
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
        NativeMethods.GetEncoderParametersJpwlHprotTph(this.GetHandle(), out gws, out num);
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
        if (NativeMethods.SetEncoderParametersJpwlHprotTph(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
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
        NativeMethods.GetEncoderParametersJpwlHprotTphTileno(this.GetHandle(), out gws, out num);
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
        if (NativeMethods.SetEncoderParametersJpwlHprotTphTileno(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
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
        NativeMethods.GetEncoderParametersJpwlPprot(this.GetHandle(), out gws, out num);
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
        if (NativeMethods.SetEncoderParametersJpwlPprot(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    public unsafe int[] ReadIntBuffer4()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.GetEncoderParametersJpwlPprotPackno(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void WriteIntBuffer4(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.SetEncoderParametersJpwlPprotPackno(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    public unsafe int[] ReadIntBuffer5()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.GetEncoderParametersJpwlPprotTileno(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void WriteIntBuffer5(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.SetEncoderParametersJpwlPprotTileno(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    public unsafe int[] ReadIntBuffer6()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.GetEncoderParametersJpwlSensTph(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void WriteIntBuffer6(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.SetEncoderParametersJpwlSensTph(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    public unsafe int[] ReadIntBuffer7()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.GetEncoderParametersJpwlSensTphTileno(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void WriteIntBuffer7(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.SetEncoderParametersJpwlSensTphTileno(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    public unsafe int[] ReadIntBuffer8()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.GetEncoderParametersPrchInit(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void WriteIntBuffer8(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.SetEncoderParametersPrchInit(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    public unsafe int[] ReadIntBuffer9()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.GetEncoderParametersPrcwInit(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void WriteIntBuffer9(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.SetEncoderParametersPrcwInit(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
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
        NativeMethods.GetEncoderParametersTcpDistoratio(this.GetHandle(), out gws, out num);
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
        if (NativeMethods.SetEncoderParametersTcpDistoratio(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    public unsafe float[] ReadFloatBuffer2()
    {
        this.ThrowIfDisposed();
        float* gws;
        uint num;
        NativeMethods.GetEncoderParametersTcpRates(this.GetHandle(), out gws, out num);
        float[] array = new float[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void WriteFloatBuffer2(float[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.SetEncoderParametersTcpRates(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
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
        return NativeMethods.GetEncoderParametersCblockhInit(this.GetHandle());
    }

    public void WriteCounter(int value)
    {
        this.ThrowIfDisposed();
        // Overload resolution on the int argument picks this setter; the ushort, uint, enum, bool
        // and sbyte setters use the same name with other parameter types.
        NativeMethods.SetEncoderParametersCblockhInit(this.GetHandle(), value);
    }

    public int ReadStart()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCblockwInit(this.GetHandle());
    }

    public void WriteStart(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCblockwInit(this.GetHandle(), value);
    }

    public int ReadLimit()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCodFormat(this.GetHandle());
    }

    public void WriteLimit(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCodFormat(this.GetHandle(), value);
    }

    public ConfigKind ReadIdentifier()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCpCinema(this.GetHandle());
    }

    public void WriteIdentifier(ConfigKind value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCpCinema(this.GetHandle(), value);
    }

    public ushort ReadShortValue()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersRsiz(this.GetHandle());
    }

    public void WriteShortValue(ushort value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersRsiz(this.GetHandle(), value);
    }

    public int ReadPosition()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCpDistoAlloc(this.GetHandle());
    }

    public void WritePosition(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCpDistoAlloc(this.GetHandle(), value);
    }

    public int ReadLength()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCpFixedAlloc(this.GetHandle());
    }

    public void WriteLength(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCpFixedAlloc(this.GetHandle(), value);
    }

    public int ReadWidth()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCpFixedQuality(this.GetHandle());
    }

    public void WriteWidth(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCpFixedQuality(this.GetHandle(), value);
    }

    public ModeFlags ReadMode()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCpRsiz(this.GetHandle());
    }

    public void WriteMode(ModeFlags value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCpRsiz(this.GetHandle(), value);
    }

    public int ReadGain()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCpTdx(this.GetHandle());
    }

    public void WriteGain(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCpTdx(this.GetHandle(), value);
    }

    public int ReadDepth()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCpTdy(this.GetHandle());
    }

    public void WriteDepth(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCpTdy(this.GetHandle(), value);
    }

    public int ReadRate()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCpTx0(this.GetHandle());
    }

    public void WriteRate(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCpTx0(this.GetHandle(), value);
    }

    public int ReadTimeout()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCpTy0(this.GetHandle());
    }

    public void WriteTimeout(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCpTy0(this.GetHandle(), value);
    }

    public int ReadRetries()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCsty(this.GetHandle());
    }

    public void WriteRetries(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCsty(this.GetHandle(), value);
    }

    public int ReadTiming()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersDecodFormat(this.GetHandle());
    }

    public void WriteTiming(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersDecodFormat(this.GetHandle(), value);
    }

    public int ReadBias()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersImageOffsetX0(this.GetHandle());
    }

    public void WriteBias(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersImageOffsetX0(this.GetHandle(), value);
    }

    public int ReadScale()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersImageOffsetY0(this.GetHandle());
    }

    public void WriteScale(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersImageOffsetY0(this.GetHandle(), value);
    }

    public int ReadFilter()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersIndexOn(this.GetHandle());
    }

    public void WriteFilter(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersIndexOn(this.GetHandle(), value);
    }

    /// <summary>
    /// The native value is read as an int, and only 1 counts as true; any other nonzero value reads
    /// as false.
    /// </summary>
    public bool ReadEnabled()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersIrreversible(this.GetHandle()) == 1;
    }

    public void WriteEnabled(bool value)
    {
        this.ThrowIfDisposed();
        // Writes 1 or 0 to match the read rule above.
        NativeMethods.SetEncoderParametersIrreversible(this.GetHandle(), value ? 1 : 0);
    }

    public int ReadSpeed()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersJpwlHprotMh(this.GetHandle());
    }

    public void WriteSpeed(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersJpwlHprotMh(this.GetHandle(), value);
    }

    public int ReadSlope()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersJpwlSensMh(this.GetHandle());
    }

    public void WriteSlope(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersJpwlSensMh(this.GetHandle(), value);
    }

    public int ReadDelay()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersJpwlSensAddr(this.GetHandle());
    }

    public void WriteDelay(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersJpwlSensAddr(this.GetHandle(), value);
    }

    public int ReadHold()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersJpwlSensRange(this.GetHandle());
    }

    public void WriteHold(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersJpwlSensRange(this.GetHandle(), value);
    }

    public int ReadRelease()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersJpwlSensSize(this.GetHandle());
    }

    public void WriteRelease(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersJpwlSensSize(this.GetHandle(), value);
    }

    public int ReadAttack()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersMaxCompSize(this.GetHandle());
    }

    public void WriteAttack(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersMaxCompSize(this.GetHandle(), value);
    }

    public int ReadSustain()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersMaxCsSize(this.GetHandle());
    }

    public void WriteSustain(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersMaxCsSize(this.GetHandle(), value);
    }

    public int ReadThreshold()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersMode(this.GetHandle());
    }

    public void WriteThreshold(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersMode(this.GetHandle(), value);
    }

    public uint ReadUnsignedCount()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersNumpocs(this.GetHandle());
    }

    public void WriteUnsignedCount(uint value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersNumpocs(this.GetHandle(), value);
    }

    public int ReadOrder()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersNumresolution(this.GetHandle());
    }

    public void WriteOrder(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersNumresolution(this.GetHandle(), value);
    }

    public ProfileKind ReadProfile()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersProgOrder(this.GetHandle());
    }

    public void WriteProfile(ProfileKind value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersProgOrder(this.GetHandle(), value);
    }

    public int ReadPreset()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersResSpec(this.GetHandle());
    }

    public void WritePreset(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersResSpec(this.GetHandle(), value);
    }

    public int ReadSlot()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersRoiCompno(this.GetHandle());
    }

    public void WriteSlot(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersRoiCompno(this.GetHandle(), value);
    }

    public int ReadGroup()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersRoiShift(this.GetHandle());
    }

    public void WriteGroup(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersRoiShift(this.GetHandle(), value);
    }

    public int ReadIndex()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersSubsamplingDx(this.GetHandle());
    }

    public void WriteIndex(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersSubsamplingDx(this.GetHandle(), value);
    }

    public int ReadBank()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersSubsamplingDy(this.GetHandle());
    }

    public void WriteBank(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersSubsamplingDy(this.GetHandle(), value);
    }

    public int ReadRegister()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersTcpNumlayers(this.GetHandle());
    }

    public void WriteRegister(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersTcpNumlayers(this.GetHandle(), value);
    }

    /// <summary>
    /// Unlike ReadEnabled, this flag comes back from the native side directly as a bool.
    /// </summary>
    public bool ReadFlagA()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersJpipOn(this.GetHandle());
    }

    public void WriteFlagA(bool value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersJpipOn(this.GetHandle(), value);
    }

    public bool ReadFlagB()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersJpwlEpcOn(this.GetHandle());
    }

    public void WriteFlagB(bool value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersJpwlEpcOn(this.GetHandle(), value);
    }

    /// <summary>
    /// The sbyte values go straight through with no range check on either side.
    /// </summary>
    public sbyte ReadSignedA()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersTcpMct(this.GetHandle());
    }

    public void WriteSignedA(sbyte value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersTcpMct(this.GetHandle(), value);
    }

    public bool ReadFlagC()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersTileSizeOn(this.GetHandle());
    }

    public void WriteFlagC(bool value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersTileSizeOn(this.GetHandle(), value);
    }

    public sbyte ReadSignedB()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersTpFlag(this.GetHandle());
    }

    public void WriteSignedB(sbyte value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersTpFlag(this.GetHandle(), value);
    }

    public sbyte ReadSignedC()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersTpOn(this.GetHandle());
    }

    public void WriteSignedC(sbyte value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersTpOn(this.GetHandle(), value);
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
        NativeMethods.DestroyEncoderParameters(this.GetHandle());
    }
}
