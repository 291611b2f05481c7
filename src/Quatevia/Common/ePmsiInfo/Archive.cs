using System;
using System.IO;
using System.Security.Cryptography;
using QUATEVIA.API.PP.Commun.Utils;

namespace Quatevia.Common.ePmsiInfo
{
    /// <summary>
    /// Backup archives of the transmissions, kept in DossierSauvegarde and named
    /// &lt;finess&gt;.&lt;annee&gt;.&lt;periode&gt;.&lt;version&gt;.zip. An archive's signature is the MD5
    /// hash of its bytes, in hexadecimal.
    /// </summary>
    public class Archive
    {
        public string DossierSauvegarde { get; set; }

        public string RepertoireTmp { get; set; }

        /// <summary>
        /// Returns the path, without its ".zip" extension, of the backup archive of that version
        /// whose signature matches, or null when there is none.
        /// </summary>
        public string SearchBackUpFile(string finess, string annee, string periode, string signature, string version)
        {
            string chemin = Path.Combine(DossierSauvegarde, string.Join(".", finess, annee, periode, version));
            if (File.Exists(chemin + ".zip") && string.Equals(Signature(chemin + ".zip"), signature, StringComparison.OrdinalIgnoreCase))
                return chemin;
            return null;
        }

        /// <summary>Extracts the archive into RepertoireTmp and says whether it did.</summary>
        public bool DezipperFichier(string chemin)
        {
            try
            {
                new QuateviaZipNetLib() { ZipFileName = chemin, OutputFolder = RepertoireTmp }.Unzip();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string Signature(string chemin)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream flux = File.OpenRead(chemin))
                return BitConverter.ToString(md5.ComputeHash(flux)).Replace("-", "");
        }
    }
}
