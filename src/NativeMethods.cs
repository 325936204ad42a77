using System;
using System.Runtime.InteropServices;

/// <summary>
/// Entry points of the native JPEG 2000 library that the window extracts next to the program
/// (stubs/jbig2decoder.c stands in for it and hands each call on to OpenJPEG). Each entry point
/// is named after the OpenJPEG function it reaches or the struct field it reads or writes.
/// </summary>
internal static class NativeMethods
{
    /// <summary>
    /// The path is relative and names a folder, so the DLL has to sit in that subfolder beside the
    /// program. Every entry point uses Cdecl, which the native exports must match.
    /// </summary>
    private const string Library = "JBIG2Image_x64_jb2/jbig2decoder.dll";

    /// <summary>
    /// Result of the array writes: a longer array than the field holds is refused.
    /// </summary>
    internal enum ErrorType
    {
        /// <summary>
        /// Only 1 has a name here. Any other returned value, including the default 0, still casts
        /// to ErrorType but matches no member.
        /// </summary>
        GeneralOutOfRange = 1,
    }

    // Codec (opj_codec_t*)
    [DllImport(Library, EntryPoint = "jb2_create_compress", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr CreateCompressor(ImageType format);

    /// <summary>
    /// Release the handle with DestroyCodec. ImageType is marshalled as its underlying integer
    /// type, which must match the width of the native parameter.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_create_decompress", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr CreateDecompressor(ImageType format);

    /// <summary>
    /// Codec, stream and image are separate handles, and destroying the codec frees neither the
    /// stream nor the image.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_destroy_codec", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DestroyCodec(IntPtr codec);

    /// <summary>
    /// Encoding runs in this order: SetupEncoder, StartCompress, then Encode or WriteTile calls,
    /// then EndCompress. All of these use the same codec and stream.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_start_compress", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool StartCompress(IntPtr codec, IntPtr image, IntPtr stream);

    /// <summary>
    /// Like every bool here, the result marshals as a 4-byte Win32 BOOL by default, so the native
    /// side must return a 4-byte int.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_encode", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool Encode(IntPtr codec, IntPtr stream);

    /// <summary>
    /// The closing marker of the codestream is written here, so the output is incomplete until this
    /// returns true.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_end_compress", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool EndCompress(IntPtr codec, IntPtr stream);

    /// <summary>
    /// This overwrites every field of a block from CreateEncoderParameters with defaults, so call
    /// it before any setter below.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_set_default_encoder_parameters", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetDefaultEncoderParameters(IntPtr parameters);

    /// <summary>
    /// The parameters are copied into the codec, so setter calls on the block after this do not
    /// reach this codec.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_setup_encoder", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool SetupEncoder(IntPtr codec, IntPtr parameters, IntPtr image);

    /// <summary>
    /// data must hold the whole tile for every component. For example, 3 components of 8 bits at
    /// 256 by 256 need 196608 bytes. The array is pinned only for the call.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_write_tile", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool WriteTile(IntPtr codec, uint tileIndex, byte[] data, uint length, IntPtr stream);

    /// <summary>
    /// matrix holds count*count floats and dcShift holds count ints, so 3 components need 9 and 3.
    /// Both arrays are pinned only for the call, so the native side must copy them.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_set_MCT", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool SetMct(IntPtr parameters, float[] matrix, int[] dcShift, uint count);

    /// <summary>
    /// This overwrites the whole block with defaults, so call it before setting any decoder field.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_set_default_decoder_parameters", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetDefaultDecoderParameters(IntPtr parameters);

    /// <summary>
    /// The settings are copied into the codec. This call must come before ReadHeader.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_setup_decoder", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool SetupDecoder(IntPtr codec, IntPtr parameters);

    /// <summary>
    /// Call this after SetupDecoder and before ReadHeader. HasThreadSupport and GetCpuCount tell
    /// whether threads are available and how many to ask for.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_codec_set_threads", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool SetThreads(IntPtr codec, int threads);

    /// <summary>
    /// The stream comes before the codec here, unlike in Decode. The image is created by the native
    /// side and must be released with DestroyImage.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_read_header", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool ReadHeader(IntPtr stream, IntPtr codec, out IntPtr image);

    /// <summary>
    /// This needs the image from ReadHeader and must come before Decode. The area is given in
    /// reference-grid coordinates.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_set_decode_area", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool SetDecodeArea(IntPtr codec, IntPtr image, uint x0, uint y0, uint x1, uint y1);

    /// <summary>
    /// This fills the image from ReadHeader. Component data is readable through GetComponentData
    /// only after this returns true.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_decode", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool Decode(IntPtr codec, IntPtr stream, IntPtr image);

    /// <summary>
    /// End decoding on the same codec and stream, and destroy the stream only after this.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_end_decompress", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool EndDecompress(IntPtr codec, IntPtr stream);

    /// <summary>
    /// The callback is a raw function pointer that the GC does not track, so keep its delegate
    /// alive while the codec can still call it. userData is passed back to the callback unchanged.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_set_info_handler", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetInfoHandler(IntPtr codec, IntPtr callback, IntPtr userData);

    [DllImport(Library, EntryPoint = "jb2_set_warning_handler", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetWarningHandler(IntPtr codec, IntPtr callback, IntPtr userData);

    /// <summary>
    /// Register the error callback before SetupDecoder or SetupEncoder to see why a later call
    /// returned false.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_set_error_handler", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetErrorHandler(IntPtr codec, IntPtr callback, IntPtr userData);

    /// <summary>
    /// This returns a pointer to a native string, not a managed string, so it has to be read
    /// through Marshal.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_version", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr GetVersion();

    [DllImport(Library, EntryPoint = "jb2_library_version", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr GetLibraryVersion();

    /// <summary>
    /// False means SetThreads cannot enable more than one thread.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_has_thread_support", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool HasThreadSupport();

    [DllImport(Library, EntryPoint = "jb2_get_num_cpus", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetCpuCount();

    // Stream (opj_stream_t*)
    [DllImport(Library, EntryPoint = "jb2_stream_default_create", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr CreateDefaultStream(bool input);

    /// <summary>
    /// bufferSize is 64-bit to match a native size_t in a 64-bit process. input is true for reading
    /// and false for writing.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_stream_create", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr CreateStream(ulong bufferSize, bool input);

    /// <summary>
    /// fileName is a byte buffer with an explicit length, so the caller decides its encoding. The
    /// array is pinned only for this call.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_stream_create_default_file_stream", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr CreateDefaultFileStream(byte[] fileName, uint length, bool input);

    [DllImport(Library, EntryPoint = "jb2_stream_create_file_stream", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr CreateFileStream(byte[] fileName, uint length, ulong bufferSize, bool input);

    /// <summary>
    /// The codec does not own the stream. Free it after EndCompress or EndDecompress.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_stream_destroy", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DestroyStream(IntPtr stream);

    /// <summary>
    /// Each stream callback is a function pointer the GC does not see, so its delegate must stay
    /// alive until DestroyStream.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_stream_set_read_function", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetStreamReadFunction(IntPtr stream, IntPtr callback);

    /// <summary>
    /// The write callback is needed only on a stream created with input set to false.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_stream_set_write_function", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetStreamWriteFunction(IntPtr stream, IntPtr callback);

    /// <summary>
    /// Skip moves relative to the current position and seek moves to an absolute one. The codec
    /// uses both to jump over data.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_stream_set_skip_function", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetStreamSkipFunction(IntPtr stream, IntPtr callback);

    [DllImport(Library, EntryPoint = "jb2_stream_set_seek_function", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetStreamSeekFunction(IntPtr stream, IntPtr callback);

    /// <summary>
    /// userData is handed back unchanged to each callback. When freeCallback is not zero, the
    /// native library calls it to release userData at DestroyStream.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_stream_set_user_data", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetStreamUserData(IntPtr stream, IntPtr userData, IntPtr freeCallback);

    /// <summary>
    /// This is the total data length in bytes. Set it on input streams so the decoder can bound its
    /// skips and seeks.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_stream_set_user_data_length", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetStreamUserDataLength(IntPtr stream, ulong length);

    // Image (opj_image_t*)
    [DllImport(Library, EntryPoint = "jb2_image_create", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr CreateImage(uint count, IntPtr[] parameters, uint length, FrameInfo colorSpace);

    /// <summary>
    /// Unlike CreateImage, this leaves component data unallocated, for the tile-by-tile WriteTile
    /// path. The IntPtr array is pinned only for the call.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_tile_create", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr CreateTileImage(uint count, IntPtr[] parameters, uint length, FrameInfo colorSpace);

    /// <summary>
    /// This also frees the component data and ICC buffer that belong to the image, so pointers from
    /// GetComponentData or GetImageIccProfileBuf die with it.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_destroy", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DestroyImage(IntPtr image);

    /// <summary>
    /// A 64-bit long matches size_t only in a 64-bit process. Memory from here must go back through
    /// FreeImageData.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_data_alloc", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr AllocImageData(long size);

    /// <summary>
    /// Use this only for memory from AllocImageData, whose allocation may be aligned differently
    /// from plain malloc.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_data_free", CallingConvention = CallingConvention.Cdecl)]
    public static extern void FreeImageData(IntPtr data);

    /// <summary>
    /// The image spans from x0 up to, but not including, x1 on the reference grid. For example, x0
    /// 0 and x1 640 give 640 columns.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_get_x0", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetImageX0(IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_image_set_x0", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetImageX0(IntPtr image, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_get_x1", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetImageX1(IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_image_set_x1", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetImageX1(IntPtr image, uint value);

    /// <summary>
    /// Rows follow the same rule, so the height is y1 minus y0.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_get_y0", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetImageY0(IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_image_set_y0", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetImageY0(IntPtr image, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_get_y1", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetImageY1(IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_image_set_y1", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetImageY1(IntPtr image, uint value);

    /// <summary>
    /// Valid indexes for GetImageComponent run from 0 to this count minus 1.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_get_numcomps", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetImageComponentCount(IntPtr image);

    /// <summary>
    /// FrameInfo crosses as its underlying integer type, which must match the width of the native
    /// enum.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_get_color_space", CallingConvention = CallingConvention.Cdecl)]
    public static extern FrameInfo GetImageColorSpace(IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_image_set_color_space", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetImageColorSpace(IntPtr image, FrameInfo value);

    /// <summary>
    /// index must be below GetImageComponentCount. The pointer belongs to the image and becomes
    /// invalid at DestroyImage.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_get_comp", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr GetImageComponent(IntPtr image, uint index);

    /// <summary>
    /// This is the byte length of the ICC profile. 0 means the image carries none, and the buffer
    /// is not to be read.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_get_icc_profile_len", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetImageIccProfileLen(IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_image_get_icc_profile_buf", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr GetImageIccProfileBuf(IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_image_get_pixels", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetImagePixels(IntPtr image, bool interleaved, out IntPtr pixels, out uint width, out uint height, out uint components, out uint bits);

    [DllImport(Library, EntryPoint = "jb2_free", CallingConvention = CallingConvention.Cdecl)]
    public static extern void Free(IntPtr pointer);

    /// <summary>
    /// An int length caps one copy at int.MaxValue bytes. Both pointers are raw, and nothing checks
    /// their bounds.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_memcpy", CallingConvention = CallingConvention.Cdecl)]
    public static extern void CopyMemory(IntPtr destination, IntPtr source, int length);

    // Image component (opj_image_comp_t*)
    [DllImport(Library, EntryPoint = "jb2_image_comp_get_alpha", CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort GetComponentAlpha(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_bpp", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentBpp(IntPtr component);

    /// <summary>
    /// This points to w*h 32-bit samples owned by the image. For example, w 100 and h 50 give 5000
    /// values, which is 20000 bytes.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_comp_get_data", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr GetComponentData(IntPtr component);

    /// <summary>
    /// dx and dy are the subsampling steps on the reference grid. With x0 0, x1 641 and dx 2, the
    /// component is ceil(641/2) = 321 samples wide.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_comp_get_dx", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentDx(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_dy", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentDy(IntPtr component);

    /// <summary>
    /// factor is the resolution reduction applied while decoding, and each step halves w and h,
    /// rounding up.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_comp_get_factor", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentFactor(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_h", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentH(IntPtr component);

    /// <summary>
    /// prec is the number of bits per sample. With prec 8, sgnd nonzero gives the range -128 to 127
    /// instead of 0 to 255.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_comp_get_prec", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentPrec(IntPtr component);

    /// <summary>
    /// This is the number of resolution levels actually decoded, which can be lower than the count
    /// in the codestream.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_comp_get_resno_decoded", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentResnoDecoded(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_sgnd", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentSgnd(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_w", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentW(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_x0", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentX0(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_y0", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentY0(IntPtr component);

    // Component parameters (opj_image_cmptparm_t*)
    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_create", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr CreateComponentParameters();

    /// <summary>
    /// Each block from CreateComponentParameters needs its own call here.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_destroy", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DestroyComponentParameters(IntPtr parameter);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_get_bpp", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentParametersBpp(IntPtr parameter);

    /// <summary>
    /// Fill these fields before CreateImage or CreateTileImage reads the block.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_set_bpp", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetComponentParametersBpp(IntPtr parameter, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_get_dx", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentParametersDx(IntPtr parameter);

    /// <summary>
    /// dx and dy are subsampling steps and must be from 1 to 255.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_set_dx", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetComponentParametersDx(IntPtr parameter, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_get_dy", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentParametersDy(IntPtr parameter);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_set_dy", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetComponentParametersDy(IntPtr parameter, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_get_h", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentParametersH(IntPtr parameter);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_set_h", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetComponentParametersH(IntPtr parameter, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_get_prec", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentParametersPrec(IntPtr parameter);

    /// <summary>
    /// prec sets the bits per sample, and sgnd sets whether samples are signed.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_set_prec", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetComponentParametersPrec(IntPtr parameter, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_get_sgnd", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentParametersSgnd(IntPtr parameter);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_set_sgnd", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetComponentParametersSgnd(IntPtr parameter, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_get_w", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentParametersW(IntPtr parameter);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_set_w", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetComponentParametersW(IntPtr parameter, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_get_x0", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentParametersX0(IntPtr parameter);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_set_x0", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetComponentParametersX0(IntPtr parameter, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_get_y0", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetComponentParametersY0(IntPtr parameter);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_set_y0", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetComponentParametersY0(IntPtr parameter, uint value);

    // Encoder parameters (opj_cparameters_t*)
    [DllImport(Library, EntryPoint = "jb2_cparameters_create", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr CreateEncoderParameters();

    /// <summary>
    /// This pairs with CreateEncoderParameters. Because SetupEncoder copies from the block, the
    /// block can be destroyed once SetupEncoder returns.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_destroy", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DestroyEncoderParameters(IntPtr parameters);

    /// <summary>
    /// The returned pointer aims into native memory, and count is its number of elements. It is not
    /// copied, so read it before the block is destroyed.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_hprot_TPH", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void GetEncoderParametersJpwlHprotTph(IntPtr parameters, out int* values, out uint count);

    /// <summary>
    /// The native arrays have a fixed capacity, and a longer input is refused with
    /// GeneralOutOfRange. The managed array is pinned only for the call.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_hprot_TPH", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType SetEncoderParametersJpwlHprotTph(IntPtr parameters, int[] values, uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_hprot_TPH_tileno", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void GetEncoderParametersJpwlHprotTphTileno(IntPtr parameters, out int* values, out uint count);

    /// <summary>
    /// Entry i of the tileno list names the tile for entry i of jpwl_hprot_TPH, so set both lists
    /// to the same length.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_hprot_TPH_tileno", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType SetEncoderParametersJpwlHprotTphTileno(IntPtr parameters, int[] values, uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_pprot", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void GetEncoderParametersJpwlPprot(IntPtr parameters, out int* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_pprot", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType SetEncoderParametersJpwlPprot(IntPtr parameters, int[] values, uint count);

    /// <summary>
    /// pprot, pprot_tileno and pprot_packno are parallel lists, and index i in each describes one
    /// protected range.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_pprot_packno", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void GetEncoderParametersJpwlPprotPackno(IntPtr parameters, out int* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_pprot_packno", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType SetEncoderParametersJpwlPprotPackno(IntPtr parameters, int[] values, uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_pprot_tileno", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void GetEncoderParametersJpwlPprotTileno(IntPtr parameters, out int* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_pprot_tileno", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType SetEncoderParametersJpwlPprotTileno(IntPtr parameters, int[] values, uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_sens_TPH", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void GetEncoderParametersJpwlSensTph(IntPtr parameters, out int* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_sens_TPH", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType SetEncoderParametersJpwlSensTph(IntPtr parameters, int[] values, uint count);

    /// <summary>
    /// Entry i here names the tile for entry i of jpwl_sens_TPH, so keep both lists the same
    /// length.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_sens_TPH_tileno", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void GetEncoderParametersJpwlSensTphTileno(IntPtr parameters, out int* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_sens_TPH_tileno", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType SetEncoderParametersJpwlSensTphTileno(IntPtr parameters, int[] values, uint count);

    /// <summary>
    /// prcw and prch hold precinct width and height, one entry per resolution. res_spec says how
    /// many entries apply, and csty must include 1 for them to take effect.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_prch_init", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void GetEncoderParametersPrchInit(IntPtr parameters, out int* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_prch_init", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType SetEncoderParametersPrchInit(IntPtr parameters, int[] values, uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_prcw_init", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void GetEncoderParametersPrcwInit(IntPtr parameters, out int* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_prcw_init", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType SetEncoderParametersPrcwInit(IntPtr parameters, int[] values, uint count);

    /// <summary>
    /// tcp_distoratio holds one quality target per layer and is used when cp_fixed_quality is set.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_tcp_distoratio", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void GetEncoderParametersTcpDistoratio(IntPtr parameters, out float* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_tcp_distoratio", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType SetEncoderParametersTcpDistoratio(IntPtr parameters, float[] values, uint count);

    /// <summary>
    /// tcp_rates holds one compression ratio per layer and is used when cp_disto_alloc is set. For
    /// example, 20 on an 8-bit grey image of 1000 by 1000 aims at about 50000 bytes.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_tcp_rates", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void GetEncoderParametersTcpRates(IntPtr parameters, out float* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_tcp_rates", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType SetEncoderParametersTcpRates(IntPtr parameters, float[] values, uint count);

    /// <summary>
    /// Code-block height and width are powers of two from 4 to 1024, and their product is at most
    /// 4096. So 64 by 64 fits, but 128 by 64 does not.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cblockh_init", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersCblockhInit(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cblockh_init", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersCblockhInit(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cblockw_init", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersCblockwInit(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cblockw_init", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersCblockwInit(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cod_format", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersCodFormat(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cod_format", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersCodFormat(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cp_disto_alloc", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersCpDistoAlloc(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cp_disto_alloc", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersCpDistoAlloc(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cp_fixed_alloc", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersCpFixedAlloc(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cp_fixed_alloc", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersCpFixedAlloc(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cp_fixed_quality", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersCpFixedQuality(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cp_fixed_quality", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersCpFixedQuality(IntPtr parameters, int value);

    /// <summary>
    /// cp_tdx and cp_tdy are the tile width and height, and they apply only when tile_size_on is
    /// true.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cp_tdx", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersCpTdx(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cp_tdx", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersCpTdx(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cp_tdy", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersCpTdy(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cp_tdy", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersCpTdy(IntPtr parameters, int value);

    /// <summary>
    /// The tile origin must not pass the image origin, and the first tile must reach past it. With
    /// image_offset_x0 100 and tiles 256 wide, cp_tx0 may be 0 to 100.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cp_tx0", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersCpTx0(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cp_tx0", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersCpTx0(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cp_ty0", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersCpTy0(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cp_ty0", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersCpTy0(IntPtr parameters, int value);

    /// <summary>
    /// csty is a bit set, and bit 0 (value 1) turns on the user precinct sizes.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_csty", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersCsty(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_csty", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersCsty(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_decod_format", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersDecodFormat(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_decod_format", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersDecodFormat(IntPtr parameters, int value);

    /// <summary>
    /// This is the offset of the image on the reference grid, and it becomes the image x0 and y0.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_image_offset_x0", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersImageOffsetX0(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_image_offset_x0", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersImageOffsetX0(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_image_offset_y0", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersImageOffsetY0(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_image_offset_y0", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersImageOffsetY0(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_index_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersIndexOn(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_index_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersIndexOn(IntPtr parameters, int value);

    /// <summary>
    /// Nonzero selects the irreversible 9-7 wavelet. 0 keeps the reversible 5-3 wavelet, which
    /// lossless output needs.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_irreversible", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersIrreversible(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_irreversible", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersIrreversible(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_hprot_MH", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersJpwlHprotMh(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_hprot_MH", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersJpwlHprotMh(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_sens_MH", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersJpwlSensMh(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_sens_MH", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersJpwlSensMh(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_sens_addr", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersJpwlSensAddr(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_sens_addr", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersJpwlSensAddr(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_sens_range", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersJpwlSensRange(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_sens_range", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersJpwlSensRange(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_sens_size", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersJpwlSensSize(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_sens_size", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersJpwlSensSize(IntPtr parameters, int value);

    /// <summary>
    /// These are size caps in bytes, and 0 leaves the size unlimited.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_max_comp_size", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersMaxCompSize(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_max_comp_size", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersMaxCompSize(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_max_cs_size", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersMaxCsSize(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_max_cs_size", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersMaxCsSize(IntPtr parameters, int value);

    /// <summary>
    /// mode holds code-block style bits that combine by OR, so 1 and 32 together are 33.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_mode", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersMode(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_mode", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersMode(IntPtr parameters, int value);

    /// <summary>
    /// numresolution counts wavelet levels plus one, so 6 means 5 levels. Each level halves the
    /// size, so every tile side must be at least 32.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_numresolution", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersNumresolution(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_numresolution", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersNumresolution(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_res_spec", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersResSpec(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_res_spec", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersResSpec(IntPtr parameters, int value);

    /// <summary>
    /// roi_compno picks the component for the region-of-interest shift, and a negative value turns
    /// the shift off.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_roi_compno", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersRoiCompno(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_roi_compno", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersRoiCompno(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_roi_shift", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersRoiShift(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_roi_shift", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersRoiShift(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_subsampling_dx", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersSubsamplingDx(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_subsampling_dx", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersSubsamplingDx(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_subsampling_dy", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersSubsamplingDy(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_subsampling_dy", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersSubsamplingDy(IntPtr parameters, int value);

    /// <summary>
    /// This must equal the number of entries given to tcp_rates or tcp_distoratio.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_tcp_numlayers", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEncoderParametersTcpNumlayers(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_tcp_numlayers", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersTcpNumlayers(IntPtr parameters, int value);

    /// <summary>
    /// ConfigKind, ModeFlags and ProfileKind cross as their underlying integer types, which must
    /// match the width of the native enums.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cp_cinema", CallingConvention = CallingConvention.Cdecl)]
    public static extern ConfigKind GetEncoderParametersCpCinema(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cp_cinema", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersCpCinema(IntPtr parameters, ConfigKind value);

    /// <summary>
    /// rsiz is a 16-bit field, so ushort keeps its bit pattern whole.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_rsiz", CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort GetEncoderParametersRsiz(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_rsiz", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersRsiz(IntPtr parameters, ushort value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cp_rsiz", CallingConvention = CallingConvention.Cdecl)]
    public static extern ModeFlags GetEncoderParametersCpRsiz(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cp_rsiz", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersCpRsiz(IntPtr parameters, ModeFlags value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_numpocs", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetEncoderParametersNumpocs(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_numpocs", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersNumpocs(IntPtr parameters, uint value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_prog_order", CallingConvention = CallingConvention.Cdecl)]
    public static extern ProfileKind GetEncoderParametersProgOrder(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_prog_order", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersProgOrder(IntPtr parameters, ProfileKind value);

    /// <summary>
    /// bool parameters also marshal as 4-byte BOOL values.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpip_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool GetEncoderParametersJpipOn(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpip_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersJpipOn(IntPtr parameters, bool value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_epc_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool GetEncoderParametersJpwlEpcOn(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_epc_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersJpwlEpcOn(IntPtr parameters, bool value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_tile_size_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool GetEncoderParametersTileSizeOn(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_tile_size_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersTileSizeOn(IntPtr parameters, bool value);

    /// <summary>
    /// tcp_mct is a one-byte native field. 1 applies the standard colour transform to the first
    /// three components, and 2 uses the matrix from SetMct.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_tcp_mct", CallingConvention = CallingConvention.Cdecl)]
    public static extern sbyte GetEncoderParametersTcpMct(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_tcp_mct", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersTcpMct(IntPtr parameters, sbyte value);

    /// <summary>
    /// sbyte matches a one-byte native char, and tp_flag is read only when tp_on is nonzero.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_cparameters_get_tp_flag", CallingConvention = CallingConvention.Cdecl)]
    public static extern sbyte GetEncoderParametersTpFlag(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_tp_flag", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersTpFlag(IntPtr parameters, sbyte value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_tp_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern sbyte GetEncoderParametersTpOn(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_tp_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetEncoderParametersTpOn(IntPtr parameters, sbyte value);

    // Decoder parameters (opj_dparameters_t*)
    [DllImport(Library, EntryPoint = "jb2_dparameters_create", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr CreateDecoderParameters();

    /// <summary>
    /// This pairs with CreateDecoderParameters. Because SetupDecoder copies from the block, the
    /// block may be destroyed once SetupDecoder returns.
    /// </summary>
    [DllImport(Library, EntryPoint = "jb2_dparameters_destroy", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DestroyDecoderParameters(IntPtr parameters);
}
