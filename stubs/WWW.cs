// Stand-in for Unity's WWW: reads a jar:file://ARCHIVE!/ENTRY url from the zip archive; text is null when either is missing.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class WWW
    {
        private const string Scheme = "jar:file://";

        public string text { get; private set; }

        /// <summary>
        /// Read at once; Unity's WWW loads asynchronously.
        /// </summary>
        public WWW(string url)
        {
            int bang = url.IndexOf("!/");
            string archive = url.Substring(Scheme.Length, bang - Scheme.Length);
            if (!File.Exists(archive)) return;

            using (ZipArchive zip = ZipFile.OpenRead(archive))
            {
                ZipArchiveEntry entry = zip.GetEntry(url.Substring(bang + 2));
                if (entry == null) return;
                using (StreamReader reader = new StreamReader(entry.Open()))
                {
                    text = reader.ReadToEnd();
                }
            }
        }
    }
}
