/*
 * Holds one downloaded file's bytes, MIME type and file name.
 */
namespace KiltaMobiili.WebApi
{
    public class ResourceFile
    {
        public byte[] Data;
        public bool isAlreadyOnDisk;
        public string MimeType;
        public string Filename;
    }
}
