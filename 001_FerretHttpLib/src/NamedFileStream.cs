using System.IO;

namespace Ferret.HttpLib
{
    /// <summary>
    /// One file of a multipart upload: form field name, file name, content type and its data.
    /// </summary>
    public class NamedFileStream
    {
        public string Name { get; set; }
        public string FileName { get; set; }
        public string ContentType { get; set; }
        public Stream Stream { get; set; }

        public NamedFileStream(string name, string fileName, string contentType, Stream stream)
        {
            Name = name;
            FileName = fileName;
            ContentType = contentType;
            Stream = stream;
        }
    }
}
