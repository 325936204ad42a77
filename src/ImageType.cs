/// <summary>
/// The JPEG 2000 container a decoder is created for; the values are OpenJPEG's OPJ_CODEC_FORMAT
/// (J2K codestream, JPT stream, JP2 file, JPP stream, JPX file).
/// </summary>
public enum ImageType
{
    Jbig2 = 0,
    Jbig2E = 1,
    Jbig2D = 2,
    Jbig2G = 3,
    Jpeg2000 = 4,
}
