using System;
using System.Text;
using Quatevia.Common.ePmsiInfo;
using System.IO;
using VisuValoConsole;

namespace ArchiveImport
{
    /// <summary>
    /// Fetches a validated archive, unzips it into TempFolder and keeps only the expected file,
    /// copied to a subfolder.
    /// </summary>
    class PmsiArchiveImporter
    {
        private Archive _archive;

        private string _backupFolder;

        private string _tempFolder;

        public string BackupFolder
        {
            get
            {
                return _backupFolder;
            }
            set
            {
                _backupFolder = value;
            }
        }

        public string TempFolder
        {
            get
            {
                return _tempFolder;
            }
            set
            {
                _tempFolder = value;
            }
        }

        /// <summary>
        /// Any exception from the archive component is turned into false so the caller can report a
        /// single failure message.
        /// </summary>
        private bool Unzip(string cheminArchive)
        {
            try
            {
                _archive.RepertoireTmp = TempFolder;
                _archive.DossierSauvegarde = BackupFolder;
                return _archive.DezipperFichier(cheminArchive);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Méthode de récupération du fichier validé dans le zip récupéré sur e-PMSI
        /// On passe en paramètre le nom du fichier à rechercher (FINESS, Version, Année)
        /// </summary>
        /// <param name="nomFichier">Début du nom du fichier</param>
        /// <param name="version">Version</param>
        /// <param name="annee">Année</param>
        /// <returns>True or False</returns>
        public bool ImportValidatedFile(string nomFichier, string version, string annee)
        {
            try
            {
                ImporterSrv _import = new ImporterSrv();
                _import.RepTrav = TempFolder;
                // A null or empty result means nothing was retrieved; this returns false without
                // throwing.
                string mon = _import.RecupereFichierValiderEPmsi(nomFichier, version, annee, BackupFolder);

                if (string.IsNullOrEmpty(mon))
                {
                    return false;
                }

                if (!Unzip(mon + ResourceStrings.GetString(1284)))
                {
                    throw new Exception(ResourceStrings.GetString(1302));
                }

                // Lists only files directly in TempFolder; sorting gives a stable processing
                // order.
                string[] nomDesFichiers = Directory.GetFiles(TempFolder);

                if (nomDesFichiers.Length == 0)
                {
                    throw new Exception(ResourceStrings.GetString(1394));
                }

                Array.Sort(nomDesFichiers);

                // The target subfolder is emptied and recreated so only the file from this run
                // remains there.
                if (Directory.Exists(TempFolder + ResourceStrings.GetString(1422)))
                {
                    foreach (string fichier in Directory.GetFiles(TempFolder + ResourceStrings.GetString(1434)))
                    {
                        File.Delete(fichier);
                    }

                    Directory.Delete(TempFolder + ResourceStrings.GetString(1446), true);
                }

                Directory.CreateDirectory(TempFolder + ResourceStrings.GetString(1458));

                foreach (string fichier in nomDesFichiers)
                {
                    FileInfo monFichier = new FileInfo(fichier);
                    // The file name comparison ignores case; every other file in TempFolder is
                    // deleted, so duplicates do not survive.
                    if (string.Compare(monFichier.Name, nomFichier + ResourceStrings.GetString(1470) + version + ResourceStrings.GetString(1476) + annee + ResourceStrings.GetString(1482), true) == 0)
                    {
                        if (File.Exists(TempFolder + ResourceStrings.GetString(1510) + nomFichier + ResourceStrings.GetString(1522) + version + ResourceStrings.GetString(1528) + annee + ResourceStrings.GetString(1534)))
                        {
                            File.Delete(TempFolder + ResourceStrings.GetString(1562) + nomFichier + ResourceStrings.GetString(1574) + version + ResourceStrings.GetString(1580) + annee + ResourceStrings.GetString(1586));
                        }
                        // A previous copy is deleted first because File.Copy without overwrite
                        // throws if the destination exists.
                        File.Copy(fichier, TempFolder + ResourceStrings.GetString(1614) + nomFichier + ResourceStrings.GetString(1626) + version + ResourceStrings.GetString(1632) + annee + ResourceStrings.GetString(1638));
                    }
                    else
                    {
                        File.Delete(fichier);
                    }
                }

                return true;
            }
            catch
            {
                // Any failure, including the explicit exceptions above, is reported only as false;
                // the messages are lost.
                return false;
            }
        }

        public PmsiArchiveImporter()
        {
            _archive = new Archive();
        }
    }
}
