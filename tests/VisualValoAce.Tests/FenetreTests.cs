/*
 * Drives the frmLotas window through its named controls: start-up from the saved Settings, the
 * default-folder box and the browse buttons, saving the settings on each way of closing, the help
 * menu and the Valider button. Ouvrir opens the window, Champ finds a control by name, and
 * Messages collects the message boxes that an action raises. Each test instance gets a fresh
 * temporary folder, used as both the input folder and the output folder. After a run, the tests
 * read TRACE_VisualValoAce.log in that folder for the NOK result. Settings.Default is shared
 * process state, so tests write it before Ouvrir and reload it to check what was saved.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Quatevia.Lets.Metier;
using Quatevia.Lotas;
using VisualValoAce.Properties;
using Xunit;
using static VisualValoAce.Tests.Fenetre;

namespace VisualValoAce.Tests
{
    /// <summary>
    /// The window's jobs, through frmLotas as the program starts it.
    /// </summary>
    public class FenetreTests : IDisposable
    {
        /// <summary>
        /// Every run that gets past the field checks is expected to show this text in its single
        /// message box.
        /// </summary>
        private const string ChaineCachee = "ne fait pas partie de ces sources";

        /// <summary>
        /// The Guid in N format makes the folder name unique to each test instance, so repeated or
        /// parallel runs never share files.
        /// </summary>
        private readonly string dossier = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fenetre-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly string trace;
        /// <summary>
        /// This file sits beside the program and only the first-run test writes it. Dispose deletes
        /// it after every test so no later test finds it left over.
        /// </summary>
        private readonly string soumission = Path.Combine(Application.StartupPath, "SOUMISSION_FINESS");

        public FenetreTests()
        {
            // Set here rather than inline because it is built from the folder field.
            trace = Path.Combine(dossier, "TRACE_VisualValoAce.log");
        }

        public void Dispose()
        {
            File.Delete(soumission);
            // The recursive delete also removes whatever the run wrote into the folder.
            Directory.Delete(dossier, true);
        }

        /// <summary>Fills the window and runs the big button; returns the message boxes shown.</summary>
        private string[] Valoriser(string finess, string periode)
        {
            // The old trace is removed first so that any NOK line read afterwards can only come
            // from this run; the empty-field test relies on this for its second call.
            File.Delete(trace);
            frmLotas fenetre = Ouvrir();
            Champ<TextBox>(fenetre, "txtFINESS").Text = finess;
            ComboBox periodes = Champ<ComboBox>(fenetre, "cboPeriode");
            // When no entry matches, as for the empty period, FindStringExact returns -1 and the
            // selection is cleared, which leads to the missing-period message.
            periodes.SelectedIndex = periodes.FindStringExact(periode);
            Champ<TextBox>(fenetre, "txtRepSortieDestination").Text = dossier;
            // PerformClick raises the button's Click as a user would, and the boxes it shows are
            // captured as its result.
            string[] messages = Messages(() => Champ<Button>(fenetre, "btnValider").PerformClick()).ToArray();
            fenetre.Dispose();
            return messages;
        }

        [Fact]
        public void The_window_starts_with_its_title_and_the_saved_settings()
        {
            // The settings are written before Ouvrir because the window reads them when it opens.
            Settings.Default.FINESS = "123456789";
            Settings.Default.UseDefaultDir = false;
            Settings.Default.RepSauvAnonymiser = dossier;
            // This folder is never created, so it checks that a saved output folder that has
            // vanished is dropped.
            Settings.Default.RepSauvSortie = Path.Combine(dossier, "disparu");
            Settings.Default.UseDefautPeriode = "2019S2";

            frmLotas fenetre = Ouvrir();

            // The title carries the version of the program's assembly, not the version of the
            // tests.
            Assert.Equal("VisualValoAce version " + typeof(frmLotas).Assembly.GetName().Version, fenetre.Text);
            Assert.Equal("123456789", Champ<TextBox>(fenetre, "txtFINESS").Text);
            Assert.False(Champ<CheckBox>(fenetre, "chkRepertoireParDefaut").Checked);
            Assert.Equal(dossier, Champ<TextBox>(fenetre, "txtRepAnonymiser").Text);
            // a saved folder that no longer exists does not come back
            Assert.Equal("", Champ<TextBox>(fenetre, "txtRepSortieDestination").Text);
            Assert.Equal("2019S2", Champ<ComboBox>(fenetre, "cboPeriode").Text);
            fenetre.Dispose();
        }

        [Fact]
        public void The_folder_box_follows_the_default_folder_box_and_the_browse_buttons_fill_the_folders()
        {
            frmLotas fenetre = Ouvrir();
            CheckBox parDefaut = Champ<CheckBox>(fenetre, "chkRepertoireParDefaut");
            TextBox repertoire = Champ<TextBox>(fenetre, "txtRepAnonymiser");
            Button parcourir = Champ<Button>(fenetre, "btnRepAnonymiserChoisirDataDir");

            // Checking the default box disables both the folder box and its browse button, and
            // unchecking it enables them again.
            parDefaut.Checked = true;
            Assert.False(repertoire.Enabled || parcourir.Enabled);
            parDefaut.Checked = false;
            Assert.True(repertoire.Enabled && parcourir.Enabled);

            // Both browse buttons fill their boxes from this one preset path on the shared dialog.
            Champ<FolderBrowserDialog>(fenetre, "folderBrowserDialog").SelectedPath = dossier;
            Messages(() => parcourir.PerformClick());
            Messages(() => Champ<Button>(fenetre, "btnRepSortieChoisirDataDir").PerformClick());
            Assert.Equal(dossier, repertoire.Text);
            Assert.Equal(dossier, Champ<TextBox>(fenetre, "txtRepSortieDestination").Text);

            // OnMouseHover is protected, so reflection raises it to make the window set the
            // tooltip to the box's path.
            typeof(Control).GetMethod("OnMouseHover", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(repertoire, new object[] { EventArgs.Empty });
            Assert.Equal(dossier, Champ<ToolTip>(fenetre, "toolTip").GetToolTip(repertoire));
            fenetre.Dispose();
        }

        [Fact]
        public void Closing_the_window_saves_its_settings_for_the_next_start()
        {
            // The three ways to close the window are tried in turn; the third entry is only a
            // label, since that path calls Close as the window's close box does.
            string[] fermetures = { "mnuQuitter", "btnAnnuler", "case de fermeture" };
            for (int i = 0; i < fermetures.Length; i++)
            {
                frmLotas fenetre = Ouvrir();
                // Each pass saves a different FINESS and period index, so a value left from an
                // earlier pass cannot satisfy the checks.
                Champ<TextBox>(fenetre, "txtFINESS").Text = "12345678" + i;
                Champ<CheckBox>(fenetre, "chkRepertoireParDefaut").Checked = false;
                Champ<TextBox>(fenetre, "txtRepAnonymiser").Text = dossier;
                Champ<TextBox>(fenetre, "txtRepSortieDestination").Text = dossier;
                // Using index i needs at least three entries in the period combo.
                Champ<ComboBox>(fenetre, "cboPeriode").SelectedIndex = i;
                if (i == 0)
                    Champ<ToolStripMenuItem>(fenetre, fermetures[i]).PerformClick();
                else if (i == 1)
                    Champ<Button>(fenetre, fermetures[i]).PerformClick();
                else
                    fenetre.Close();
                // Every closing path must dispose the window; the assertion message names the path
                // that failed.
                Assert.True(fenetre.IsDisposed, fermetures[i]);

                // Reload rereads the stored settings and drops the in-memory values, so the next
                // window proves the settings were saved and not only held.
                Settings.Default.Reload();
                frmLotas suivante = Ouvrir();
                Assert.Equal("12345678" + i, Champ<TextBox>(suivante, "txtFINESS").Text);
                Assert.False(Champ<CheckBox>(suivante, "chkRepertoireParDefaut").Checked);
                Assert.Equal(dossier, Champ<TextBox>(suivante, "txtRepAnonymiser").Text);
                Assert.Equal(dossier, Champ<TextBox>(suivante, "txtRepSortieDestination").Text);
                Assert.Equal(i, Champ<ComboBox>(suivante, "cboPeriode").SelectedIndex);
                suivante.Dispose();
            }
        }

        [Fact]
        public void Help_opens_the_manual_beside_the_program()
        {
            // The manual is copied from the test output folder to beside the program, where Help
            // opens it. The finally block removes the copy even when an assertion fails.
            string manuel = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VisualValoAce.pdf");
            string aCote = Path.Combine(Application.StartupPath, "VisualValoAce.pdf");
            File.Copy(manuel, aCote, true);
            try
            {
                frmLotas fenetre = Ouvrir();
                string[] messages = Messages(() => Champ<ToolStripMenuItem>(fenetre, "mnuApropos").PerformClick()).ToArray();
                fenetre.Dispose();

                // Mono runs a document instead of handing it to a viewer, so opening it fails and
                // the code's error box shows.
                Assert.Equal(new[] { "Attention | Error:    Problèmes lors de l'ouverture de VisualValoAce.pdf" }, messages);
            }
            finally
            {
                File.Delete(aCote);
            }
        }

        [Fact]
        public void A_run_with_an_empty_field_shows_its_message_and_traces_NOK()
        {
            // An empty FINESS, and then an empty period, each stop the run with their own box and
            // still write NOK to the trace.
            Assert.Equal(new[] { "Valorisation - Anonymisation | Le numéro de FINESS à 9 chiffres est manquant." }, Valoriser("", "2019S1"));
            Assert.Contains("Période exécutée : NOK", File.ReadAllText(trace));
            Assert.Equal(new[] { "Valorisation - Anonymisation | La période est manquante." }, Valoriser("123456789", ""));
            Assert.Contains("Période exécutée : NOK", File.ReadAllText(trace));
        }

        [Fact]
        public void A_run_of_a_semester_or_a_year_goes_past_the_checks_to_the_hidden_strings()
        {
            // A semester and a whole year both pass the checks and reach the same single box.
            foreach (string periode in new[] { "2019S1", "2019" })
            {
                string[] messages = Valoriser("123456789", periode);

                Assert.Single(messages);
                Assert.Contains(ChaineCachee, messages[0]);
                // Even a run that passes the checks leaves NOK in the trace.
                Assert.Contains("Période exécutée : NOK", File.ReadAllText(trace));
            }
        }

        [Fact]
        public void A_first_run_copies_the_FINESS_file_and_maps_the_FINESS_to_its_code()
        {
            // Removing the per-user Valorisation_Visual folder under ApplicationData makes this
            // run a first run.
            string valorisation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QUATEVIA", "Valorisation_Visual");
            if (Directory.Exists(valorisation))
                Directory.Delete(valorisation, true);
            // This line maps FINESS 123456789 to code 987654321, in the semicolon form that the
            // Moteur test also uses.
            File.WriteAllLines(soumission, new[] { "123456789;987654321" });

            string[] messages = Valoriser("123456789", "2019S2");

            // These are read from the static Moteur state that the window run leaves behind, so
            // they show the mapping the run made.
            Assert.True(Moteur.boolPbFINESS);
            Assert.Equal("987654321", Moteur.PmsiCode);
            Assert.Single(messages);
            Assert.Contains(ChaineCachee, messages[0]);
        }
    }
}
