using System.IO.Compression;

namespace QUATEVIA.API.PP.Commun.Utils
{
    /// <summary>
    /// Extracts the zip file ZipFileName into OutputFolder.
    /// </summary>
    public class QuateviaZipNetLib
    {
        public string ZipFileName { get; set; }

        public string OutputFolder { get; set; }

        public void Unzip()
        {
            ZipFile.ExtractToDirectory(ZipFileName, OutputFolder);
        }
    }
}
