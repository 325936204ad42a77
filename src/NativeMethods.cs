using System;
using System.Runtime.InteropServices;

/// <summary>
/// Entry points of the native JPEG 2000 library that the window extracts next to the program
/// (stubs/jbig2decoder.c stands in for it and hands each call on to OpenJPEG). Each entry point
/// is named after the OpenJPEG function it reaches or the struct field it reads or writes.
/// </summary>
internal static class NativeMethods
{
    private const string Library = "JBIG2Image_x64_jb2/jbig2decoder.dll";

    /// <summary>
    /// Result of the array writes: a longer array than the field holds is refused.
    /// </summary>
    internal enum ErrorType
    {
        GeneralOutOfRange = 1,
    }

    // Codec (opj_codec_t*)
    [DllImport(Library, EntryPoint = "jb2_create_compress", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr a(ImageType format);

    [DllImport(Library, EntryPoint = "jb2_create_decompress", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr b(ImageType format);

    [DllImport(Library, EntryPoint = "jb2_destroy_codec", CallingConvention = CallingConvention.Cdecl)]
    public static extern void sw(IntPtr codec);

    [DllImport(Library, EntryPoint = "jb2_start_compress", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool b(IntPtr codec, IntPtr image, IntPtr stream);

    [DllImport(Library, EntryPoint = "jb2_encode", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool a(IntPtr codec, IntPtr stream);

    [DllImport(Library, EntryPoint = "jb2_end_compress", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool b(IntPtr codec, IntPtr stream);

    [DllImport(Library, EntryPoint = "jb2_set_default_encoder_parameters", CallingConvention = CallingConvention.Cdecl)]
    public static extern void si(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_setup_encoder", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool a(IntPtr codec, IntPtr parameters, IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_write_tile", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool a(IntPtr codec, uint tileIndex, byte[] data, uint length, IntPtr stream);

    [DllImport(Library, EntryPoint = "jb2_set_MCT", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool a(IntPtr parameters, float[] matrix, int[] dcShift, uint count);

    [DllImport(Library, EntryPoint = "jb2_set_default_decoder_parameters", CallingConvention = CallingConvention.Cdecl)]
    public static extern void th(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_setup_decoder", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool d(IntPtr codec, IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_codec_set_threads", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool sm(IntPtr codec, int threads);

    [DllImport(Library, EntryPoint = "jb2_read_header", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool a(IntPtr stream, IntPtr codec, out IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_set_decode_area", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool a(IntPtr codec, IntPtr image, uint x0, uint y0, uint x1, uint y1);

    [DllImport(Library, EntryPoint = "jb2_decode", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool c(IntPtr codec, IntPtr stream, IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_end_decompress", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool c(IntPtr codec, IntPtr stream);

    [DllImport(Library, EntryPoint = "jb2_set_info_handler", CallingConvention = CallingConvention.Cdecl)]
    public static extern void vh(IntPtr codec, IntPtr callback, IntPtr userData);

    [DllImport(Library, EntryPoint = "jb2_set_warning_handler", CallingConvention = CallingConvention.Cdecl)]
    public static extern void vi(IntPtr codec, IntPtr callback, IntPtr userData);

    [DllImport(Library, EntryPoint = "jb2_set_error_handler", CallingConvention = CallingConvention.Cdecl)]
    public static extern void vj(IntPtr codec, IntPtr callback, IntPtr userData);

    [DllImport(Library, EntryPoint = "jb2_version", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr d();

    [DllImport(Library, EntryPoint = "jb2_library_version", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr f();

    [DllImport(Library, EntryPoint = "jb2_has_thread_support", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool vp();

    [DllImport(Library, EntryPoint = "jb2_get_num_cpus", CallingConvention = CallingConvention.Cdecl)]
    public static extern int vq();

    // Stream (opj_stream_t*)
    [DllImport(Library, EntryPoint = "jb2_stream_default_create", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr a(bool input);

    [DllImport(Library, EntryPoint = "jb2_stream_create", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr a(ulong bufferSize, bool input);

    [DllImport(Library, EntryPoint = "jb2_stream_create_default_file_stream", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr a(byte[] fileName, uint length, bool input);

    [DllImport(Library, EntryPoint = "jb2_stream_create_file_stream", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr a(byte[] fileName, uint length, ulong bufferSize, bool input);

    [DllImport(Library, EntryPoint = "jb2_stream_destroy", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DestroyStream(IntPtr stream);

    [DllImport(Library, EntryPoint = "jb2_stream_set_read_function", CallingConvention = CallingConvention.Cdecl)]
    public static extern void vl(IntPtr stream, IntPtr callback);

    [DllImport(Library, EntryPoint = "jb2_stream_set_write_function", CallingConvention = CallingConvention.Cdecl)]
    public static extern void vn(IntPtr stream, IntPtr callback);

    [DllImport(Library, EntryPoint = "jb2_stream_set_skip_function", CallingConvention = CallingConvention.Cdecl)]
    public static extern void vm(IntPtr stream, IntPtr callback);

    [DllImport(Library, EntryPoint = "jb2_stream_set_seek_function", CallingConvention = CallingConvention.Cdecl)]
    public static extern void vo(IntPtr stream, IntPtr callback);

    [DllImport(Library, EntryPoint = "jb2_stream_set_user_data", CallingConvention = CallingConvention.Cdecl)]
    public static extern void vk(IntPtr stream, IntPtr userData, IntPtr freeCallback);

    [DllImport(Library, EntryPoint = "jb2_stream_set_user_data_length", CallingConvention = CallingConvention.Cdecl)]
    public static extern void a(IntPtr stream, ulong length);

    // Image (opj_image_t*)
    [DllImport(Library, EntryPoint = "jb2_image_create", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr a(uint count, IntPtr[] parameters, uint length, FrameInfo colorSpace);

    [DllImport(Library, EntryPoint = "jb2_image_tile_create", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr b(uint count, IntPtr[] parameters, uint length, FrameInfo colorSpace);

    [DllImport(Library, EntryPoint = "jb2_image_destroy", CallingConvention = CallingConvention.Cdecl)]
    public static extern void to(IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_image_data_alloc", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr a(long size);

    [DllImport(Library, EntryPoint = "jb2_image_data_free", CallingConvention = CallingConvention.Cdecl)]
    public static extern void tq(IntPtr data);

    [DllImport(Library, EntryPoint = "jb2_image_get_x0", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint tx(IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_image_set_x0", CallingConvention = CallingConvention.Cdecl)]
    public static extern void k(IntPtr image, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_get_x1", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint uh(IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_image_set_x1", CallingConvention = CallingConvention.Cdecl)]
    public static extern void m(IntPtr image, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_get_y0", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint tz(IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_image_set_y0", CallingConvention = CallingConvention.Cdecl)]
    public static extern void l(IntPtr image, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_get_y1", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint ui(IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_image_set_y1", CallingConvention = CallingConvention.Cdecl)]
    public static extern void n(IntPtr image, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_get_numcomps", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint uj(IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_image_get_color_space", CallingConvention = CallingConvention.Cdecl)]
    public static extern FrameInfo sj(IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_image_set_color_space", CallingConvention = CallingConvention.Cdecl)]
    public static extern void a(IntPtr image, FrameInfo value);

    [DllImport(Library, EntryPoint = "jb2_image_get_comp", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr sl(IntPtr image, uint index);

    [DllImport(Library, EntryPoint = "jb2_image_get_icc_profile_len", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint uk(IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_image_get_icc_profile_buf", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr sr(IntPtr image);

    [DllImport(Library, EntryPoint = "jb2_image_get_pixels", CallingConvention = CallingConvention.Cdecl)]
    public static extern int a(IntPtr image, bool interleaved, out IntPtr pixels, out uint width, out uint height, out uint components, out uint bits);

    [DllImport(Library, EntryPoint = "jb2_free", CallingConvention = CallingConvention.Cdecl)]
    public static extern void tw(IntPtr pointer);

    [DllImport(Library, EntryPoint = "jb2_memcpy", CallingConvention = CallingConvention.Cdecl)]
    public static extern void CopyMemory(IntPtr destination, IntPtr source, int length);

    // Image component (opj_image_comp_t*)
    [DllImport(Library, EntryPoint = "jb2_image_comp_get_alpha", CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort ss(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_bpp", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint uu(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_data", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr sx(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_dx", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint uv(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_dy", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint uw(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_factor", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint ux(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_h", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint uy(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_prec", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint uz(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_resno_decoded", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint vr(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_sgnd", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint vs(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_w", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint vt(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_x0", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint vu(IntPtr component);

    [DllImport(Library, EntryPoint = "jb2_image_comp_get_y0", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint J(IntPtr component);

    // Component parameters (opj_image_cmptparm_t*)
    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_create", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr CreateHandle();

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_destroy", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DestroyHandle(IntPtr parameter);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_get_bpp", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetUIntA(IntPtr parameter);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_set_bpp", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetUIntA(IntPtr parameter, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_get_dx", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetUIntB(IntPtr parameter);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_set_dx", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetUIntB(IntPtr parameter, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_get_dy", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetUIntC(IntPtr parameter);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_set_dy", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetUIntC(IntPtr parameter, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_get_h", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetUIntD(IntPtr parameter);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_set_h", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetUIntD(IntPtr parameter, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_get_prec", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetUIntE(IntPtr parameter);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_set_prec", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetUIntE(IntPtr parameter, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_get_sgnd", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetFlag(IntPtr parameter);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_set_sgnd", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetFlag(IntPtr parameter, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_get_w", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetUIntF(IntPtr parameter);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_set_w", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetUIntF(IntPtr parameter, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_get_x0", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetUIntG(IntPtr parameter);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_set_x0", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetUIntG(IntPtr parameter, uint value);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_get_y0", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint GetUIntH(IntPtr parameter);

    [DllImport(Library, EntryPoint = "jb2_image_cmptparm_set_y0", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetUIntH(IntPtr parameter, uint value);

    // Encoder parameters (opj_cparameters_t*)
    [DllImport(Library, EntryPoint = "jb2_cparameters_create", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr a();

    [DllImport(Library, EntryPoint = "jb2_cparameters_destroy", CallingConvention = CallingConvention.Cdecl)]
    public static extern void sp(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_hprot_TPH", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void a(IntPtr parameters, out int* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_hprot_TPH", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType a(IntPtr parameters, int[] values, uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_hprot_TPH_tileno", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void b(IntPtr parameters, out int* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_hprot_TPH_tileno", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType b(IntPtr parameters, int[] values, uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_pprot", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void c(IntPtr parameters, out int* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_pprot", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType c(IntPtr parameters, int[] values, uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_pprot_packno", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void d(IntPtr parameters, out int* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_pprot_packno", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType d(IntPtr parameters, int[] values, uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_pprot_tileno", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void e(IntPtr parameters, out int* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_pprot_tileno", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType e(IntPtr parameters, int[] values, uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_sens_TPH", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void f(IntPtr parameters, out int* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_sens_TPH", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType f(IntPtr parameters, int[] values, uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_sens_TPH_tileno", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void g(IntPtr parameters, out int* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_sens_TPH_tileno", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType g(IntPtr parameters, int[] values, uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_prch_init", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void h(IntPtr parameters, out int* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_prch_init", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType h(IntPtr parameters, int[] values, uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_prcw_init", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void i(IntPtr parameters, out int* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_prcw_init", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType i(IntPtr parameters, int[] values, uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_tcp_distoratio", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void a(IntPtr parameters, out float* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_tcp_distoratio", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType a(IntPtr parameters, float[] values, uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_tcp_rates", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void b(IntPtr parameters, out float* values, out uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_tcp_rates", CallingConvention = CallingConvention.Cdecl)]
    public static extern ErrorType b(IntPtr parameters, float[] values, uint count);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cblockh_init", CallingConvention = CallingConvention.Cdecl)]
    public static extern int ry(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cblockh_init", CallingConvention = CallingConvention.Cdecl)]
    public static extern void a(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cblockw_init", CallingConvention = CallingConvention.Cdecl)]
    public static extern int b(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cblockw_init", CallingConvention = CallingConvention.Cdecl)]
    public static extern void b(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cod_format", CallingConvention = CallingConvention.Cdecl)]
    public static extern int c(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cod_format", CallingConvention = CallingConvention.Cdecl)]
    public static extern void c(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cp_disto_alloc", CallingConvention = CallingConvention.Cdecl)]
    public static extern int d(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cp_disto_alloc", CallingConvention = CallingConvention.Cdecl)]
    public static extern void d(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cp_fixed_alloc", CallingConvention = CallingConvention.Cdecl)]
    public static extern int e(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cp_fixed_alloc", CallingConvention = CallingConvention.Cdecl)]
    public static extern void e(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cp_fixed_quality", CallingConvention = CallingConvention.Cdecl)]
    public static extern int f(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cp_fixed_quality", CallingConvention = CallingConvention.Cdecl)]
    public static extern void f(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cp_tdx", CallingConvention = CallingConvention.Cdecl)]
    public static extern int g(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cp_tdx", CallingConvention = CallingConvention.Cdecl)]
    public static extern void g(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cp_tdy", CallingConvention = CallingConvention.Cdecl)]
    public static extern int h(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cp_tdy", CallingConvention = CallingConvention.Cdecl)]
    public static extern void h(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cp_tx0", CallingConvention = CallingConvention.Cdecl)]
    public static extern int i(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cp_tx0", CallingConvention = CallingConvention.Cdecl)]
    public static extern void i(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cp_ty0", CallingConvention = CallingConvention.Cdecl)]
    public static extern int j(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cp_ty0", CallingConvention = CallingConvention.Cdecl)]
    public static extern void j(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_csty", CallingConvention = CallingConvention.Cdecl)]
    public static extern int k(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_csty", CallingConvention = CallingConvention.Cdecl)]
    public static extern void k(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_decod_format", CallingConvention = CallingConvention.Cdecl)]
    public static extern int l(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_decod_format", CallingConvention = CallingConvention.Cdecl)]
    public static extern void l(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_image_offset_x0", CallingConvention = CallingConvention.Cdecl)]
    public static extern int m(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_image_offset_x0", CallingConvention = CallingConvention.Cdecl)]
    public static extern void m(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_image_offset_y0", CallingConvention = CallingConvention.Cdecl)]
    public static extern int n(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_image_offset_y0", CallingConvention = CallingConvention.Cdecl)]
    public static extern void n(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_index_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern int o(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_index_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern void o(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_irreversible", CallingConvention = CallingConvention.Cdecl)]
    public static extern int p(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_irreversible", CallingConvention = CallingConvention.Cdecl)]
    public static extern void p(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_hprot_MH", CallingConvention = CallingConvention.Cdecl)]
    public static extern int q(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_hprot_MH", CallingConvention = CallingConvention.Cdecl)]
    public static extern void q(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_sens_MH", CallingConvention = CallingConvention.Cdecl)]
    public static extern int r(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_sens_MH", CallingConvention = CallingConvention.Cdecl)]
    public static extern void r(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_sens_addr", CallingConvention = CallingConvention.Cdecl)]
    public static extern int s(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_sens_addr", CallingConvention = CallingConvention.Cdecl)]
    public static extern void s(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_sens_range", CallingConvention = CallingConvention.Cdecl)]
    public static extern int t(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_sens_range", CallingConvention = CallingConvention.Cdecl)]
    public static extern void t(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_sens_size", CallingConvention = CallingConvention.Cdecl)]
    public static extern int u(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_sens_size", CallingConvention = CallingConvention.Cdecl)]
    public static extern void u(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_max_comp_size", CallingConvention = CallingConvention.Cdecl)]
    public static extern int v(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_max_comp_size", CallingConvention = CallingConvention.Cdecl)]
    public static extern void v(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_max_cs_size", CallingConvention = CallingConvention.Cdecl)]
    public static extern int w(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_max_cs_size", CallingConvention = CallingConvention.Cdecl)]
    public static extern void w(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_mode", CallingConvention = CallingConvention.Cdecl)]
    public static extern int x(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_mode", CallingConvention = CallingConvention.Cdecl)]
    public static extern void x(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_numresolution", CallingConvention = CallingConvention.Cdecl)]
    public static extern int y(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_numresolution", CallingConvention = CallingConvention.Cdecl)]
    public static extern void y(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_res_spec", CallingConvention = CallingConvention.Cdecl)]
    public static extern int z(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_res_spec", CallingConvention = CallingConvention.Cdecl)]
    public static extern void z(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_roi_compno", CallingConvention = CallingConvention.Cdecl)]
    public static extern int A(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_roi_compno", CallingConvention = CallingConvention.Cdecl)]
    public static extern void A(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_roi_shift", CallingConvention = CallingConvention.Cdecl)]
    public static extern int B(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_roi_shift", CallingConvention = CallingConvention.Cdecl)]
    public static extern void B(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_subsampling_dx", CallingConvention = CallingConvention.Cdecl)]
    public static extern int C(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_subsampling_dx", CallingConvention = CallingConvention.Cdecl)]
    public static extern void C(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_subsampling_dy", CallingConvention = CallingConvention.Cdecl)]
    public static extern int D(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_subsampling_dy", CallingConvention = CallingConvention.Cdecl)]
    public static extern void D(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_tcp_numlayers", CallingConvention = CallingConvention.Cdecl)]
    public static extern int E(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_tcp_numlayers", CallingConvention = CallingConvention.Cdecl)]
    public static extern void E(IntPtr parameters, int value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cp_cinema", CallingConvention = CallingConvention.Cdecl)]
    public static extern ConfigKind a(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cp_cinema", CallingConvention = CallingConvention.Cdecl)]
    public static extern void a(IntPtr parameters, ConfigKind value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_rsiz", CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort rx(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_rsiz", CallingConvention = CallingConvention.Cdecl)]
    public static extern void a(IntPtr parameters, ushort value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_cp_rsiz", CallingConvention = CallingConvention.Cdecl)]
    public static extern ModeFlags ru(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_cp_rsiz", CallingConvention = CallingConvention.Cdecl)]
    public static extern void a(IntPtr parameters, ModeFlags value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_numpocs", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint rv(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_numpocs", CallingConvention = CallingConvention.Cdecl)]
    public static extern void a(IntPtr parameters, uint value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_prog_order", CallingConvention = CallingConvention.Cdecl)]
    public static extern ProfileKind rw(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_prog_order", CallingConvention = CallingConvention.Cdecl)]
    public static extern void a(IntPtr parameters, ProfileKind value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpip_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool rz(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpip_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern void a(IntPtr parameters, bool value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_jpwl_epc_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool sn(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_jpwl_epc_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern void b(IntPtr parameters, bool value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_tile_size_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool st(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_tile_size_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern void c(IntPtr parameters, bool value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_tcp_mct", CallingConvention = CallingConvention.Cdecl)]
    public static extern sbyte sh(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_tcp_mct", CallingConvention = CallingConvention.Cdecl)]
    public static extern void a(IntPtr parameters, sbyte value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_tp_flag", CallingConvention = CallingConvention.Cdecl)]
    public static extern sbyte so(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_tp_flag", CallingConvention = CallingConvention.Cdecl)]
    public static extern void b(IntPtr parameters, sbyte value);

    [DllImport(Library, EntryPoint = "jb2_cparameters_get_tp_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern sbyte su(IntPtr parameters);

    [DllImport(Library, EntryPoint = "jb2_cparameters_set_tp_on", CallingConvention = CallingConvention.Cdecl)]
    public static extern void c(IntPtr parameters, sbyte value);

    // Decoder parameters (opj_dparameters_t*)
    [DllImport(Library, EntryPoint = "jb2_dparameters_create", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr CreateDecoderParameters();

    [DllImport(Library, EntryPoint = "jb2_dparameters_destroy", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DestroyDecoderParameters(IntPtr parameters);
}
