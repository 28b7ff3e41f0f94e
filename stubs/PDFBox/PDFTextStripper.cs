// Replacement for PDFBox for .NET's PDFTextStripper (not served by any registry here): hands on to
// PdfPig's ContentOrderTextExtractor.
using System.Linq;
using org.pdfbox.pdmodel;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace org.pdfbox.util
{
    public class PDFTextStripper
    {
        /// <summary>
        /// Each page's text in reading order with its line breaks, pages separated by a line break.
        /// </summary>
        public string getText(PDDocument doc)
        {
            return string.Join("\n", doc.Document.GetPages().Select(page => ContentOrderTextExtractor.GetText(page)));
        }
    }
}
