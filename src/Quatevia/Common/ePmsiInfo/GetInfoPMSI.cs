using System;
using System.Collections;
using System.Configuration;
using System.Net;

namespace Quatevia.Common.ePmsiInfo
{
    /// <summary>
    /// Asks the e-PMSI platform (its address is the UrlEPmsi setting) about the validated
    /// transmission of an establishment for a period. The reply is made of KEY=VALUE lines; when
    /// the platform knows no validated transmission, it has no ORM_NUM_VERSION line.
    /// </summary>
    public class GetInfoPMSI
    {
        public enum enumValeurCle { ORM_NUM_VERSION, SIGNATURE_ARCHIVE }

        /// <summary>The reply's values, keyed by enumValeurCle names.</summary>
        public Hashtable InfosPMSI { get; private set; }

        /// <summary>Signature of the archive that was transmitted.</summary>
        public string SignatureArchive { get; private set; }

        public GetInfoPMSI(ParamInfoPMSI conf)
        {
            string url = string.Format("{0}?finess={1}&annee={2}&periode={3}&champ={4}&statut={5}&type={6}",
                ConfigurationManager.AppSettings["UrlEPmsi"], Uri.EscapeDataString(conf.Finess), conf.Annee, conf.Periode,
                conf.ChampDuPMSI, conf.StatutEtablissement, conf.TypeFichier);
            InfosPMSI = new Hashtable();
            using (WebClient client = new WebClient())
            {
                foreach (string ligne in client.DownloadString(url).Split('\n'))
                {
                    int egal = ligne.IndexOf('=');
                    if (egal > 0)
                        InfosPMSI[ligne.Substring(0, egal).Trim()] = ligne.Substring(egal + 1).Trim();
                }
            }
            SignatureArchive = InfosPMSI[enumValeurCle.SIGNATURE_ARCHIVE.ToString()] as string;
        }
    }
}
