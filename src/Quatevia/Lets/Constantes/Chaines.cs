using System.Resources;

namespace Quatevia.Lets.Constantes
{
    /// <summary>
    /// Reads the program's strings (Chaines.resx) by their key.
    /// </summary>
    public static class Chaines
    {
        private static readonly ResourceManager ressources = new ResourceManager(typeof(Chaines));

        public static string LisRessourceString(string cle)
        {
            return ressources.GetString(cle);
        }
    }
}
