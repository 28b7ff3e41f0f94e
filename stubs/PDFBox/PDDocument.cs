// Replacement for PDFBox for .NET's PDDocument (not served by any registry here): holds a document
// opened by PdfPig.
using UglyToad.PdfPig;

namespace org.pdfbox.pdmodel
{
    public class PDDocument
    {
        internal PdfDocument Document { get; private set; }

        /// <summary>
        /// Opens the PDF file; a missing or non-PDF file throws.
        /// </summary>
        public static PDDocument load(string fileName)
        {
            return new PDDocument { Document = PdfDocument.Open(fileName) };
        }

        /// <summary>
        /// Releases the document.
        /// </summary>
        public void close()
        {
            Document.Dispose();
        }
    }
}
