using System.IO;
using System.Text;

namespace Helper.SimpleHelpers
{
    public static class FileEncoding
    {
        /// <summary>
        /// Encoding of the file's text as Ude.NetStandard detects it. A missing or unreadable
        /// file, plain ASCII (which the default reads as well) or an unknown charset gives
        /// defaultIfNotDetected.
        /// </summary>
        public static Encoding DetectFileEncoding(string fileName, Encoding defaultIfNotDetected = null)
        {
            try
            {
                var detector = new Ude.CharsetDetector();
                using (var stream = File.OpenRead(fileName))
                {
                    detector.Feed(stream);
                }
                detector.DataEnd();
                if (detector.Charset != null && detector.Charset != "ASCII")
                    return Encoding.GetEncoding(detector.Charset);
            }
            catch (System.Exception)
            {
            }
            return defaultIfNotDetected;
        }
    }
}
