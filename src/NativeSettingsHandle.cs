/*
 * Wraps one native encoder-parameters object in a disposable handle: the constructor creates it,
 * and every getter and setter first calls ThrowIfDisposed and then forwards to a NativeMethods
 * function, passing the stored handle. Array getters receive a native pointer and an element count
 * and copy that many elements into a new managed array. Array setters pass the managed array with
 * its length and turn a GeneralOutOfRange result into an ArgumentOutOfRangeException. Scalar
 * accessors pass values straight through, apart from the irreversible flag, which is converted
 * between bool and int. OnNativeDispose destroys the native object when the handle is non-zero, so
 * accessors are meant to run between construction and disposal.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Holds no managed state of its own; every value read or written lives in the native object behind
/// the handle, so two reads can differ if native code changes the object in between.
/// </summary>
public sealed class NativeSettingsHandle : DisposableHandle
{
    /// <summary>
    /// The native object is created here rather than on first use, so the handle is already set
    /// when any accessor runs; the meaning of the true argument depends on DisposableHandle and is
    /// not set by this class.
    /// </summary>
    public NativeSettingsHandle() : base(true)
    {
        // Whatever pointer CreateEncoderParameters returns is stored as is; if it is zero,
        // OnNativeDispose later skips the destroy call.
        base.SetHandle(NativeMethods.CreateEncoderParameters());
    }

    /// <summary>
    /// Returns a fresh managed copy each time, so changing the returned array has no effect on the
    /// native settings; to change them, pass a modified array to SetJpwlHprotTph.
    /// </summary>
    public unsafe int[] GetJpwlHprotTph()
    {
        // Runs before GetHandle, so a disposed instance is rejected before its handle reaches
        // native code.
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        // The native call fills in both a pointer to its element buffer and the element count;
        // this method reads from the pointer but never frees it.
        NativeMethods.GetEncoderParametersJpwlHprotTph(this.GetHandle(), out gws, out num);
        // The count arrives as uint and is cast to int without a check, so the managed array has
        // exactly as many slots as the native side reports; a count of zero gives an empty array.
        int[] array = new int[(int)num];
        // Marshal.Copy copies array.Length ints from the native pointer, which relies on the
        // native buffer holding at least the reported count; with a count of zero nothing is read.
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    /// <summary>
    /// A null array throws NullReferenceException when value.Length is read, before the native call
    /// is made.
    /// </summary>
    public void SetJpwlHprotTph(int[] value)
    {
        this.ThrowIfDisposed();
        // The length is cast from int to uint and sent with the array so the native side knows how
        // many elements to take; only the GeneralOutOfRange result is tested, and the method
        // returns normally for every other result.
        if (NativeMethods.SetEncoderParametersJpwlHprotTph(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            // The message text comes from StringResources by a numeric id; every array setter in
            // this class uses the same id, so the message does not say which setting was rejected.
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    /// <summary>
    /// Follows the same copy-out steps as GetJpwlHprotTph against a separate native accessor, so
    /// its count can differ from that of GetJpwlHprotTph.
    /// </summary>
    public unsafe int[] GetJpwlHprotTphTileno()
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
    /// Rejects a null array and reports GeneralOutOfRange in the same way as SetJpwlHprotTph.
    /// </summary>
    public void SetJpwlHprotTphTileno(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.SetEncoderParametersJpwlHprotTphTileno(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    /// <summary>
    /// Another pointer-and-count getter; the count is whatever the native side holds for this
    /// setting, independent of the other arrays.
    /// </summary>
    public unsafe int[] GetJpwlPprot()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.GetEncoderParametersJpwlPprot(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void SetJpwlPprot(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.SetEncoderParametersJpwlPprot(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    /// <summary>
    /// Same copy-out steps as the other int array getters, with its own native count.
    /// </summary>
    public unsafe int[] GetJpwlPprotPackno()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.GetEncoderParametersJpwlPprotPackno(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void SetJpwlPprotPackno(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.SetEncoderParametersJpwlPprotPackno(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    /// <summary>
    /// Same copy-out steps as the other int array getters, with its own native count.
    /// </summary>
    public unsafe int[] GetJpwlPprotTileno()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.GetEncoderParametersJpwlPprotTileno(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void SetJpwlPprotTileno(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.SetEncoderParametersJpwlPprotTileno(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    /// <summary>
    /// Same copy-out steps as the other int array getters, with its own native count.
    /// </summary>
    public unsafe int[] GetJpwlSensTph()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.GetEncoderParametersJpwlSensTph(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void SetJpwlSensTph(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.SetEncoderParametersJpwlSensTph(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    /// <summary>
    /// Same copy-out steps as the other int array getters, with its own native count.
    /// </summary>
    public unsafe int[] GetJpwlSensTphTileno()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.GetEncoderParametersJpwlSensTphTileno(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void SetJpwlSensTphTileno(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.SetEncoderParametersJpwlSensTphTileno(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    /// <summary>
    /// Same copy-out steps as the other int array getters; its result is not tied to the count of
    /// GetPrcwInit by this class.
    /// </summary>
    public unsafe int[] GetPrchInit()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.GetEncoderParametersPrchInit(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void SetPrchInit(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.SetEncoderParametersPrchInit(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    /// <summary>
    /// Same copy-out steps as the other int array getters, with its own native count.
    /// </summary>
    public unsafe int[] GetPrcwInit()
    {
        this.ThrowIfDisposed();
        int* gws;
        uint num;
        NativeMethods.GetEncoderParametersPrcwInit(this.GetHandle(), out gws, out num);
        int[] array = new int[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void SetPrcwInit(int[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.SetEncoderParametersPrcwInit(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    /// <summary>
    /// Uses the float overload of Marshal.Copy, so the native buffer is read as 32-bit floats;
    /// otherwise the steps match the int getters, including the unchecked cast of the count.
    /// </summary>
    public unsafe float[] GetTcpDistoratio()
    {
        this.ThrowIfDisposed();
        float* gws;
        uint num;
        NativeMethods.GetEncoderParametersTcpDistoratio(this.GetHandle(), out gws, out num);
        float[] array = new float[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    /// <summary>
    /// Sends the float array and its length; as with the int setters, only GeneralOutOfRange turns
    /// into an exception.
    /// </summary>
    public void SetTcpDistoratio(float[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.SetEncoderParametersTcpDistoratio(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    /// <summary>
    /// Float copy-out like GetTcpDistoratio, against its own native accessor and count.
    /// </summary>
    public unsafe float[] GetTcpRates()
    {
        this.ThrowIfDisposed();
        float* gws;
        uint num;
        NativeMethods.GetEncoderParametersTcpRates(this.GetHandle(), out gws, out num);
        float[] array = new float[(int)num];
        Marshal.Copy((IntPtr)((void*)gws), array, 0, array.Length);
        return array;
    }

    public void SetTcpRates(float[] value)
    {
        this.ThrowIfDisposed();
        if (NativeMethods.SetEncoderParametersTcpRates(this.GetHandle(), value, (uint)value.Length) == NativeMethods.ErrorType.GeneralOutOfRange)
        {
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110887));
        }
    }

    /// <summary>
    /// Scalar getters return the native value unchanged; no range check or conversion happens on
    /// the managed side.
    /// </summary>
    public int GetCblockhInit()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCblockhInit(this.GetHandle());
    }

    /// <summary>
    /// Scalar setters ignore any result from the native call, so this class raises no error for a
    /// rejected value; only ThrowIfDisposed can throw here.
    /// </summary>
    public void SetCblockhInit(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCblockhInit(this.GetHandle(), value);
    }

    public int GetCblockwInit()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCblockwInit(this.GetHandle());
    }

    public void SetCblockwInit(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCblockwInit(this.GetHandle(), value);
    }

    public int GetCodFormat()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCodFormat(this.GetHandle());
    }

    public void SetCodFormat(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCodFormat(this.GetHandle(), value);
    }

    /// <summary>
    /// The enum value comes back as the native function returns it, so a number with no named
    /// ConfigKind member is passed on unchanged.
    /// </summary>
    public ConfigKind GetCpCinema()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCpCinema(this.GetHandle());
    }

    /// <summary>
    /// The enum is forwarded without checking whether it is a defined ConfigKind member.
    /// </summary>
    public void SetCpCinema(ConfigKind value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCpCinema(this.GetHandle(), value);
    }

    /// <summary>
    /// Reads a ushort through its own native accessor; this class does not link it to GetCpRsiz,
    /// which returns ModeFlags through a different call.
    /// </summary>
    public ushort GetRsiz()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersRsiz(this.GetHandle());
    }

    public void SetRsiz(ushort value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersRsiz(this.GetHandle(), value);
    }

    public int GetCpDistoAlloc()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCpDistoAlloc(this.GetHandle());
    }

    public void SetCpDistoAlloc(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCpDistoAlloc(this.GetHandle(), value);
    }

    public int GetCpFixedAlloc()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCpFixedAlloc(this.GetHandle());
    }

    public void SetCpFixedAlloc(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCpFixedAlloc(this.GetHandle(), value);
    }

    public int GetCpFixedQuality()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCpFixedQuality(this.GetHandle());
    }

    public void SetCpFixedQuality(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCpFixedQuality(this.GetHandle(), value);
    }

    /// <summary>
    /// ModeFlags is returned as the native function gives it, so combined or undefined bits pass
    /// through.
    /// </summary>
    public ModeFlags GetCpRsiz()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCpRsiz(this.GetHandle());
    }

    public void SetCpRsiz(ModeFlags value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCpRsiz(this.GetHandle(), value);
    }

    public int GetCpTdx()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCpTdx(this.GetHandle());
    }

    public void SetCpTdx(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCpTdx(this.GetHandle(), value);
    }

    public int GetCpTdy()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCpTdy(this.GetHandle());
    }

    public void SetCpTdy(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCpTdy(this.GetHandle(), value);
    }

    public int GetCpTx0()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCpTx0(this.GetHandle());
    }

    public void SetCpTx0(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCpTx0(this.GetHandle(), value);
    }

    public int GetCpTy0()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCpTy0(this.GetHandle());
    }

    public void SetCpTy0(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCpTy0(this.GetHandle(), value);
    }

    public int GetCsty()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersCsty(this.GetHandle());
    }

    public void SetCsty(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersCsty(this.GetHandle(), value);
    }

    public int GetDecodFormat()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersDecodFormat(this.GetHandle());
    }

    public void SetDecodFormat(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersDecodFormat(this.GetHandle(), value);
    }

    public int GetImageOffsetX0()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersImageOffsetX0(this.GetHandle());
    }

    public void SetImageOffsetX0(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersImageOffsetX0(this.GetHandle(), value);
    }

    public int GetImageOffsetY0()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersImageOffsetY0(this.GetHandle());
    }

    public void SetImageOffsetY0(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersImageOffsetY0(this.GetHandle(), value);
    }

    public int GetIndexOn()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersIndexOn(this.GetHandle());
    }

    public void SetIndexOn(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersIndexOn(this.GetHandle(), value);
    }

    /// <summary>
    /// Converts the native int to bool by comparing with 1, so 0 reads as false and any other
    /// value, for example 2 or -1, also reads as false.
    /// </summary>
    public bool GetIrreversible()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersIrreversible(this.GetHandle()) == 1;
    }

    /// <summary>
    /// Writes exactly 1 for true and 0 for false, so a value set here reads back as the same bool.
    /// </summary>
    public void SetIrreversible(bool value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersIrreversible(this.GetHandle(), value ? 1 : 0);
    }

    public int GetJpwlHprotMh()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersJpwlHprotMh(this.GetHandle());
    }

    public void SetJpwlHprotMh(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersJpwlHprotMh(this.GetHandle(), value);
    }

    public int GetJpwlSensMh()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersJpwlSensMh(this.GetHandle());
    }

    public void SetJpwlSensMh(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersJpwlSensMh(this.GetHandle(), value);
    }

    public int GetJpwlSensAddr()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersJpwlSensAddr(this.GetHandle());
    }

    public void SetJpwlSensAddr(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersJpwlSensAddr(this.GetHandle(), value);
    }

    public int GetJpwlSensRange()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersJpwlSensRange(this.GetHandle());
    }

    public void SetJpwlSensRange(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersJpwlSensRange(this.GetHandle(), value);
    }

    public int GetJpwlSensSize()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersJpwlSensSize(this.GetHandle());
    }

    public void SetJpwlSensSize(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersJpwlSensSize(this.GetHandle(), value);
    }

    public int GetMaxCompSize()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersMaxCompSize(this.GetHandle());
    }

    public void SetMaxCompSize(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersMaxCompSize(this.GetHandle(), value);
    }

    public int GetMaxCsSize()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersMaxCsSize(this.GetHandle());
    }

    public void SetMaxCsSize(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersMaxCsSize(this.GetHandle(), value);
    }

    public int GetMode()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersMode(this.GetHandle());
    }

    public void SetMode(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersMode(this.GetHandle(), value);
    }

    /// <summary>
    /// The count is a uint here, unlike most scalar settings, so callers cannot pass a negative
    /// value through this accessor.
    /// </summary>
    public uint GetNumpocs()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersNumpocs(this.GetHandle());
    }

    public void SetNumpocs(uint value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersNumpocs(this.GetHandle(), value);
    }

    public int GetNumresolution()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersNumresolution(this.GetHandle());
    }

    public void SetNumresolution(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersNumresolution(this.GetHandle(), value);
    }

    public ProfileKind GetProgOrder()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersProgOrder(this.GetHandle());
    }

    /// <summary>
    /// ProfileKind is forwarded unchecked, like the other enum setters.
    /// </summary>
    public void SetProgOrder(ProfileKind value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersProgOrder(this.GetHandle(), value);
    }

    public int GetResSpec()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersResSpec(this.GetHandle());
    }

    public void SetResSpec(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersResSpec(this.GetHandle(), value);
    }

    public int GetRoiCompno()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersRoiCompno(this.GetHandle());
    }

    public void SetRoiCompno(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersRoiCompno(this.GetHandle(), value);
    }

    public int GetRoiShift()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersRoiShift(this.GetHandle());
    }

    public void SetRoiShift(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersRoiShift(this.GetHandle(), value);
    }

    public int GetSubsamplingDx()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersSubsamplingDx(this.GetHandle());
    }

    public void SetSubsamplingDx(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersSubsamplingDx(this.GetHandle(), value);
    }

    public int GetSubsamplingDy()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersSubsamplingDy(this.GetHandle());
    }

    public void SetSubsamplingDy(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersSubsamplingDy(this.GetHandle(), value);
    }

    public int GetTcpNumlayers()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersTcpNumlayers(this.GetHandle());
    }

    public void SetTcpNumlayers(int value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersTcpNumlayers(this.GetHandle(), value);
    }

    /// <summary>
    /// Unlike GetIrreversible, this bool is returned directly from the native declaration with no
    /// comparison on the managed side.
    /// </summary>
    public bool GetJpipOn()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersJpipOn(this.GetHandle());
    }

    public void SetJpipOn(bool value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersJpipOn(this.GetHandle(), value);
    }

    public bool GetJpwlEpcOn()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersJpwlEpcOn(this.GetHandle());
    }

    public void SetJpwlEpcOn(bool value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersJpwlEpcOn(this.GetHandle(), value);
    }

    /// <summary>
    /// The value is an sbyte, so the range is -128 to 127 and nothing on the managed side narrows
    /// it further.
    /// </summary>
    public sbyte GetTcpMct()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersTcpMct(this.GetHandle());
    }

    public void SetTcpMct(sbyte value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersTcpMct(this.GetHandle(), value);
    }

    public bool GetTileSizeOn()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersTileSizeOn(this.GetHandle());
    }

    public void SetTileSizeOn(bool value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersTileSizeOn(this.GetHandle(), value);
    }

    /// <summary>
    /// Another sbyte setting forwarded without checks; GetTpOn below reads a separate native field.
    /// </summary>
    public sbyte GetTpFlag()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersTpFlag(this.GetHandle());
    }

    public void SetTpFlag(sbyte value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersTpFlag(this.GetHandle(), value);
    }

    public sbyte GetTpOn()
    {
        this.ThrowIfDisposed();
        return NativeMethods.GetEncoderParametersTpOn(this.GetHandle());
    }

    public void SetTpOn(sbyte value)
    {
        this.ThrowIfDisposed();
        NativeMethods.SetEncoderParametersTpOn(this.GetHandle(), value);
    }

    /// <summary>
    /// Calls the base implementation first and then reads the handle again, so the destroy step
    /// depends on GetHandle still returning the pointer after the base call.
    /// </summary>
    protected override void OnNativeDispose()
    {
        base.OnNativeDispose();
        // A zero handle means no native object to destroy, for example when
        // CreateEncoderParameters returned zero, so the method returns without calling native
        // code.
        if (this.GetHandle() == IntPtr.Zero)
        {
            return;
        }
        // Frees the native object created in the constructor; any pointers handed back earlier by
        // the array getters are not used after this point by this class.
        NativeMethods.DestroyEncoderParameters(this.GetHandle());
    }
}
