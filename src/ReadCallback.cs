using System;
using System.Runtime.InteropServices;

// The stream and message callbacks handed to the native library, matching openjpeg.h.

/// <summary>opj_stream_read_fn: returns the bytes copied, or ulong.MaxValue at the end.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate ulong ReadCallback(IntPtr buffer, ulong length, IntPtr state);

/// <summary>opj_stream_write_fn.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate ulong WriteCallback(IntPtr buffer, ulong length, IntPtr state);

/// <summary>opj_stream_skip_fn: returns the bytes skipped, or -1.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate long SkipCallback(ulong offset, IntPtr state);

/// <summary>opj_stream_seek_fn: returns 1 on success.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate int SeekCallback(ulong offset, IntPtr state);

/// <summary>opj_stream_free_user_data_fn.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void FreeUserDataCallback(IntPtr state);

/// <summary>opj_msg_callback: message is a NUL-terminated string.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void MessageCallback(IntPtr message, IntPtr userData);
