/*
 * Opens a workbook through an Excel automation instance and flattens its worksheets into one
 * string, one line per row. Sheets are walked in order, and within each sheet the used range is
 * read row by row from each cell's displayed text. The second overload writes that string to a
 * file, and FileToString lets the TextExtractor dispatcher reach the same path. Once Excel has
 * been started, it is quit in finally, whether extraction succeeds or throws.
 */
using System;
using System.IO;
using Microsoft.Office.Interop.Excel;
using _Worksheet = Microsoft.Office.Interop.Excel._Worksheet;//引入Excel命名空间
using _Workbook = Microsoft.Office.Interop.Excel._Workbook;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace TextExtraction
{
    public class ExcelExtractor : FileFormat
    {
        public ExcelExtractor()
        { }
        /// <summary>
        /// Each cell adds its Text plus two spaces, each row ends with CRLF, and each sheet adds
        /// one more CRLF. For a used range of 2 rows by 3 columns, the loops visit (1,1) to (2,3),
        /// giving six cell texts, two row CRLFs and one sheet CRLF. On any exception the text
        /// gathered so far is returned.
        /// </summary>
        public static string ExcelToString(string sFileName)
        {
            string strExcel = "";

            // Declared outside try so that finally can quit Excel even when opening the workbook
            // fails.
            Application app = null;
            try
            {
                // Type.Missing leaves each optional COM argument of Workbooks.Open at its default.
                object missing = Type.Missing;

                #region
                app = new ApplicationClass();

                Workbook wbook = app.Workbooks.Open(sFileName, missing, missing, missing, missing, missing, missing,
                                missing, missing, missing, missing, missing, missing, missing, missing);
                int sheetCount = wbook.Worksheets.Count;

                int r, c;

                int iRowStart = 0, iColStart;
                r = iRowStart;
                c = iColStart=0;
                // 遍历该区域内的所有单元
                int irowAllCount = 0;
                int icolAllCount = 0;
                // Worksheets is a 1-based COM collection, so the loop runs from 1 to Count
                // inclusive.
                for (int sheet = 1; sheet <= sheetCount; sheet++)
                {
                    Worksheet wSheet = (Worksheet)wbook.Worksheets[sheet];
                    irowAllCount = wSheet.UsedRange.Cells.Rows.Count;
                    icolAllCount = wSheet.UsedRange.Cells.Columns.Count;
                    // Cells counts from the used range's own top-left cell, which is [1, 1].
                    iRowStart = iColStart = 1;

                    for (r = iRowStart; r < irowAllCount + iRowStart; r++)
                    {
                        for (c = iColStart; c < (icolAllCount + iColStart); c++)
                        {
                            // Text is the value as Excel displays it, with number formats applied,
                            // rather than the stored value.
                            string cellText = ((wSheet.UsedRange.Cells[r, c] as Range).Text).ToString() + "  ";
                            strExcel += cellText;
                        }
                        strExcel += "\r\n";
                    }
                    strExcel += "\r\n";
                }
                #endregion
            }
            catch (Exception)
            {
                return strExcel;
            }
            finally
            {
                if (app != null)
                    app.Quit();
            }
            
            return strExcel;
            
        }

        /// <summary>
        /// The output file is created or overwritten before extraction starts, so it exists even
        /// when extraction returns an empty string; WriteLine adds a final line break.
        /// </summary>
        public static void ExcelToString(string sFileName, string sSaveName)
        {
            using (StreamWriter outputfile = new StreamWriter(sSaveName))
            {
                outputfile.WriteLine(ExcelToString(sFileName));
            }
        }

        #region member
        /// <summary>
        /// 重写父类的方法
        /// </summary>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        public override string FileToString(string sFileName)
        {
            return ExcelToString(sFileName);
        }
        #endregion
    }
}
