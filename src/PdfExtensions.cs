using iTextSharp.text.pdf;

internal static class PdfExtensions
{
    /// <summary>
    /// Follows the keys from dictionary through direct objects; null when a step is missing or the
    /// last value is not a T.
    /// </summary>
    internal static T GetTyped<T>(PdfDictionary dictionary, params PdfName[] path) where T : PdfObject
    {
        PdfObject current = dictionary;
        foreach (PdfName key in path)
        {
            PdfDictionary step = current as PdfDictionary;
            if (step == null)
            {
                return null;
            }
            current = step.GetDirectObject(key);
        }
        return current as T;
    }

    internal static int GetIntOrDefault(PdfDictionary dictionary, PdfName key, int defaultValue)
    {
        PdfNumber number = dictionary.GetAsNumber(key);
        return number != null ? number.IntValue : defaultValue;
    }

    internal static bool GetBoolOrDefault(PdfDictionary dictionary, PdfName key, bool defaultValue)
    {
        PdfBoolean value = dictionary.GetAsBoolean(key);
        return value != null ? value.BooleanValue : defaultValue;
    }
}
