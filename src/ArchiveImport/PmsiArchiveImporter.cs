/*
 * Retrieves a validated archive for a FINESS, year and period through ImporterSrv and unzips it
 * with Archive into TempFolder. It then copies the one listed file whose name matches those values
 * to a path built from TempFolder and deletes every other listed file. TempFolder and BackupFolder
 * must be set before ImportValidatedFile runs, because both are handed to ImporterSrv and Archive.
 * Any failure ends as a false return.
 */
using System;
using System.Text;
using Quatevia.Common.ePmsiInfo;
using System.IO;
using VisuValoConsole;

namespace ArchiveImport
{
    class PmsiArchiveImporter
    {
        /// <summary>
        /// Created once in the constructor; Unzip copies the current folder properties onto it
        /// before each extraction.
        /// </summary>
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
        /// Returns the result of DezipperFichier, or false if assigning the folders or extracting
        /// throws.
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
        /// On passe en paramètre le nom du fichier à rechercher (FINESS, Année, Période)
        /// </summary>
        /// <param name="finess">FINESS, début du nom du fichier</param>
        /// <param name="annee">Année</param>
        /// <param name="periode">Période</param>
        /// <returns>True or False</returns>
        public bool ImportValidatedFile(string finess, string annee, string periode)
        {
            try
            {
                ImporterSrv importer = new ImporterSrv();
                importer.RepTrav = TempFolder;
                // A null or empty path means nothing was retrieved, so the method returns false
                // before touching TempFolder; otherwise a resource suffix is appended before
                // unzipping.
                string cheminArchive = importer.RecupereFichierValiderEPmsi(finess, annee, periode, BackupFolder);

                if (string.IsNullOrEmpty(cheminArchive))
                {
                    return false;
                }

                // A failed unzip is raised only to reach the catch below, which turns it into
                // false.
                if (!Unzip(cheminArchive + ResourceStrings.GetString(1284)))
                {
                    throw new Exception(ResourceStrings.GetString(1302));
                }

                // The list is taken before the target folder is created, and GetFiles does not
                // recurse, so it holds only top-level files. An empty list counts as a failure.
                string[] nomDesFichiers = Directory.GetFiles(TempFolder);

                if (nomDesFichiers.Length == 0)
                {
                    throw new Exception(ResourceStrings.GetString(1394));
                }

                Array.Sort(nomDesFichiers);

                // An existing folder is emptied, then removed recursively and created again, so
                // nothing from an earlier run remains there.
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
                    // Names are compared ignoring case, so a name that differs from the built
                    // pattern only in letter case still matches.
                    if (string.Compare(monFichier.Name, finess + ResourceStrings.GetString(1470) + annee + ResourceStrings.GetString(1476) + periode + ResourceStrings.GetString(1482), true) == 0)
                    {
                        // File.Copy without an overwrite flag throws when the target exists, so
                        // any old copy is deleted first.
                        if (File.Exists(TempFolder + ResourceStrings.GetString(1510) + finess + ResourceStrings.GetString(1522) + annee + ResourceStrings.GetString(1528) + periode + ResourceStrings.GetString(1534)))
                        {
                            File.Delete(TempFolder + ResourceStrings.GetString(1562) + finess + ResourceStrings.GetString(1574) + annee + ResourceStrings.GetString(1580) + periode + ResourceStrings.GetString(1586));
                        }
                        File.Copy(fichier, TempFolder + ResourceStrings.GetString(1614) + finess + ResourceStrings.GetString(1626) + annee + ResourceStrings.GetString(1632) + periode + ResourceStrings.GetString(1638));
                    }
                    else
                    {
                        // Non-matching files are deleted, while the matched source stays in place
                        // next to its copy.
                        File.Delete(fichier);
                    }
                }

                // True is returned even when no name matched; in that case nothing was copied and
                // every listed file was deleted.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Only the Archive is created here; both folder properties stay null until a caller sets
        /// them.
        /// </summary>
        public PmsiArchiveImporter()
        {
            _archive = new Archive();
        }
    }
}
