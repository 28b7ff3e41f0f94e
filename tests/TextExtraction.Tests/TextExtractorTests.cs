/*
 * Checks, through xUnit, that TextExtractor turns each supported file type into the expected text.
 * Plain text and HTML inputs are written to fresh temp files by TempFile. PDF, Excel, Word and
 * PowerPoint inputs come from sample files that Sample finds in the data folder under the test
 * output directory. Extract builds an extractor on a path and passes the same path to GetString,
 * as the example program does.
 */
using System;
using System.IO;
using Xunit;

namespace TextExtraction.Tests
{
    public class TextExtractorTests
    {
        private static string Sample(string name)
        {
            return Path.Combine(AppContext.BaseDirectory, "data", name);
        }

        private static string Extract(string path)
        {
            return new TextExtractor(path).GetString(path);
        }

        private static string TempFile(string extension, string content)
        {
            // A Guid name gives each call its own file, so tests never share one.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
            File.WriteAllText(path, content);
            return path;
        }

        [Fact]
        public void PlainTextJoinsLinesForTxtAndUnknownExtensions()
        {
            // Both \r\n and \n are dropped rather than turned into spaces, and an empty text file
            // must give null, not an empty string.
            Assert.Equal("first linesecond line", Extract(TempFile(".txt", "first line\r\nsecond line\n")));
            Assert.Equal("a,bc,d", Extract(TempFile(".csv", "a,b\nc,d")));
            Assert.Null(Extract(TempFile(".txt", "")));
        }

        [Fact]
        public void HtmlDropsScriptsAndTagsAndDecodesEntities()
        {
            string page = "<html><head><script type=\"text/javascript\">var x = 1;</script></head>\n"
                + "<body><p>Fish &amp; chips &lt;hot&gt; &quot;now&quot;&nbsp;&copy; &amp;lt;</p></body></html>";
            // The script body and the newline between head and body vanish, &nbsp; becomes a plain
            // space, and entities are decoded once, so &amp;lt; stays &lt;. Upper-case .HTML is
            // still treated as HTML, and an empty page gives "", unlike an empty .txt.
            Assert.Equal("Fish & chips <hot> \"now\" \xa9 &lt;", Extract(TempFile(".HTML", page)));
            Assert.Equal("", Extract(TempFile(".htm", "")));
        }

        [Fact]
        public void PdfGivesEachLine()
        {
            Assert.Equal("Watering schedule\nEvery Tuesday at dawn", Extract(Sample("sample.pdf")));
        }

        [Fact]
        public void ExcelGivesCellsRowBySheet()
        {
            // Each cell is followed by two spaces and each row by \r\n, and each sheet ends with
            // one more \r\n.
            Assert.Equal("Name  Qty  \r\nTulip  40  \r\n\r\nC4  D4  \r\n\r\n", Extract(Sample("sample.xls")));
        }

        /// <summary>
        /// sample-crafted.doc is sample.doc with its one piece turned into 8-bit Windows-1252 text
        /// ("300 euros" made "\u20ac 300 net").
        /// </summary>
        [Fact]
        public void WordGivesParagraphsFromUtf16And8BitPieces()
        {
            Assert.Equal("Minutes of the garden committee\rCaf\xe9 budget approved: 300 euros\r", Extract(Sample("sample.doc")));
            // In the 8-bit piece, Windows-1252 maps byte 0x80 to U+20AC, the euro sign.
            Assert.Equal("Minutes of the garden committee\rCaf\xe9 budget approved: \u20ac 300 net\r", Extract(Sample("sample-crafted.doc")));
        }

        /// <summary>
        /// sample-crafted.ppt is sample.ppt with slide 1's title made a TextBytesAtom and a text atom
        /// for slide 2 put in the slide list; sample-picture.ppt is sample.ppt with a picture between
        /// slide 1's title and body.
        /// </summary>
        [Fact]
        public void PowerPointGivesEachSlidesShapesThenItsNotes()
        {
            Assert.Equal("Spring planPlant tulipsAsk about bulbsSummer plan", Extract(Sample("sample.ppt")));
            // The text atom placed in the slide list must come after slide 1's notes and before
            // slide 2's title, and the picture adds no text.
            Assert.Equal("Spring plan for caf\xe9s!Plant tulipsAsk about bulbsBring roses and sweet herbs.Summer plan",
                Extract(Sample("sample-crafted.ppt")));
            Assert.Equal("Spring planPlant tulipsAsk about bulbsSummer plan", Extract(Sample("sample-picture.ppt")));
        }

        [Fact]
        public void PdfToStringWritesTheTextToAFile()
        {
            string saved = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            PDFExtractor.PdfToString(Sample("sample.pdf"), saved);
            // The saved file ends with an Environment.NewLine that GetString's result lacks.
            Assert.Equal("Watering schedule\nEvery Tuesday at dawn" + Environment.NewLine, File.ReadAllText(saved));
        }

        [Fact]
        public void EveryConstructorGivesTheText()
        {
            string path = Sample("sample.pdf");
            new TextExtractor(path, out string text);
            Assert.Equal("Watering schedule\nEvery Tuesday at dawn", text);
            Assert.Equal(text, new TextExtractor().GetString(path));
        }

        [Fact]
        public void MissingFileGivesEmptyText()
        {
            // A missing file gives an empty string rather than an exception.
            Assert.Equal("", Extract(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf")));
        }
    }
}
