/*
 * Picks a FileFormat reader from a file's extension and forwards extraction to it. The reader is
 * chosen once, either in a constructor or on the first GetString call, and kept in fileFormat for
 * later calls.
 */
using System;
using System.IO;

namespace TextExtraction
{
    public class TextExtractor
    {
        private FileFormat fileFormat;
   
        public TextExtractor()
        { }

        public TextExtractor(string strFilename)
        {
            SelectFileFormat(strFilename);
        }

        /// <summary>
        /// strContent receives the extracted text.
        /// </summary>
        public TextExtractor(string strFilename, out string strContent)
            : this(strFilename)
        {
            strContent = GetString(strFilename);
        }

        #region method
        /// <summary>
        /// When built with the parameterless constructor, the reader is picked from sFileName.
        /// </summary>
        public string GetString(string sFileName)
        {
            // Once set, fileFormat is reused, so a later call for a file of another type goes to
            // the first reader; after a .pdf, for example, a .doc is still read by PDFExtractor.
            if (fileFormat == null)
                SelectFileFormat(sFileName);
            return fileFormat.FileToString(sFileName);
        }

        private void SelectFileFormat(string sFileName)
        {
            // Path.GetExtension includes the leading dot; a null path gives null, which fails at
            // ToLower.
            string extension = Path.GetExtension(sFileName);

            // Matching ignores case and surrounding spaces, so Report.PDF selects PDFExtractor;
            // extensions not listed, such as .docx or .txt, fall through to FileExtractor.
            switch ((extension.ToLower().Trim()))
            {
                case ".pdf":
                    this.fileFormat = new PDFExtractor();
                    return;
                case ".doc":
                    this.fileFormat = new WordExtractor();
                    return;
                case ".ppt":
                    this.fileFormat = new PPTExtractor();
                    return;
                case ".xls":
                    this.fileFormat = new ExcelExtractor();
                    return;
                case ".htm":
                case ".html":
                case ".mht":
                    this.fileFormat = new HtmlParser();
                    return;
            }
            this.fileFormat = new FileExtractor();
        }
        #endregion
    }
}
