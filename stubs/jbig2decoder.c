/*
 * Stand-in for the program's native JPEG 2000 library (JBIG2Image_x64_jb2/jbig2decoder.dll, which
 * the window extracts next to the program and NativeMethods.cs binds to). It is not part of this
 * source, so this small library takes its place: it exports every entry point NativeMethods
 * declares and hands each on to OpenJPEG (libopenjp2): plain forwards to opj_* functions, field
 * reads and writes on the structs of openjpeg.h, allocation of parameter blocks, and the pixel
 * export ImageHandle.ToBitmap uses. Built by Program.csproj with gcc and embedded as a resource.
 */
#include <stdlib.h>
#include <string.h>
#include <openjpeg.h>

/* Forwards to OpenJPEG. */
opj_codec_t *jb2_create_compress(OPJ_CODEC_FORMAT f) { return opj_create_compress(f); }
opj_codec_t *jb2_create_decompress(OPJ_CODEC_FORMAT f) { return opj_create_decompress(f); }
void jb2_destroy_codec(opj_codec_t *c) { opj_destroy_codec(c); }
OPJ_BOOL jb2_start_compress(opj_codec_t *c, opj_image_t *i, opj_stream_t *s) { return opj_start_compress(c, i, s); }
OPJ_BOOL jb2_encode(opj_codec_t *c, opj_stream_t *s) { return opj_encode(c, s); }
OPJ_BOOL jb2_end_compress(opj_codec_t *c, opj_stream_t *s) { return opj_end_compress(c, s); }
void jb2_set_default_encoder_parameters(opj_cparameters_t *p) { opj_set_default_encoder_parameters(p); }
OPJ_BOOL jb2_setup_encoder(opj_codec_t *c, opj_cparameters_t *p, opj_image_t *i) { return opj_setup_encoder(c, p, i); }
OPJ_BOOL jb2_write_tile(opj_codec_t *c, OPJ_UINT32 t, OPJ_BYTE *d, OPJ_UINT32 n, opj_stream_t *s) { return opj_write_tile(c, t, d, n, s); }
OPJ_BOOL jb2_set_MCT(opj_cparameters_t *p, OPJ_FLOAT32 *m, OPJ_INT32 *dc, OPJ_UINT32 n) { return opj_set_MCT(p, m, dc, n); }
void jb2_set_default_decoder_parameters(opj_dparameters_t *p) { opj_set_default_decoder_parameters(p); }
OPJ_BOOL jb2_setup_decoder(opj_codec_t *c, opj_dparameters_t *p) { return opj_setup_decoder(c, p); }
OPJ_BOOL jb2_codec_set_threads(opj_codec_t *c, int n) { return opj_codec_set_threads(c, n); }
OPJ_BOOL jb2_read_header(opj_stream_t *s, opj_codec_t *c, opj_image_t **i) { return opj_read_header(s, c, i); }
OPJ_BOOL jb2_set_decode_area(opj_codec_t *c, opj_image_t *i, OPJ_INT32 x0, OPJ_INT32 y0, OPJ_INT32 x1, OPJ_INT32 y1) { return opj_set_decode_area(c, i, x0, y0, x1, y1); }
OPJ_BOOL jb2_decode(opj_codec_t *c, opj_stream_t *s, opj_image_t *i) { return opj_decode(c, s, i); }
OPJ_BOOL jb2_end_decompress(opj_codec_t *c, opj_stream_t *s) { return opj_end_decompress(c, s); }
void jb2_set_info_handler(opj_codec_t *c, opj_msg_callback f, void *d) { opj_set_info_handler(c, f, d); }
void jb2_set_warning_handler(opj_codec_t *c, opj_msg_callback f, void *d) { opj_set_warning_handler(c, f, d); }
void jb2_set_error_handler(opj_codec_t *c, opj_msg_callback f, void *d) { opj_set_error_handler(c, f, d); }
const char *jb2_version(void) { return opj_version(); }
OPJ_BOOL jb2_has_thread_support(void) { return opj_has_thread_support(); }
int jb2_get_num_cpus(void) { return opj_get_num_cpus(); }
void jb2_image_destroy(opj_image_t *i) { opj_image_destroy(i); }
void *jb2_image_data_alloc(OPJ_SIZE_T n) { return opj_image_data_alloc(n); }
void jb2_image_data_free(void *p) { opj_image_data_free(p); }
opj_stream_t *jb2_stream_default_create(OPJ_BOOL in) { return opj_stream_default_create(in); }
opj_stream_t *jb2_stream_create(OPJ_SIZE_T n, OPJ_BOOL in) { return opj_stream_create(n, in); }
void jb2_stream_destroy(opj_stream_t *s) { opj_stream_destroy(s); }
void jb2_stream_set_read_function(opj_stream_t *s, opj_stream_read_fn f) { opj_stream_set_read_function(s, f); }
void jb2_stream_set_write_function(opj_stream_t *s, opj_stream_write_fn f) { opj_stream_set_write_function(s, f); }
void jb2_stream_set_skip_function(opj_stream_t *s, opj_stream_skip_fn f) { opj_stream_set_skip_function(s, f); }
void jb2_stream_set_seek_function(opj_stream_t *s, opj_stream_seek_fn f) { opj_stream_set_seek_function(s, f); }
void jb2_stream_set_user_data(opj_stream_t *s, void *d, opj_stream_free_user_data_fn f) { opj_stream_set_user_data(s, d, f); }
void jb2_stream_set_user_data_length(opj_stream_t *s, OPJ_UINT64 n) { opj_stream_set_user_data_length(s, n); }

/* The library's own name, beside OpenJPEG's version. */
const char *jb2_library_version(void) { return "jbig2decoder stand-in over OpenJPEG"; }

/* File names arrive as bytes with a length and no terminator. */
opj_stream_t *jb2_stream_create_default_file_stream(const char *name, OPJ_UINT32 length, OPJ_BOOL in)
{
    char *s = strndup(name, length);
    opj_stream_t *stream = opj_stream_create_default_file_stream(s, in);
    free(s);
    return stream;
}

opj_stream_t *jb2_stream_create_file_stream(const char *name, OPJ_UINT32 length, OPJ_SIZE_T size, OPJ_BOOL in)
{
    char *s = strndup(name, length);
    opj_stream_t *stream = opj_stream_create_file_stream(s, size, in);
    free(s);
    return stream;
}

/* Component parameters arrive as an array of pointers to separately allocated blocks. */
static opj_image_cmptparm_t *gather(opj_image_cmptparm_t **parms, OPJ_UINT32 count)
{
    opj_image_cmptparm_t *all = malloc(count * sizeof *all);
    for (OPJ_UINT32 i = 0; i < count; i++)
        all[i] = *parms[i];
    return all;
}

opj_image_t *jb2_image_create(OPJ_UINT32 n, opj_image_cmptparm_t **parms, OPJ_UINT32 count, OPJ_COLOR_SPACE cs)
{
    opj_image_cmptparm_t *all = gather(parms, count);
    opj_image_t *image = opj_image_create(n, all, cs);
    free(all);
    return image;
}

opj_image_t *jb2_image_tile_create(OPJ_UINT32 n, opj_image_cmptparm_t **parms, OPJ_UINT32 count, OPJ_COLOR_SPACE cs)
{
    opj_image_cmptparm_t *all = gather(parms, count);
    opj_image_t *image = opj_image_tile_create(n, all, cs);
    free(all);
    return image;
}

/* Parameter blocks, zeroed; the set_default_* forwards fill them. */
opj_dparameters_t *jb2_dparameters_create(void) { return calloc(1, sizeof(opj_dparameters_t)); }
void jb2_dparameters_destroy(opj_dparameters_t *p) { free(p); }
opj_cparameters_t *jb2_cparameters_create(void) { return calloc(1, sizeof(opj_cparameters_t)); }
void jb2_cparameters_destroy(opj_cparameters_t *p) { free(p->mct_data); free(p); } /* mct_data: opj_set_MCT */
opj_image_cmptparm_t *jb2_image_cmptparm_create(void) { return calloc(1, sizeof(opj_image_cmptparm_t)); }
void jb2_image_cmptparm_destroy(opj_image_cmptparm_t *p) { free(p); }

void jb2_memcpy(void *dst, const void *src, int n) { memcpy(dst, src, n); }
void jb2_free(void *p) { free(p); }

/* Field reads and writes: jb2_<struct>_get_<field> and jb2_<struct>_set_<field>. */
#define GET(S, T, F) T jb2_##S##_get_##F(opj_##S##_t *p) { return p->F; }
#define SET(S, T, F) void jb2_##S##_set_##F(opj_##S##_t *p, T v) { p->F = v; }
#define GETSET(S, T, F) GET(S, T, F) SET(S, T, F)
/* Fixed arrays: the read gives the array and its capacity; a longer write is refused with 1. */
#define ARRAY(T, F) \
    void jb2_cparameters_get_##F(opj_cparameters_t *p, T **v, OPJ_UINT32 *n) { *v = p->F; *n = sizeof p->F / sizeof *p->F; } \
    int jb2_cparameters_set_##F(opj_cparameters_t *p, const T *v, OPJ_UINT32 n) \
    { if (n > sizeof p->F / sizeof *p->F) return 1; memcpy(p->F, v, n * sizeof *v); return 0; }

GETSET(image, OPJ_UINT32, x0) GETSET(image, OPJ_UINT32, y0) GETSET(image, OPJ_UINT32, x1) GETSET(image, OPJ_UINT32, y1)
GET(image, OPJ_UINT32, numcomps) GETSET(image, OPJ_COLOR_SPACE, color_space)
GET(image, OPJ_BYTE *, icc_profile_buf) GET(image, OPJ_UINT32, icc_profile_len)

/* Component i, or NULL past the last one. */
opj_image_comp_t *jb2_image_get_comp(opj_image_t *p, OPJ_UINT32 i) { return i < p->numcomps ? &p->comps[i] : NULL; }

GET(image_comp, OPJ_UINT16, alpha) GET(image_comp, OPJ_UINT32, bpp) GET(image_comp, OPJ_INT32 *, data)
GET(image_comp, OPJ_UINT32, dx) GET(image_comp, OPJ_UINT32, dy) GET(image_comp, OPJ_UINT32, factor)
GET(image_comp, OPJ_UINT32, h) GET(image_comp, OPJ_UINT32, prec) GET(image_comp, OPJ_UINT32, resno_decoded)
GET(image_comp, OPJ_UINT32, sgnd) GET(image_comp, OPJ_UINT32, w) GET(image_comp, OPJ_UINT32, x0)
GET(image_comp, OPJ_UINT32, y0)

GETSET(image_cmptparm, OPJ_UINT32, bpp) GETSET(image_cmptparm, OPJ_UINT32, dx) GETSET(image_cmptparm, OPJ_UINT32, dy)
GETSET(image_cmptparm, OPJ_UINT32, h) GETSET(image_cmptparm, OPJ_UINT32, prec) GETSET(image_cmptparm, OPJ_UINT32, sgnd)
GETSET(image_cmptparm, OPJ_UINT32, w) GETSET(image_cmptparm, OPJ_UINT32, x0) GETSET(image_cmptparm, OPJ_UINT32, y0)

GETSET(cparameters, int, cblockh_init) GETSET(cparameters, int, cblockw_init) GETSET(cparameters, int, cod_format)
GETSET(cparameters, int, cp_disto_alloc) GETSET(cparameters, int, cp_fixed_alloc) GETSET(cparameters, int, cp_fixed_quality)
GETSET(cparameters, int, cp_tdx) GETSET(cparameters, int, cp_tdy) GETSET(cparameters, int, cp_tx0)
GETSET(cparameters, int, cp_ty0) GETSET(cparameters, int, csty) GETSET(cparameters, int, decod_format)
GETSET(cparameters, int, image_offset_x0) GETSET(cparameters, int, image_offset_y0) GETSET(cparameters, int, index_on)
GETSET(cparameters, int, irreversible) GETSET(cparameters, int, jpwl_hprot_MH) GETSET(cparameters, int, jpwl_sens_MH)
GETSET(cparameters, int, jpwl_sens_addr) GETSET(cparameters, int, jpwl_sens_range) GETSET(cparameters, int, jpwl_sens_size)
GETSET(cparameters, int, max_comp_size) GETSET(cparameters, int, max_cs_size) GETSET(cparameters, int, mode)
GETSET(cparameters, int, numresolution) GETSET(cparameters, int, res_spec) GETSET(cparameters, int, roi_compno)
GETSET(cparameters, int, roi_shift) GETSET(cparameters, int, subsampling_dx) GETSET(cparameters, int, subsampling_dy)
GETSET(cparameters, int, tcp_numlayers)
GETSET(cparameters, OPJ_CINEMA_MODE, cp_cinema) GETSET(cparameters, OPJ_RSIZ_CAPABILITIES, cp_rsiz)
GETSET(cparameters, OPJ_PROG_ORDER, prog_order) GETSET(cparameters, OPJ_UINT32, numpocs) GETSET(cparameters, OPJ_UINT16, rsiz)
GETSET(cparameters, OPJ_BOOL, jpip_on) GETSET(cparameters, OPJ_BOOL, jpwl_epc_on) GETSET(cparameters, OPJ_BOOL, tile_size_on)
GETSET(cparameters, char, tcp_mct) GETSET(cparameters, char, tp_flag) GETSET(cparameters, char, tp_on)

ARRAY(int, jpwl_hprot_TPH) ARRAY(int, jpwl_hprot_TPH_tileno) ARRAY(int, jpwl_pprot) ARRAY(int, jpwl_pprot_packno)
ARRAY(int, jpwl_pprot_tileno) ARRAY(int, jpwl_sens_TPH) ARRAY(int, jpwl_sens_TPH_tileno) ARRAY(int, prch_init)
ARRAY(int, prcw_init) ARRAY(float, tcp_distoratio) ARRAY(float, tcp_rates)

/*
 * Pixels of a decoded image as 8-bit samples scaled from each component's precision, one plane
 * per component (or interleaved), for ImageHandle.ToBitmap; free the buffer with jb2_free.
 * Returns 0, or 1 when the components differ in size or hold no data.
 */
int jb2_image_get_pixels(opj_image_t *image, OPJ_BOOL interleaved, OPJ_BYTE **pixels, OPJ_UINT32 *width,
                         OPJ_UINT32 *height, OPJ_UINT32 *components, OPJ_UINT32 *bits)
{
    OPJ_UINT32 n = image->numcomps, w = image->comps[0].w, h = image->comps[0].h;
    *pixels = NULL; *width = w; *height = h; *components = n; *bits = 8;
    for (OPJ_UINT32 c = 0; c < n; c++)
        if (image->comps[c].w != w || image->comps[c].h != h || !image->comps[c].data || !image->comps[c].prec || image->comps[c].prec > 31)
            return 1;
    *pixels = malloc((size_t)w * h * n);
    for (OPJ_UINT32 c = 0; c < n; c++) {
        opj_image_comp_t *comp = &image->comps[c];
        OPJ_INT64 max = ((OPJ_INT64)1 << comp->prec) - 1, offset = comp->sgnd ? (max + 1) / 2 : 0;
        for (size_t i = 0; i < (size_t)w * h; i++) {
            OPJ_INT64 v = comp->data[i] + offset;
            v = v < 0 ? 0 : v > max ? max : v;
            (*pixels)[interleaved ? i * n + c : c * (size_t)w * h + i] = (OPJ_BYTE)(v * 255 / max);
        }
    }
    return 0;
}
