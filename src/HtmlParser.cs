/*
 * Reads an HTML or MHT file as plain text and reduces it to readable text, removing scripts, tags
 * and comment markers with regular expressions and decoding a short list of entities. OpenHtml
 * supplies the raw text with line breaks already dropped, HtmlToString applies the replacements in
 * a fixed order, and FileToString hands the result to TextExtractor.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace TextExtraction
{
    public class HtmlParser : FileFormat
    {
        public HtmlParser()
        { }

        #region method
        private static string OpenHtml(string sFileName)
        {
            string strText = "";
            try
            {
                FileStream fileStream = new FileStream(sFileName, FileMode.Open, FileAccess.Read);
                StreamReader streamReader = new StreamReader(fileStream, Encoding.Default);
                // Lines are concatenated with no line breaks; an empty file leaves strText null,
                // and a failed open returns the empty string.
                strText = streamReader.ReadLine();
                for (string s = strText; s != null; )
                {
                    s = streamReader.ReadLine();
                    strText += s;
                }
                streamReader.Close();
                fileStream.Close();
            }
            catch (Exception)
            {
                return strText;
            }
            return strText;
        }

        /// <summary>
        /// Strips scripts and tags, then comment markers, then replaces a few named and numeric
        /// entities; order matters because tag removal runs before entity decoding, so an encoded
        /// less-than sign survives as text, and the ampersand is decoded after the other named
        /// entities, so each entity is decoded once.
        /// </summary>
        public static string HtmlToString(string sFileName)
        {
            // The null from an empty file becomes an empty string, because Regex.Replace rejects
            // null input.
            string strText = OpenHtml(sFileName) ?? "";
            // The lazy .*? with Singleline removes each script block only up to its own closing
            // tag, so text between two scripts survives.
            strText = Regex.Replace(strText, @"<script[^>]*?>.*?</script>", @"", RegexOptions.Singleline);
            // Removes everything from a < to the next >; for example, <b>Sale</b> &lt;50 becomes
            // Sale &lt;50, which the entity steps below turn into Sale <50.
            strText = Regex.Replace(strText, @"<(.[^>]*)>", @"", RegexOptions.Singleline);
            strText = Regex.Replace(strText, @"([\r\n])[\s]+", @"", RegexOptions.Singleline);
            //去除注释
            strText = Regex.Replace(strText, @"-->", "", RegexOptions.Singleline);
            // The greedy .* with Singleline removes everything from a remaining <!-- to the end of
            // the text.
            strText = Regex.Replace(strText, @"<!--.*", "", RegexOptions.Singleline);
            //替换特殊字符
            strText = Regex.Replace(strText, @"&(quot|#34);", @"""", RegexOptions.Singleline);
            strText = Regex.Replace(strText, @"&(lt|#60);", @"<", RegexOptions.Singleline);
            strText = Regex.Replace(strText, @"&(gt|#62);", @">", RegexOptions.Singleline);
            // A non-breaking space becomes an ordinary space.
            strText = Regex.Replace(strText, @"&(nbsp|#160);", @" ", RegexOptions.Singleline);
            strText = Regex.Replace(strText, @"&(iexcl|#161);", "\xa1", RegexOptions.Singleline);
            strText = Regex.Replace(strText, @"&(cent|#162);", "\xa2", RegexOptions.Singleline);
            strText = Regex.Replace(strText, @"&(pound|#163);", "\xa3", RegexOptions.Singleline);
            strText = Regex.Replace(strText, @"&(copy|#169);", "\xa9", RegexOptions.Singleline);
            strText = Regex.Replace(strText, @"&(amp|#38);", @"&", RegexOptions.Singleline);
            // Any numeric entity not decoded above, such as &#8212;, is removed rather than
            // decoded.
            strText = Regex.Replace(strText, @"&#(\d+);", "", RegexOptions.Singleline);

            return strText;
        }

        #region member
        /// <summary>
        /// 重写父类的方法
        /// </summary>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        public override string FileToString(string sFileName)
        {
            return HtmlToString(sFileName);
        }
        #endregion
        #endregion
    }
}
