/// <summary>
/// Extension helpers that turn encoded image bytes into a Bitmap, and a Bitmap into JPEG bytes,
/// through memory streams.
/// </summary>
public static class ImageConversions {
	
	public static System.Drawing.Bitmap ToBitmap(this byte[] data) {
		return new System.Drawing.Bitmap(new System.IO.MemoryStream(data));
	}
	
	public static byte[] ToJpegBytes(this System.Drawing.Bitmap bitmap) {
		byte[] result = new byte[0];
		using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
			bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
			// MemoryStream.ToArray still returns the contents after Close.
			stream.Close();
			result = stream.ToArray();
		}
		return result;
	}
}
