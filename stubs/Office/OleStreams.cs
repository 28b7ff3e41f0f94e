// Part of the Office stand-ins: opens an OLE2 compound file with NPOI's POIFS and reads its streams.
using System.IO;
using NPOI.POIFS.FileSystem;

namespace Microsoft.Office
{
    internal static class OleStreams
    {
        /// <summary>
        /// Opens the file; a missing file, or one that is no OLE2 compound file, throws.
        /// </summary>
        public static POIFSFileSystem Open(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                return new POIFSFileSystem(stream);
            }
        }

        /// <summary>
        /// The whole content of the named stream; a missing stream throws.
        /// </summary>
        public static byte[] Read(this POIFSFileSystem fileSystem, string name)
        {
            using (DocumentInputStream input = fileSystem.CreateDocumentInputStream(name))
            {
                byte[] data = new byte[input.Available()];
                input.ReadFully(data);
                return data;
            }
        }
    }
}
