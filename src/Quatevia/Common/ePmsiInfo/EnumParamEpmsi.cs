namespace Quatevia.Common.ePmsiInfo
{
    /// <summary>
    /// Values of the e-PMSI query parameters.
    /// </summary>
    public class EnumParamEpmsi
    {
        public enum ChampPMSI { MCO }

        public enum StatutEtab { PSPH }

        public enum TypeFichier { RSS }
    }
}
