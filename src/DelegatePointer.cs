using System;
using System.Runtime.InteropServices;

/// <summary>
/// Holds a delegate for as long as native code may call it and gives its function pointer.
/// </summary>
public sealed class DelegatePointer<T> where T : Delegate
{
    private readonly T callback;

    public DelegatePointer(T callback)
    {
        this.callback = callback;
    }

    public IntPtr FunctionPointer() => Marshal.GetFunctionPointerForDelegate(callback);
}
