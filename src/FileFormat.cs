/*
 * Base type: each reader maps a file path to its extracted text.
 */
namespace TextExtraction
{
    public abstract class FileFormat
    {
        public FileFormat()
        { }

        public abstract string FileToString(string sFileName);
    }
}
