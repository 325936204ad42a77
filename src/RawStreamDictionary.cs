/// <summary>
/// Copies the entries of a stream's dictionary, or of a given dictionary, into itself and keeps the
/// stream's bytes still filter-encoded. The marker records which constructor ran: 7 for a stream
/// object, 10 for an indirect reference, which is also kept, and 8 for a dictionary with bytes
/// supplied. ToString gives the reference, or a placeholder text, then a separator and the byte
/// count.
/// </summary>
internal sealed class RawStreamDictionary : iTextSharp.text.pdf.PdfDictionary {
	
	private readonly iTextSharp.text.pdf.PdfIndirectReference sourceReference;
	private readonly byte[] rawBytes;
	private int marker;
	
	public RawStreamDictionary(iTextSharp.text.pdf.PrStream stream) {
		foreach (System.Collections.Generic.KeyValuePair<iTextSharp.text.pdf.PdfName, iTextSharp.text.pdf.PdfObject> entry in ((iTextSharp.text.pdf.PdfDictionary)(stream))) {
			Put(entry.Key, entry.Value);
		}
		this.rawBytes = iTextSharp.text.pdf.PdfReader.GetStreamBytesRaw(stream);
		this.SetMarker(7);
	}
	
	public RawStreamDictionary(iTextSharp.text.pdf.PdfIndirectReference reference) {
		iTextSharp.text.pdf.PrStream stream = (iTextSharp.text.pdf.PdfReader.GetPdfObjectRelease(reference) as iTextSharp.text.pdf.PrStream);
		foreach (System.Collections.Generic.KeyValuePair<iTextSharp.text.pdf.PdfName, iTextSharp.text.pdf.PdfObject> entry in ((iTextSharp.text.pdf.PdfDictionary)(stream))) {
			Put(entry.Key, entry.Value);
		}
		sourceReference = reference;
		this.rawBytes = iTextSharp.text.pdf.PdfReader.GetStreamBytesRaw(stream);
		this.SetMarker(10);
	}
	
	public RawStreamDictionary(iTextSharp.text.pdf.PdfDictionary dictionary, byte[] bytes) {
		foreach (System.Collections.Generic.KeyValuePair<iTextSharp.text.pdf.PdfName, iTextSharp.text.pdf.PdfObject> entry in dictionary) {
			Put(entry.Key, entry.Value);
		}
		// The array is kept as passed, not copied.
		this.rawBytes = bytes;
		this.SetMarker(8);
	}
	
	public int GetMarker() {
		return marker;
	}
	
	private void SetMarker(int value) {
		marker = value;
	}
	
	public iTextSharp.text.pdf.PdfIndirectReference GetSourceReference() {
		return sourceReference;
	}
	
	public byte[] GetRawBytes() {
		return rawBytes;
	}
	
	public override string ToString() {
		int length = rawBytes.Length;
		// The generation comes before the object number, joined by the same separator used before
		// the length. Without a source reference, a placeholder text is used instead.
		string reference = ((sourceReference != null) ? (sourceReference.Generation + StringResources.GetString(1601129648) + sourceReference.Number) : StringResources.GetString(1601129635));
		string separator = StringResources.GetString(1601129648);
		return (reference + separator + length.ToString());
	}
}
