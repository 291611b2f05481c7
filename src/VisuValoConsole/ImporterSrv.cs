/*
 * Asks the ePMSI info service for the version and archive signature of an MCO RSS file for a given
 * FINESS, year and period. It then searches the save folder for a matching backup archive, using
 * RepTrav as the temporary directory. Returns the archive path, or null when no version comes
 * back, the search throws, or it finds nothing.
 */
using System;
using Quatevia.Common.ePmsiInfo;

namespace VisuValoConsole
{
    public class ImporterSrv
    {
        public string RepTrav { get; set; }

        public string RecupereFichierValiderEPmsi(string finess, string annee, string periode, string dossiersauvegarde)
        {
            Archive archive = null;
            string cheminArchive = null;

            try
            {
                ParamInfoPMSI conf = new ParamInfoPMSI();
                // Convert.ToInt32 throws FormatException on a non-numeric year or period, and the
                // outer catch rethrows it to the caller. A null string gives 0.
                conf.Annee = Convert.ToInt32(annee);
                conf.Finess = finess;
                conf.Periode = Convert.ToInt32(periode);
                conf.ChampDuPMSI = EnumParamEpmsi.ChampPMSI.MCO;
                conf.StatutEtablissement = EnumParamEpmsi.StatutEtab.PSPH;
                conf.TypeFichier = EnumParamEpmsi.TypeFichier.RSS;

                GetInfoPMSI infoPmsi = new GetInfoPMSI(conf);
                System.Collections.Hashtable reponse = infoPmsi.InfosPMSI;
                string version = string.Empty;
                string signatureArch = infoPmsi.SignatureArchive;

                // Without ORM_NUM_VERSION in the reply, no archive search is attempted.
                if (reponse != null && reponse.Contains(GetInfoPMSI.enumValeurCle.ORM_NUM_VERSION.ToString()))
                {
                    version = reponse[GetInfoPMSI.enumValeurCle.ORM_NUM_VERSION.ToString()].ToString();
                }
                else
                    return null;

                archive = new Archive();
                archive.DossierSauvegarde = dossiersauvegarde;
                archive.RepertoireTmp = RepTrav;

                try
                {
                    // Any exception from the search is swallowed and reported as null, unlike
                    // errors raised earlier.
                    cheminArchive = archive.SearchBackUpFile(finess, annee, periode, signatureArch, version);
                }
                catch 
                {
                    return null;
                }
                if (string.IsNullOrEmpty(cheminArchive))
                {
                    return null;
                }
            }
            catch (Exception)
            {
                throw;
            }

            return cheminArchive;
        }
    }
}
