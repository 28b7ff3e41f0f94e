/*
 * Extracts the text of a Word document through Word automation: an instance is started, the file
 * is opened, the document's Content text is read, and the document and Word are closed in finally.
 * The save overload writes that text to a file, and FileToString serves TextExtractor.
 */
using System;
using System.IO;
using Microsoft.Office.Interop.Word;
using Word = Microsoft.Office.Interop.Word;
using System.Reflection;

namespace TextExtraction
{
    public class WordExtractor : FileFormat
    {
        private Word.Document doc;
        public WordExtractor()
        { }

        #region method
        public static string WordToString(string sFileName)
        {
            string strWord = "";
            Microsoft.Office.Interop.Word.ApplicationClass wordApp = null;
            Microsoft.Office.Interop.Word.Document doc = null;
            // Passed by ref, Missing.Value leaves each optional COM parameter of Open, Close and
            // Quit at its default.
            object missing = System.Reflection.Missing.Value;

            try
            {
                wordApp = new Microsoft.Office.Interop.Word.ApplicationClass();
                // Word's interop Open takes its arguments by ref as object, so the path is boxed
                // into a local.
                object file = sFileName;
                doc = wordApp.Documents.Open(ref file,
                ref missing, ref missing, ref missing, ref missing, ref missing,
                ref missing, ref missing, ref missing, ref missing, ref missing,
                ref missing, ref missing, ref missing, ref missing, ref missing);

                // Word is made visible; the document and Word are closed below, whether the text
                // is read or not.
                wordApp.ShowMe();

                // Content spans the document's main text, where Word ends each paragraph with a
                // carriage return.
                strWord = doc.Content.Text;
            }
            catch (Exception)
            {
                // On failure the empty string is returned, because strWord is set only by the last
                // step of the try.
                return strWord;
            }
            finally
            {
                if (doc != null)
                    doc.Close(ref missing, ref missing, ref missing);
                if (wordApp != null)
                    wordApp.Quit(ref missing, ref missing, ref missing);
            }
            return strWord;

        }

        /// <summary>
        /// The output file is created or overwritten even when extraction returns an empty string.
        /// </summary>
        public static void WordToString(string sFileName, string sSaveName)
        {
            using (StreamWriter outputfile = new StreamWriter(sSaveName))
            {
                outputfile.WriteLine(WordToString(sFileName));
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
            return WordToString(sFileName);
        }
        #endregion
    }
}
