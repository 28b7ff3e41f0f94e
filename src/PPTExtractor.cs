/*
 * Collects the text of a PowerPoint presentation through a PowerPoint automation instance, slide
 * by slide, taking each slide's shapes and then its notes page shapes. The text of all shapes is
 * concatenated with no separators. In finally, the presentation is closed and PowerPoint is quit,
 * and the save overload writes the string to a file.
 */
using System;
using System.IO;
using Microsoft.Office.Interop.PowerPoint;
using MSPPT = Microsoft.Office.Interop.PowerPoint.Application;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

namespace TextExtraction
{
    public class PPTExtractor : FileFormat
    {
        public PPTExtractor()
        {}

        #region method
        /// <summary>
        /// The output file is created or overwritten even when extraction returns an empty string.
        /// </summary>
        public static void PPTToString(string sFileName, string sSaveName)
        {
            using (StreamWriter outputfile = new StreamWriter(sSaveName))
            {
                outputfile.WriteLine(PPTToString(sFileName));
            }
        }

        /// <summary>
        /// On any exception, the text gathered so far is returned after the cleanup in finally.
        /// </summary>
        public static string PPTToString(string sFileName)
        {
            string strPPT = "";
            PowerPoint.Application app = null;
            PowerPoint.Presentation presentation = null;

            try
            {
                app = new PowerPoint.ApplicationClass();
                // The three msoFalse values are ReadOnly, Untitled and WithWindow, so the file
                // opens without a window.
                presentation = app.Presentations.Open(sFileName,
                            MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoFalse);
                foreach (PowerPoint.Slide slide in presentation.Slides)
                {
                    foreach (PowerPoint.Shape shape in slide.Shapes)
                    {
                        // Shapes without a text frame, such as pictures, throw on TextFrame, so
                        // they are skipped.
                        if (shape.HasTextFrame.Equals(MsoTriState.msoTrue) && (shape.TextFrame.HasText.Equals(MsoTriState.msoTrue)))
                        {
                            strPPT += shape.TextFrame.TextRange.Text;
                        }
                    }
                    // Notes text follows the slide's own text directly, with no marker between
                    // them.
                    foreach (PowerPoint.Shape shape in slide.NotesPage.Shapes)
                    {
                        if (shape.HasTextFrame.Equals(MsoTriState.msoTrue) && shape.TextFrame.HasText.Equals(MsoTriState.msoTrue))
                        {
                            strPPT += shape.TextFrame.TextRange.Text;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return strPPT;
            }
            finally
            {
                // The presentation is closed before PowerPoint quits; both are checked for null
                // because the constructor or Open may have thrown.
                if (presentation != null)
                    presentation.Close();
                if (app != null)
                    app.Quit();
            }
            return strPPT;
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
            return PPTToString(sFileName);
        }
        #endregion
    }
}
