/*
 * Base class tying an IntPtr handle to a one-shot dispose: the first Dispose marks the object
 * disposed, runs the subclass hooks only when it owns the handle, then zeroes the handle. Equality
 * and hashing use the handle value, so two wrappers of one handle with the same runtime type are
 * equal.
 */
using System;

public abstract class DisposableHandle : IDisposable
{
    private bool disposed;

    private readonly bool ownsHandle;

    private IntPtr handle;

    /// <summary>
    /// With false, Dispose still marks the object and zeroes the handle but calls neither hook.
    /// </summary>
    protected DisposableHandle(bool ownsHandle = true)
    {
        this.ownsHandle = ownsHandle;
    }

    public bool IsDisposed()
    {
        return this.disposed;
    }

    private void SetDisposed(bool value)
    {
        this.disposed = value;
    }

    public bool OwnsHandle()
    {
        return this.ownsHandle;
    }

    public IntPtr GetHandle()
    {
        return this.handle;
    }

    internal void SetHandle(IntPtr handle)
    {
        this.handle = handle;
    }

    public void ThrowIfDisposed()
    {
        if (this.IsDisposed())
        {
            throw new ObjectDisposedException(base.GetType().FullName);
        }
    }

    internal void ThrowIfDisposedNamed(string objectName)
    {
        if (this.IsDisposed())
        {
            throw new ObjectDisposedException(objectName);
        }
    }

    protected bool IsSameHandle(DisposableHandle other)
    {
        return this.GetHandle().Equals(other.GetHandle());
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (this == obj)
        {
            return true;
        }
        // Runtime types must match exactly, so a subclass instance never equals a base instance
        // holding the same handle.
        if (obj.GetType() != base.GetType())
        {
            return false;
        }
        return this.IsSameHandle((DisposableHandle)obj);
    }

    public override int GetHashCode()
    {
        // Hashes only the handle to agree with Equals; since Dispose zeroes the handle, a disposed
        // object's hash changes.
        return this.GetHandle().GetHashCode();
    }

    protected virtual void OnManagedDispose()
    {
    }

    protected virtual void OnNativeDispose()
    {
    }

    public void Dispose()
    {
        this.DisposeCore(true);
    }

    private void DisposeCore(bool disposing)
    {
        if (this.IsDisposed())
        {
            return;
        }
        // The flag is set before the hooks run, so a second Dispose, even one from inside a hook,
        // returns at once.
        this.SetDisposed(true);
        if (disposing)
        {
            if (this.OwnsHandle())
            {
                this.OnManagedDispose();
            }
        }
        if (this.OwnsHandle())
        {
            this.OnNativeDispose();
        }
        // Zeroed whether or not the object owns the handle.
        this.SetHandle(IntPtr.Zero);
    }
}
