/*
 * Extracts the text of a PDF with the PDFBox library: the document is loaded, a PDFTextStripper
 * reads its text, and the document is closed afterwards. The save overload writes the result to a
 * file, and FileToString routes TextExtractor calls here.
 */
using System;
using System.IO;
using org.pdfbox.pdmodel;
using org.pdfbox.util;  
namespace TextExtraction
{
    public class PDFExtractor:FileFormat 
    {
        public PDFExtractor()
        {}

        #region method
        /// <summary>
        /// pdf格式旋转为文本
        /// </summary>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        public static string PdfToString(string sFileName)
        {
            // Declared outside try so that finally can close a loaded document even when text
            // stripping throws.
            PDDocument doc = null;
            try
            {
                doc = PDDocument.load(sFileName);
                PDFTextStripper stripper = new PDFTextStripper();
                return stripper.getText(doc); 
            }
            catch (Exception)
            {
                // Any load or parse failure gives an empty string, so callers cannot tell a failed
                // file from one with no text.
                return "";
            }
            finally
            {
                if (doc != null)
                    doc.close();
            }
        }

        /// <summary>
        /// The output file is created or overwritten even when extraction returns an empty string.
        /// </summary>
        public static void PdfToString(string sFileName, string sSaveName)
        {
            using (StreamWriter outputfile = new StreamWriter(sSaveName))
            {
                outputfile.WriteLine(PdfToString(sFileName));
            }
        }
        #endregion

        #region member
        /// <summary>
        /// 重写父类的方法
        /// </summary>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        public override string FileToString(string sFileName)
        {
            return PdfToString(sFileName);
        }
        #endregion
    }
}
