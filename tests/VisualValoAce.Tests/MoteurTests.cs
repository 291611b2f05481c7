/*
 * Checks Moteur.CalculeFiness, which reads the file named by the static FicFINESS and sets the
 * static PmsiCode to the code of the given FINESS, or shows a warning and sets it to null. Each
 * instance uses its own temporary file and deletes it in Dispose.
 */
using System;
using System.IO;
using Quatevia.Lets.Metier;
using Xunit;
using static VisualValoAce.Tests.Fenetre;

namespace VisualValoAce.Tests
{
    public class MoteurTests : IDisposable
    {
        private readonly string fichier = Path.Combine(Path.GetTempPath(), "finess-" + Guid.NewGuid().ToString("N") + ".dat");

        public void Dispose()
        {
            File.Delete(fichier);
        }

        [Fact]
        public void CalculeFiness_maps_a_known_FINESS_and_warns_on_an_unknown_one_or_a_missing_file()
        {
            Moteur.FicFINESS = fichier;
            // For 111111111 the first line wins: the space-separated 222222222 is taken over the
            // later 333333333.
            File.WriteAllLines(fichier, new[] { "123456789;987654321", "111111111 222222222", "111111111;333333333" });
            string[] avertissement = { "Calcul du code FINESS | Le FINESS saisi est introuvable dans le fichier des FINESS " + fichier
                + " : le code correspondant au FINESS ne peut pas être calculé.\nVérifiez que ce fichier existe et qu'il contient le FINESS saisi." };

            Assert.Empty(Messages(() => Moteur.CalculeFiness("111111111")));
            Assert.Equal("222222222", Moteur.PmsiCode);

            // the code of the earlier number is not kept for the new one
            Assert.Equal(avertissement, Messages(() => Moteur.CalculeFiness("999999999")));
            Assert.Null(Moteur.PmsiCode);

            Assert.Empty(Messages(() => Moteur.CalculeFiness("123456789")));
            // After the file is deleted, a FINESS that mapped before fails with the same warning,
            // so a missing file and an unknown FINESS give one message.
            File.Delete(fichier);
            Assert.Equal(avertissement, Messages(() => Moteur.CalculeFiness("123456789")));
            Assert.Null(Moteur.PmsiCode);
        }
    }
}
