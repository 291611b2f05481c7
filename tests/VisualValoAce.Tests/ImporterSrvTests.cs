/*
 * Tests ImporterSrv.RecupereFichierValiderEPmsi against a local server. Each test instance starts
 * python3 running epmsi_stub.py, which serves a fresh transmis folder on the port of the UrlEPmsi
 * setting. The constructor waits until that port accepts connections before any test runs.
 * Transmettre writes an archive into transmis and, by default, an identical copy into sauvegarde,
 * the backup folder passed to the lookup. Dispose stops the process and removes both folders.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using VisuValoConsole;
using Xunit;

namespace VisualValoAce.Tests
{
    /// <summary>
    /// The lookup of the validated archive, against the e-PMSI stand-in started on the port of the
    /// UrlEPmsi setting and serving the folder "transmis".
    /// </summary>
    public class ImporterSrvTests : IDisposable
    {
        private readonly string racine = Path.Combine(Path.GetTempPath(), "importersrv-" + Guid.NewGuid().ToString("N"));
        private readonly string transmis;
        private readonly string sauvegarde;
        private readonly Process plateforme;

        public ImporterSrvTests()
        {
            transmis = Directory.CreateDirectory(Path.Combine(racine, "transmis")).FullName;
            sauvegarde = Directory.CreateDirectory(Path.Combine(racine, "sauvegarde")).FullName;
            int port = new Uri(ConfigurationManager.AppSettings["UrlEPmsi"]).Port;
            // UseShellExecute false starts python3 directly from PATH, and the working directory
            // is the test output folder, so the relative script name resolves there.
            plateforme = Process.Start(new ProcessStartInfo("python3", string.Format("epmsi_stub.py \"{0}\" {1}", transmis, port))
            {
                UseShellExecute = false,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            });
            // This polls at most 101 times, 100 ms apart, which is about ten seconds. Once essai
            // reaches 100 the exception filter fails, the SocketException escapes the constructor,
            // and the test fails.
            for (int essai = 0; ; essai++)
            {
                try
                {
                    // A successful connect means the server is listening, so the client is closed
                    // at once and break leaves the loop.
                    using (new TcpClient("127.0.0.1", port))
                        break;
                }
                catch (SocketException) when (essai < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            // WaitForExit follows Kill so the process has ended before its folder is deleted.
            plateforme.Kill();
            plateforme.WaitForExit();
            Directory.Delete(racine, true);
        }

        private void Transmettre(string nom, string contenu, bool sauvegarder = true)
        {
            File.WriteAllText(Path.Combine(transmis, nom), contenu);
            if (sauvegarder)
                File.WriteAllText(Path.Combine(sauvegarde, nom), contenu);
        }

        [Fact]
        public void The_backup_of_the_validated_version_is_found()
        {
            // These are two versions for period 1. The lookup should pick version 2 and return its
            // backup path without the .zip extension.
            Transmettre("123456789.2019.1.1.zip", "version 1");
            Transmettre("123456789.2019.1.2.zip", "version 2");

            string chemin = new ImporterSrv().RecupereFichierValiderEPmsi("123456789", "2019", "1", sauvegarde);

            Assert.Equal(Path.Combine(sauvegarde, "123456789.2019.1.2"), chemin);
        }

        [Fact]
        public void Without_a_matching_validated_backup_there_is_no_file()
        {
            Transmettre("123456789.2019.1.1.zip", "version 1");
            // Version 2 is sent without a backup copy, and the next line writes a backup with
            // different content, so no backup matches the sent archive.
            Transmettre("123456789.2019.1.2.zip", "version 2", false);
            File.WriteAllText(Path.Combine(sauvegarde, "123456789.2019.1.2.zip"), "version 2 changée");
            ImporterSrv importer = new ImporterSrv();

            // no transmission for that period
            Assert.Null(importer.RecupereFichierValiderEPmsi("123456789", "2019", "2", sauvegarde));
            // the backup of the validated version is not the archive that was transmitted
            Assert.Null(importer.RecupereFichierValiderEPmsi("123456789", "2019", "1", sauvegarde));
            // A year that is not a number throws FormatException instead of returning null.
            Assert.Throws<FormatException>(() => importer.RecupereFichierValiderEPmsi("123456789", "20X9", "1", sauvegarde));
        }
    }
}
