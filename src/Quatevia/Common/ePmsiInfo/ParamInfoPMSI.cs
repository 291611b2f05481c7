namespace Quatevia.Common.ePmsiInfo
{
    /// <summary>
    /// What is asked of the e-PMSI platform: the establishment, the period and the kind of
    /// transmission.
    /// </summary>
    public class ParamInfoPMSI
    {
        public string Finess { get; set; }

        public int Annee { get; set; }

        public int Periode { get; set; }

        public EnumParamEpmsi.ChampPMSI ChampDuPMSI { get; set; }

        public EnumParamEpmsi.StatutEtab StatutEtablissement { get; set; }

        public EnumParamEpmsi.TypeFichier TypeFichier { get; set; }
    }
}
