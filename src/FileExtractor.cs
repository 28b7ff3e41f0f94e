/*
 * Reads a file as plain text in the platform's default encoding and returns its lines joined
 * together; TextExtractor falls back to this reader for extensions it does not list.
 */
using System;
using System.IO;
using System.Text;

namespace TextExtraction
{
    public class FileExtractor:FileFormat
    {
        public FileExtractor()
        {}

        #region method
        private static string OpenFile(string sFileName)
        {
            string strText="";
            try
            {
                FileStream fileStream =new FileStream(sFileName, FileMode.Open, FileAccess.Read);
                StreamReader streamReader =new StreamReader(fileStream, Encoding.Default);
                // ReadLine drops line breaks, so lines are joined with no separator; an empty file
                // makes this null, and null is then returned.
                strText = streamReader.ReadLine();
                for (string s = strText; s != null; )
                {
                    // The last call returns null; appending null adds nothing, and the null ends
                    // the loop.
                    s = streamReader.ReadLine();
                    strText += s;
                }
                streamReader.Close();
                fileStream.Close();
            }
            catch(Exception)
            {
                // A failed open returns the empty string; a failure mid-read returns the lines
                // read so far.
                return strText;
            }

            return strText;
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
            return OpenFile(sFileName);
        }
        #endregion
    }
}
