// Stand-in for Word automation: Word is a host program these machines lack, so this reads the main
// text of a Word 97-2003 .doc through its piece table, with NPOI's POIFS as the OLE2 container
// reader, and has only the members that WordExtractor calls.
using System;
using System.Text;
using NPOI.POIFS.FileSystem;

namespace Microsoft.Office.Interop.Word
{
    public class ApplicationClass
    {
        public Documents Documents { get; } = new Documents();

        /// <summary>
        /// There is no window to show here.
        /// </summary>
        public void ShowMe()
        { }

        /// <summary>
        /// No Word instance runs here, so there is nothing to end; the arguments are unused.
        /// </summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        { }
    }

    public class Documents
    {
        /// <summary>
        /// Reads the .doc named by FileName; the fifteen arguments after it are unused. A missing file
        /// or one that is no .doc throws.
        /// </summary>
        public Document Open(ref object FileName, ref object unused1, ref object unused2, ref object unused3,
            ref object unused4, ref object unused5, ref object unused6, ref object unused7, ref object unused8,
            ref object unused9, ref object unused10, ref object unused11, ref object unused12, ref object unused13,
            ref object unused14, ref object unused15)
        {
            POIFSFileSystem fileSystem = OleStreams.Open((string)FileName);
            byte[] word = fileSystem.Read("WordDocument");
            // Bit 0x0200 of the FIB flags names the table stream.
            byte[] table = fileSystem.Read((BitConverter.ToUInt16(word, 0x0A) & 0x0200) != 0 ? "1Table" : "0Table");
            int ccpText = BitConverter.ToInt32(word, 0x4C);

            // The CLX at fcClx: Prc blocks, then the Pcdt with the piece table.
            int pos = BitConverter.ToInt32(word, 0x1A2);
            while (table[pos] == 1)
                pos += 3 + BitConverter.ToUInt16(table, pos + 1);
            int pieces = (BitConverter.ToInt32(table, pos + 1) - 4) / 12;
            pos += 5;

            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < pieces; i++)
            {
                int chars = BitConverter.ToInt32(table, pos + 4 * i + 4) - BitConverter.ToInt32(table, pos + 4 * i);
                int fc = BitConverter.ToInt32(table, pos + 4 * (pieces + 1) + 8 * i + 2);
                // Bit 30 marks 8-bit Windows-1252 text at half the offset, else UTF-16LE.
                if ((fc & 0x40000000) != 0)
                    text.Append(Encoding.GetEncoding(1252).GetString(word, (fc & ~0x40000000) / 2, chars));
                else
                    text.Append(Encoding.Unicode.GetString(word, fc, chars * 2));
            }
            return new Document { Content = new Range { Text = text.ToString(0, Math.Min(ccpText, text.Length)) } };
        }
    }

    public class Document
    {
        public Range Content { get; internal set; }

        /// <summary>
        /// The file was read whole when it was opened, so nothing is held; the arguments are unused.
        /// </summary>
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        { }
    }

    public class Range
    {
        /// <summary>
        /// The text, paragraphs ending in "\r".
        /// </summary>
        public string Text { get; internal set; }
    }
}
