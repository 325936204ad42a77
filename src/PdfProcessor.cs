using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text.pdf;

/// <summary>
/// Runs the image export and the image replacement over a whole PDF document, page by page.
/// Both entry points return a count as text, or the message of the exception that stopped them.
/// </summary>
internal sealed class PdfProcessor
{
    private Action<string> progress;

    internal void AddProgressHandler(Action<string> handler)
    {
        progress += handler;
    }

    /// <summary>
    /// Writes the images of every page into outputFolder and returns how many were written.
    /// </summary>
    internal string ExtractImagesToFolder(string pdfPath, string outputFolder)
    {
        try
        {
            return ExtractImages(pdfPath, outputFolder).ToString();
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
    }

    /// <summary>
    /// Exports the images into outputFolder, puts the files found there back into the document
    /// and writes it, fully compressed, to outputBase + ".pdf"; returns how many were replaced.
    /// </summary>
    internal string ReplaceImagesAndCompress(string pdfPath, string outputBase, string outputFolder)
    {
        try
        {
            ExtractImages(pdfPath, outputFolder);
            int replaced = 0;
            using (PdfReader reader = new PdfReader(pdfPath))
            {
                ImageExtractor2 replacer = new ImageExtractor2();
                for (int page = 1; page <= reader.NumberOfPages; page++)
                {
                    ReportPage(page, reader.NumberOfPages);
                    replaced += replacer.ReplacePageImages(reader, page, outputFolder);
                }
                using (FileStream output = new FileStream(outputBase + ".pdf", FileMode.Create))
                {
                    PdfStamper stamper = new PdfStamper(reader, output);
                    stamper.SetFullCompression();
                    stamper.Close();
                }
            }
            return replaced.ToString();
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
    }

    private int ExtractImages(string pdfPath, string outputFolder)
    {
        Directory.CreateDirectory(outputFolder);
        ImageExportOptions options = new ImageExportOptions();
        options.ExportPath = outputFolder;
        ImageExtractor extractor = new ImageExtractor(options);
        int written = 0;
        using (PdfReader reader = new PdfReader(pdfPath))
        {
            for (int page = 1; page <= reader.NumberOfPages; page++)
            {
                ReportPage(page, reader.NumberOfPages);
                List<ImageInfo> images = extractor.ExtractPageImages(reader, page);
                if (images == null)
                {
                    continue;
                }
                foreach (ImageInfo image in images)
                {
                    if (image.IsExported)
                    {
                        written++;
                    }
                }
            }
        }
        return written;
    }

    private void ReportPage(int page, int pageCount)
    {
        if (progress != null)
        {
            progress(string.Format("{0}/{1}", page, pageCount));
        }
    }
}
