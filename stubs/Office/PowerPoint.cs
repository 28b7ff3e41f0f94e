// Stand-in for PowerPoint automation: PowerPoint is a host program these machines lack, so this
// reads the slides' and notes' text and pictures of a PowerPoint 97-2003 .ppt, with NPOI's POIFS as
// the OLE2 container reader, and has only the members that PPTExtractor calls.
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Office.Core;

namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0
    }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Application
    {
        public Presentations Presentations { get; } = new Presentations();

        /// <summary>
        /// No PowerPoint instance runs here, so there is nothing to end.
        /// </summary>
        public void Quit()
        { }
    }

    public class ApplicationClass : Application
    { }

    public class Presentations
    {
        /// <summary>
        /// Reads the PowerPoint Document stream of the .ppt; the three flags are unused. A missing
        /// file or one that is no .ppt throws.
        /// </summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            byte[] data = OleStreams.Open(FileName).Read("PowerPoint Document");
            Presentation presentation = new Presentation();
            presentation.Walk(data, 0, data.Length, null);
            return presentation;
        }
    }

    public class Presentation
    {
        private int slideContainers;

        /// <summary>
        /// The slides in presentation order.
        /// </summary>
        public List<Slide> Slides { get; } = new List<Slide>();

        public void Close()
        { }

        /// <summary>
        /// Walks the records from pos to end, adding each text atom as a shape to shapes (none where
        /// it is null); an atom met on the way can name the slide or notes page that the text atoms
        /// after it belong to.
        /// </summary>
        internal void Walk(byte[] data, int pos, int end, List<Shape> shapes)
        {
            while (pos + 8 <= end)
            {
                int instance = BitConverter.ToUInt16(data, pos) >> 4;
                bool container = (data[pos] & 0x0F) == 0x0F;
                int type = BitConverter.ToUInt16(data, pos + 2);
                int body = pos + 8;
                pos = body + BitConverter.ToInt32(data, pos + 4);
                switch (type)
                {
                    case 0x03F3: // SlidePersistAtom in the slide list: one slide, its id at offset 12
                        Slide slide = new Slide(BitConverter.ToInt32(data, body + 12));
                        Slides.Add(slide);
                        shapes = slide.Shapes;
                        break;
                    case 0x03EE: // Slide container: the n-th is the n-th slide
                        Walk(data, body, pos, slideContainers < Slides.Count ? Slides[slideContainers].Shapes : null);
                        slideContainers++;
                        break;
                    case 0x03F1: // NotesAtom: the id of the slide the notes belong to, none for the notes master
                        int id = BitConverter.ToInt32(data, body);
                        shapes = Slides.Find(s => s.id == id)?.NotesPage.Shapes;
                        break;
                    case 0x0FA0: // TextCharsAtom
                        shapes?.Add(new Shape(Encoding.Unicode.GetString(data, body, pos - body)));
                        break;
                    case 0x0FA8: // TextBytesAtom
                        shapes?.Add(new Shape(Encoding.GetEncoding(28591).GetString(data, body, pos - body)));
                        break;
                    case 0xF00A when instance == 75: // OfficeArtFSP of a picture frame: a shape with no text frame
                        shapes?.Add(new Shape(null));
                        break;
                    case 0x03F8: // MainMaster: no slide's text
                    case 0x0FF0 when instance != 0: // SlideListWithText of the masters or the notes
                        break;
                    default:
                        if (container)
                            Walk(data, body, pos, shapes);
                        break;
                }
            }
        }
    }

    public class SlideRange
    {
        public List<Shape> Shapes { get; } = new List<Shape>();
    }

    public class Slide : SlideRange
    {
        internal readonly int id;

        internal Slide(int id)
        {
            this.id = id;
        }

        public SlideRange NotesPage { get; } = new SlideRange();
    }

    public class Shape
    {
        private readonly TextFrame textFrame;

        /// <summary>
        /// A shape holding text, or, where text is null, a shape with no text frame.
        /// </summary>
        internal Shape(string text)
        {
            if (text != null)
                textFrame = new TextFrame { TextRange = new TextRange { Text = text } };
        }

        public MsoTriState HasTextFrame => textFrame != null ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        /// <summary>
        /// Throws for a shape with no text frame, as PowerPoint does.
        /// </summary>
        public TextFrame TextFrame => textFrame ?? throw new InvalidOperationException("This shape has no text frame.");
    }

    public class TextFrame
    {
        public MsoTriState HasText => TextRange.Text.Length > 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        public TextRange TextRange { get; internal set; }
    }

    public class TextRange
    {
        public string Text { get; internal set; }
    }
}
