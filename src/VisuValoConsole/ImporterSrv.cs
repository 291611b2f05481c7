using System;

namespace VisuValoConsole
{
    public class ImporterSrv
    {
        public string RepTrav { get; set; }

        /// <summary>
        /// Returns the archived file path, or null when no version is reported, the search throws,
        /// or nothing is found.
        /// </summary>
        public string RecupereFichierValiderEPmsi(string finess, string annee, string periode, string dossiersauvegarde)
        {
            Quatevia.Common.ePmsiInfo.Archive archComp = null;
            string archCompForPeriode = null;

            try
            {
                Quatevia.Common.ePmsiInfo.ParamInfoPMSI conf = new Quatevia.Common.ePmsiInfo.ParamInfoPMSI();
                // Convert.ToInt32 throws on non-numeric year or period; those exceptions reach the
                // caller unchanged.
                conf.Annee = Convert.ToInt32(annee);
                conf.Finess = finess;
                conf.Periode = Convert.ToInt32(periode);
                conf.ChampDuPMSI = Quatevia.Common.ePmsiInfo.EnumParamEpmsi.ChampPMSI.MCO;
                conf.StatutEtablissement = Quatevia.Common.ePmsiInfo.EnumParamEpmsi.StatutEtab.PSPH;
                conf.TypeFichier = Quatevia.Common.ePmsiInfo.EnumParamEpmsi.TypeFichier.RSS;

                Quatevia.Common.ePmsiInfo.GetInfoPMSI lanceGetInfoPMSiUpdapteDll = new Quatevia.Common.ePmsiInfo.GetInfoPMSI(conf);
                System.Collections.Hashtable reponseUpdateDll = lanceGetInfoPMSiUpdapteDll.InfosPMSI;
                string version = string.Empty;
                string signatureArch = lanceGetInfoPMSiUpdapteDll.SignatureArchive;

                // Without the version key from the reply there is nothing to match archives
                // against, so the lookup stops.
                if (reponseUpdateDll != null && reponseUpdateDll.Contains(Quatevia.Common.ePmsiInfo.GetInfoPMSI.enumValeurCle.ORM_NUM_VERSION.ToString()))
                {
                    version = reponseUpdateDll[Quatevia.Common.ePmsiInfo.GetInfoPMSI.enumValeurCle.ORM_NUM_VERSION.ToString()].ToString();
                }
                else
                    return null;

                archComp = new Quatevia.Common.ePmsiInfo.Archive();
                archComp.DossierSauvegarde = dossiersauvegarde;
                // The archive search uses RepTrav as its temporary directory.
                archComp.RepertoireTmp = RepTrav;

                try
                {
                    archCompForPeriode = archComp.SearchBackUpFile(finess, annee, periode, signatureArch, version);
                }
                catch 
                {
                    return null;
                }
                if (string.IsNullOrEmpty(archCompForPeriode))
                {
                    return null;
                }
            }
            catch (Exception)
            {
                throw;
            }

            return archCompForPeriode;
        }
    }
}
