/*
 * Windows form that takes a FINESS number, a period and two folders, then runs a valuation. It
 * prepares a working folder under the user's application data and hands the validated inputs to
 * Traiter. Traiter calls InitialiserBase, ImporterCorresp and GenererResultat in that order, then
 * Nettoyer in every case. Moteur's static FicFINESS and boolPbFINESS are set before Traiter runs,
 * and they decide whether the typed FINESS or Moteur.PmsiCode names the result archive. Inputs
 * persist through Settings.Default: they are loaded on Load and saved on each run and on closing.
 * Each run ends by writing a trace log to the output folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using QUATEVIA.API.PP.Commun.Utils;
using Quatevia.Common.ePmsiInfo;
using Quatevia.Lets.Metier;
using Quatevia.Pmsi.Lamda.Donnees;
using ArchiveImport;
using VisualValoAce;
using VisualValoAce.Properties;

namespace Quatevia.Lotas
{
  public class frmLotas : Form
  {
    /// <summary>
    /// Both folder-picking buttons share this dialog; each click shows it modally and copies
    /// SelectedPath only on OK.
    /// </summary>
    private FolderBrowserDialog folderBrowserDialog;
    private ToolStripMenuItem mnuFichierOld;
    private ToolStripMenuItem mnuQuitterOld;
    private ToolStripMenuItem mnuAideMenuOld;
    private ToolStripMenuItem mnuAproposDeOld;
    private ToolStripMenuItem mnuAideUtilisation;
    private ToolStripMenuItem mnuOucontarMenu;
    private ToolStripMenuItem mnuOuContar;
    private GroupBox grpIdentification;
    private Label lblFiness;
    private TextBox txtFINESS;
    private Button btnAnnuler;
    private Button btnValider;
    private GroupBox gpValider;
    private ToolStripMenuItem mnuFichier2;
    private ToolStripMenuItem mnuFermer2;
    private ToolStripMenuItem mnuOucontarMenu2;
    private ToolStripMenuItem mnuOuContar2;
    private ToolStripMenuItem mnuAide2;
    private ToolStripMenuItem mnuAproposDe2;
    private ToolStripMenuItem mnuAideEnLigne2;
    private ToolStripMenuItem mnuFichier3;
    private ToolStripMenuItem mnuFermer3;
    private ToolStripMenuItem mnuWebVisual;
    private ToolStripMenuItem mnuAfficherSiteWebVisual;
    private ToolStripMenuItem mnuAide3;
    private ToolStripMenuItem mnuAproposDe3;
    private ToolStripMenuItem mnuAideEnLigne3;
    private MenuStrip mnuPrincipal;
    private ToolStripMenuItem mnuFichier;
    private ToolStripMenuItem mnuQuitter;
    private ToolStripMenuItem mnuAide;
    private ToolStripMenuItem mnuApropos;
    /// <summary>
    /// Each entry is either a bare four-digit year or a year followed by S and a semester digit.
    /// btnValider_Click tells them apart by a length of 4 or 6.
    /// </summary>
    private ComboBox cboPeriode;
    private IContainer components;
    private ToolTip toolTip;
    private GroupBox grpChemins;
    private Button btnRepAnonymiserChoisirDataDir;
    private TextBox txtRepAnonymiser;
    private CheckBox chkRepertoireParDefaut;
    private Label lblMessage;
    private Label lblRepSortieDestination;
    private TextBox txtRepSortieDestination;
    private Button btnRepSortieChoisirDataDir;
    private Archive archive;
    private Label lblPeriode;

    /// <summary>
    /// The designer container owns the tooltip and is disposed only on an explicit dispose; Form
    /// then releases the controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Of all the menu items built here, only mnuFichier and mnuAide are added to mnuPrincipal, the
    /// form's strip. Quitter and the Fermer items route to mnuQuitter_Click, and the help and A
    /// Propos items route to mnuAide_Click.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof (frmLotas));
      this.folderBrowserDialog = new FolderBrowserDialog();
      this.mnuFichierOld = new ToolStripMenuItem();
      this.mnuQuitterOld = new ToolStripMenuItem();
      this.mnuOucontarMenu = new ToolStripMenuItem();
      this.mnuOuContar = new ToolStripMenuItem();
      this.mnuAideMenuOld = new ToolStripMenuItem();
      this.mnuAproposDeOld = new ToolStripMenuItem();
      this.mnuAideUtilisation = new ToolStripMenuItem();
      this.grpIdentification = new GroupBox();
      this.txtFINESS = new TextBox();
      this.lblFiness = new Label();
      this.cboPeriode = new ComboBox();
      this.btnAnnuler = new Button();
      this.btnValider = new Button();
      this.gpValider = new GroupBox();
      this.mnuFichier2 = new ToolStripMenuItem();
      this.mnuFermer2 = new ToolStripMenuItem();
      this.mnuOucontarMenu2 = new ToolStripMenuItem();
      this.mnuOuContar2 = new ToolStripMenuItem();
      this.mnuAide2 = new ToolStripMenuItem();
      this.mnuAproposDe2 = new ToolStripMenuItem();
      this.mnuAideEnLigne2 = new ToolStripMenuItem();
      this.mnuFichier3 = new ToolStripMenuItem();
      this.mnuFermer3 = new ToolStripMenuItem();
      this.mnuWebVisual = new ToolStripMenuItem();
      this.mnuAfficherSiteWebVisual = new ToolStripMenuItem();
      this.mnuAide3 = new ToolStripMenuItem();
      this.mnuAproposDe3 = new ToolStripMenuItem();
      this.mnuAideEnLigne3 = new ToolStripMenuItem();
      this.mnuPrincipal = new MenuStrip();
      this.mnuFichier = new ToolStripMenuItem();
      this.mnuQuitter = new ToolStripMenuItem();
      this.mnuAide = new ToolStripMenuItem();
      this.mnuApropos = new ToolStripMenuItem();
      this.toolTip = new ToolTip(this.components);
      this.grpChemins = new GroupBox();
      this.btnRepAnonymiserChoisirDataDir = new Button();
      this.txtRepAnonymiser = new TextBox();
      this.chkRepertoireParDefaut = new CheckBox();
      this.btnRepSortieChoisirDataDir = new Button();
      this.lblRepSortieDestination = new Label();
      this.txtRepSortieDestination = new TextBox();
      this.lblMessage = new Label();
      this.lblPeriode = new Label();
      this.grpIdentification.SuspendLayout();
      this.gpValider.SuspendLayout();
      this.mnuPrincipal.SuspendLayout();
      this.grpChemins.SuspendLayout();
      this.SuspendLayout();
      this.mnuFichierOld.DropDownItems.AddRange(new ToolStripItem[] { this.mnuQuitterOld });
      this.mnuFichierOld.Name = "mnuFichier";
      this.mnuFichierOld.Size = new Size(50, 20);
      this.mnuFichierOld.Text = "&Fichier";
      this.mnuQuitterOld.Name = "mnuQuitter";
      this.mnuQuitterOld.Size = new Size(119, 22);
      this.mnuQuitterOld.Text = "Q&uitter";
      this.mnuQuitterOld.Click += new EventHandler(this.mnuQuitter_Click);
      this.mnuOucontarMenu.DropDownItems.AddRange(new ToolStripItem[] { this.mnuOuContar });
      this.mnuOucontarMenu.Name = "mnuOucontarMenu";
      this.mnuOucontarMenu.Size = new Size(81, 20);
      this.mnuOucontarMenu.Text = "&Où Contar";
      this.mnuOuContar.Name = "mnuOuContar";
      this.mnuOuContar.Size = new Size(247, 22);
      this.mnuOuContar.Text = "Où se procurer l'exécutable Contar";
      this.mnuAideMenuOld.DropDownItems.AddRange(new ToolStripItem[] { this.mnuAproposDeOld, this.mnuAideUtilisation });
      this.mnuAideMenuOld.Name = "mnuaide";
      this.mnuAideMenuOld.Size = new Size(24, 20);
      this.mnuAideMenuOld.Text = "&?";
      this.mnuAproposDeOld.Name = "mnuAproposDe";
      this.mnuAproposDeOld.Size = new Size(169, 22);
      this.mnuAideUtilisation.Name = "mnuAide";
      this.mnuAideUtilisation.Size = new Size(169, 22);
      this.mnuAideUtilisation.Text = "&Aide d'utilisation";
      this.mnuAideUtilisation.Click += new EventHandler(this.mnuAide_Click);
      this.grpIdentification.Controls.Add(this.txtFINESS);
      this.grpIdentification.Controls.Add(this.lblFiness);
      this.grpIdentification.Location = new Point(12, 34);
      this.grpIdentification.Name = "grpIdentification";
      this.grpIdentification.Size = new Size(167, 78);
      this.grpIdentification.TabIndex = 1;
      this.grpIdentification.TabStop = false;
      this.grpIdentification.Text = "Identification";
      this.txtFINESS.BorderStyle = BorderStyle.FixedSingle;
      this.txtFINESS.Location = new Point(68, 20);
      this.txtFINESS.MaxLength = 9;
      this.txtFINESS.Name = "txtFINESS";
      this.txtFINESS.Size = new Size(84, 20);
      this.txtFINESS.TabIndex = 1;
      this.lblFiness.AutoSize = true;
      this.lblFiness.Location = new Point(7, 24);
      this.lblFiness.Name = "label1";
      this.lblFiness.Size = new Size(54, 13);
      this.lblFiness.TabIndex = 0;
      this.lblFiness.Text = "FINESS : ";
      this.cboPeriode.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cboPeriode.FlatStyle = FlatStyle.Flat;
      this.cboPeriode.FormattingEnabled = true;
      this.cboPeriode.ImeMode = ImeMode.NoControl;
      this.cboPeriode.Items.AddRange(new object[]
      {
        "2017",
        "2017S1",
        "2017S2",
        "2018",
        "2018S1",
        "2018S2",
        "2019",
        "2019S1",
        "2019S2",
        "2020",
        "2020S1",
        "2020S2",
        "2021"
      });
      this.cboPeriode.Location = new Point(12, 135);
      this.cboPeriode.Name = "cboPeriode";
      this.cboPeriode.Size = new Size(167, 21);
      this.cboPeriode.TabIndex = 3;
      this.btnAnnuler.FlatStyle = FlatStyle.Flat;
      this.btnAnnuler.ImageAlign = ContentAlignment.MiddleLeft;
      this.btnAnnuler.Location = new Point(523, 224);
      this.btnAnnuler.Name = "btnAnnuler";
      this.btnAnnuler.Size = new Size(110, 23);
      this.btnAnnuler.TabIndex = 7;
      this.btnAnnuler.Text = "Annuler";
      this.btnAnnuler.UseVisualStyleBackColor = true;
      this.btnAnnuler.Click += new EventHandler(this.btnAnnuler_Click);
      this.btnValider.FlatStyle = FlatStyle.Flat;
      this.btnValider.ImageAlign = ContentAlignment.MiddleLeft;
      this.btnValider.Location = new Point(6, 19);
      this.btnValider.Name = "btnValider";
      this.btnValider.Size = new Size(605, 23);
      this.btnValider.TabIndex = 6;
      this.btnValider.Text = "VALORISATION ET GENERATION DES FICHIERS SOUMISSION ANNUELS";
      this.btnValider.UseVisualStyleBackColor = true;
      this.btnValider.Click += new EventHandler(this.btnValider_Click);
      this.gpValider.Controls.Add(this.btnValider);
      this.gpValider.Location = new Point(13, 162);
      this.gpValider.Name = "gpValider";
      this.gpValider.Size = new Size(620, 56);
      this.gpValider.TabIndex = 5;
      this.gpValider.TabStop = false;
      this.mnuFichier2.Name = "mnuFichier";
      this.mnuFichier2.Size = new Size(50, 20);
      this.mnuFichier2.Text = "&Fichier";
      this.mnuFermer2.Name = "ToutCocher";
      this.mnuFermer2.Size = new Size(152, 22);
      this.mnuFermer2.Text = "&Fermer";
      this.mnuFermer2.Click += new EventHandler(this.mnuQuitter_Click);
      this.mnuOucontarMenu2.Name = "mnuOucontarMenu";
      this.mnuOucontarMenu2.Size = new Size(81, 20);
      this.mnuOucontarMenu2.Text = "&Où Contar";
      this.mnuOuContar2.Name = "mnuOuContar";
      this.mnuOuContar2.Size = new Size(247, 22);
      this.mnuOuContar2.Text = "&Où se procurer l'exécutable Contar";
      this.mnuAide2.Name = "mnuAide";
      this.mnuAide2.Size = new Size(24, 20);
      this.mnuAide2.Text = "&?";
      this.mnuAproposDe2.Name = "mnuAproposDe";
      this.mnuAproposDe2.Size = new Size(32, 19);
      this.mnuAideEnLigne2.Name = "mnuAideEnLigne";
      this.mnuAideEnLigne2.Size = new Size(152, 22);
      this.mnuAideEnLigne2.Text = "Aide &En Ligne";
      this.mnuAideEnLigne2.Click += new EventHandler(this.mnuAide_Click);
      this.mnuFichier3.Name = "mnuFichier";
      this.mnuFichier3.Size = new Size(50, 20);
      this.mnuFichier3.Text = "&Fichier";
      this.mnuFermer3.Name = "mnuFermer";
      this.mnuFermer3.Size = new Size(152, 22);
      this.mnuFermer3.Text = "&Fermer";
      this.mnuFermer3.Click += new EventHandler(this.mnuQuitter_Click);
      this.mnuWebVisual.Name = "mnuWebVisual";
      this.mnuWebVisual.Size = new Size(81, 20);
      this.mnuWebVisual.Text = "&Web Visual";
      this.mnuAfficherSiteWebVisual.Name = "mnuAfficherSiteWebVisual";
      this.mnuAfficherSiteWebVisual.Size = new Size(243, 22);
      this.mnuAfficherSiteWebVisual.Text = "Afficher le site web officiel QUATEVIA Visual";
      this.mnuAide3.Name = "mnuAide";
      this.mnuAide3.Size = new Size(24, 20);
      this.mnuAide3.Text = "&?";
      this.mnuAproposDe3.Name = "mnuAproposDe";
      this.mnuAproposDe3.Size = new Size(32, 19);
      this.mnuAideEnLigne3.Name = "mnuAideEnLigne";
      this.mnuAideEnLigne3.Size = new Size(152, 22);
      this.mnuAideEnLigne3.Text = "Aide &En Ligne";
      this.mnuAideEnLigne3.Click += new EventHandler(this.mnuAide_Click);
      this.mnuPrincipal.Items.AddRange(new ToolStripItem[] { this.mnuFichier, this.mnuAide });
      this.mnuPrincipal.Location = new Point(0, 0);
      this.mnuPrincipal.Name = "mnuPrincipal";
      this.mnuPrincipal.Size = new Size(645, 24);
      this.mnuPrincipal.TabIndex = 0;
      this.mnuPrincipal.Text = "menuStrip1";
      this.mnuFichier.DropDownItems.AddRange(new ToolStripItem[] { this.mnuQuitter });
      this.mnuFichier.Name = "mnuFichier";
      this.mnuFichier.Size = new Size(50, 20);
      this.mnuFichier.Text = "&Fichier";
      this.mnuQuitter.Name = "mnuQuitter";
      this.mnuQuitter.Size = new Size(119, 22);
      this.mnuQuitter.Text = "Q&uitter";
      this.mnuQuitter.Click += new EventHandler(this.mnuQuitter_Click);
      this.mnuAide.DropDownItems.AddRange(new ToolStripItem[] { this.mnuApropos });
      this.mnuAide.Name = "mnuAide";
      this.mnuAide.Size = new Size(24, 20);
      this.mnuAide.Text = "&?";
      this.mnuApropos.Name = "mnuApropos";
      this.mnuApropos.Size = new Size(119, 22);
      this.mnuApropos.Text = "&A Propos...";
      this.mnuApropos.Click += new EventHandler(this.mnuAide_Click);
      this.grpChemins.Controls.Add(this.btnRepAnonymiserChoisirDataDir);
      this.grpChemins.Controls.Add(this.txtRepAnonymiser);
      this.grpChemins.Controls.Add(this.chkRepertoireParDefaut);
      this.grpChemins.Location = new Point(185, 34);
      this.grpChemins.Name = "grpChemins";
      this.grpChemins.Size = new Size(448, 78);
      this.grpChemins.TabIndex = 12;
      this.grpChemins.TabStop = false;
      this.grpChemins.Text = "Chemins";
      this.btnRepAnonymiserChoisirDataDir.FlatStyle = FlatStyle.Flat;
      this.btnRepAnonymiserChoisirDataDir.Image = (Image) resources.GetObject("btnRepAnonymiserChoisirDataDir.Image");
      this.btnRepAnonymiserChoisirDataDir.Location = new Point(413, 35);
      this.btnRepAnonymiserChoisirDataDir.Name = "btnRepAnonymiserChoisirDataDir";
      this.btnRepAnonymiserChoisirDataDir.Size = new Size(29, 29);
      this.btnRepAnonymiserChoisirDataDir.TabIndex = 14;
      this.btnRepAnonymiserChoisirDataDir.UseVisualStyleBackColor = true;
      this.btnRepAnonymiserChoisirDataDir.Click += new EventHandler(this.btnRepAnonymiserChoisirDataDir_Click);
      this.txtRepAnonymiser.BorderStyle = BorderStyle.FixedSingle;
      this.txtRepAnonymiser.Location = new Point(6, 41);
      this.txtRepAnonymiser.Name = "txtRepAnonymiser";
      this.txtRepAnonymiser.Size = new Size(401, 20);
      this.txtRepAnonymiser.TabIndex = 13;
      this.txtRepAnonymiser.MouseHover += new EventHandler(this.txtRepAnonymiser_MouseHover);
      this.chkRepertoireParDefaut.AutoSize = true;
      this.chkRepertoireParDefaut.Checked = true;
      this.chkRepertoireParDefaut.CheckState = CheckState.Checked;
      this.chkRepertoireParDefaut.Location = new Point(6, 20);
      this.chkRepertoireParDefaut.Name = "chkRepertoireParDefaut";
      this.chkRepertoireParDefaut.Size = new Size(248, 17);
      this.chkRepertoireParDefaut.TabIndex = 12;
      this.chkRepertoireParDefaut.Text = "Utiliser le répertoire par défaut pour les chemins";
      this.chkRepertoireParDefaut.UseVisualStyleBackColor = true;
      this.chkRepertoireParDefaut.CheckedChanged += new EventHandler(this.chkRepertoireParDefaut_CheckedChanged);
      this.btnRepSortieChoisirDataDir.FlatStyle = FlatStyle.Flat;
      this.btnRepSortieChoisirDataDir.Image = (Image) resources.GetObject("btnRepSortieChoisirDataDir.Image");
      this.btnRepSortieChoisirDataDir.Location = new Point(598, 130);
      this.btnRepSortieChoisirDataDir.Name = "btnRepSortieChoisirDataDir";
      this.btnRepSortieChoisirDataDir.Size = new Size(29, 29);
      this.btnRepSortieChoisirDataDir.TabIndex = 17;
      this.btnRepSortieChoisirDataDir.UseVisualStyleBackColor = true;
      this.btnRepSortieChoisirDataDir.Click += new EventHandler(this.btnRepSortieChoisirDataDir_Click);
      this.lblRepSortieDestination.AutoSize = true;
      this.lblRepSortieDestination.Location = new Point(203, 120);
      this.lblRepSortieDestination.Name = "lblRepSortieDestination";
      this.lblRepSortieDestination.Size = new Size(170, 13);
      this.lblRepSortieDestination.TabIndex = 16;
      this.lblRepSortieDestination.Text = "Répertoire de sortie destination";
      this.txtRepSortieDestination.BorderStyle = BorderStyle.FixedSingle;
      this.txtRepSortieDestination.Location = new Point(191, 136);
      this.txtRepSortieDestination.Name = "txtRepSortieDestination";
      this.txtRepSortieDestination.Size = new Size(401, 20);
      this.txtRepSortieDestination.TabIndex = 15;
      this.lblMessage.AutoSize = true;
      this.lblMessage.BackColor = Color.Orange;
      this.lblMessage.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.lblMessage.ForeColor = Color.White;
      this.lblMessage.Location = new Point(13, 525);
      this.lblMessage.Name = "lblMessage";
      this.lblMessage.Size = new Size(0, 13);
      this.lblMessage.TabIndex = 13;
      this.lblPeriode.AutoSize = true;
      this.lblPeriode.Location = new Point(19, 121);
      this.lblPeriode.Name = "lblPeriode";
      this.lblPeriode.Size = new Size(52, 13);
      this.lblPeriode.TabIndex = 18;
      this.lblPeriode.Text = "Période : ";
      this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.BackColor = Color.AliceBlue;
      this.ClientSize = new Size(645, 256);
      this.Controls.Add(this.lblPeriode);
      this.Controls.Add(this.cboPeriode);
      this.Controls.Add(this.btnRepSortieChoisirDataDir);
      this.Controls.Add(this.lblMessage);
      this.Controls.Add(this.btnAnnuler);
      this.Controls.Add(this.lblRepSortieDestination);
      this.Controls.Add(this.grpChemins);
      this.Controls.Add(this.gpValider);
      this.Controls.Add(this.txtRepSortieDestination);
      this.Controls.Add(this.grpIdentification);
      this.Controls.Add(this.mnuPrincipal);
      this.FormBorderStyle = FormBorderStyle.FixedSingle;
      this.Icon = (Icon) resources.GetObject("$this.Icon");
      this.MainMenuStrip = this.mnuPrincipal;
      this.MaximizeBox = false;
      this.Name = "frmLotas";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "frmVisualValoAce";
      this.FormClosing += new FormClosingEventHandler(this.frmLotas_FormClosing);
      this.Load += new EventHandler(this.frmLotas_Load);
      this.grpIdentification.ResumeLayout(false);
      this.grpIdentification.PerformLayout();
      this.gpValider.ResumeLayout(false);
      this.mnuPrincipal.ResumeLayout(false);
      this.mnuPrincipal.PerformLayout();
      this.grpChemins.ResumeLayout(false);
      this.grpChemins.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    public frmLotas()
    {
      // The archive is created before InitializeComponent, so it already exists when control
      // events can fire.
      this.archive = new Archive();
      this.InitializeComponent();
    }

    private void frmLotas_Load(object sender, EventArgs e)
    {
      // The default manuals folder is filled in first. ChargerParametres then replaces it with the
      // saved folder if that folder still exists, and it may also change the checkbox state.
      this.Text = this.RenvoiTitreFenetre();
      if (this.chkRepertoireParDefaut.Checked)
        this.txtRepAnonymiser.Text = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\QUATEVIA\\Manuels_Visual";
      this.ChargerParametres();
    }

    private void mnuQuitter_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void mnuAide_Click(object sender, EventArgs e)
    {
      try
      {
        // A missing PDF is ignored silently; the warning appears only if launching the associated
        // viewer throws.
        if (File.Exists(Application.StartupPath + "\\VisualValoAce.pdf"))
          Process.Start(Application.StartupPath + "\\VisualValoAce.pdf");
      }
      catch
      {
        MessageBox.Show("Error:    Problèmes lors de l'ouverture de VisualValoAce.pdf", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
    }

    private void btnRepAnonymiserChoisirDataDir_Click(object sender, EventArgs e)
    {
      if (this.folderBrowserDialog.ShowDialog(this) != DialogResult.OK)
        return;
      this.txtRepAnonymiser.Text = this.folderBrowserDialog.SelectedPath;
    }

    private void btnValider_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      DateTime debut = DateTime.Now;
      bool traitementOk = false;
      string repAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
      string repValorisation = repAppData + "\\QUATEVIA\\Valorisation_Visual";
      if (!repValorisation.EndsWith("\\"))
        repValorisation += "\\";
      string ficSoumission = Application.StartupPath + "\\SOUMISSION_FINESS";
      // Builds a path inside the valuation folder from the file name after the last backslash. For
      // example, the startup file "SOUMISSION_FINESS" becomes
      // "...\QUATEVIA\Valorisation_Visual\SOUMISSION_FINESS.dat".
      Moteur.FicFINESS = repValorisation + ficSoumission.Substring(ficSoumission.LastIndexOf("\\")).Replace("\\", "") + ".dat";
      // boolPbFINESS stays false unless a SOUMISSION_FINESS file sits beside the executable. When
      // it is true, GenererResultat and Nettoyer name the archive by Moteur.PmsiCode instead of
      // the typed FINESS.
      Moteur.boolPbFINESS = false;
      if (File.Exists(ficSoumission))
      {
        Moteur.boolPbFINESS = true;
        if (File.Exists(Moteur.FicFINESS))
          File.Delete(Moteur.FicFINESS);
        // File.Copy does not create missing folders, so the folder is created first. An existing
        // copy is deleted first because File.Copy without overwrite fails on an existing target.
        Directory.CreateDirectory(repValorisation);
        File.Copy(ficSoumission, Moteur.FicFINESS);
        // This step runs before the try, so an exception from the copy or from CalculeFiness skips
        // both the message box and the trace log.
        Moteur.CalculeFiness(this.txtFINESS.Text);
      }
      try
      {
        try
        {
          if (this.chkRepertoireParDefaut.Checked)
            this.txtRepAnonymiser.Text = repAppData + "\\QUATEVIA\\Manuels_Visual";
          // Settings are saved before validation, so a run rejected for a missing field still
          // keeps the values the user entered.
          this.SauverParametres();
          // This removes the valuation folder with everything in it. The CreateDirectory call
          // below recreates it as the parent of MyTempDirectory.
          if (Directory.Exists(repValorisation))
          {
            foreach (string file in Directory.GetFiles(repValorisation))
              File.Delete(file);
            Directory.Delete(repValorisation, true);
          }
          else
            Directory.CreateDirectory(repValorisation);
          if (!Directory.Exists(repValorisation + "\\MyTempDirectory"))
            Directory.CreateDirectory(repValorisation + "\\MyTempDirectory");
          // Fields are checked only for emptiness, in this order. The first missing field ends the
          // run through the catch below, with its message shown.
          if (this.txtFINESS.Text == "")
            throw new Exception("Le numéro de FINESS à 9 chiffres est manquant.");
          if (this.cboPeriode.Text == "")
            throw new Exception("La période est manquante.");
          if (this.txtRepSortieDestination.Text == "")
            throw new Exception("Le répertoire de destination des résultats est manquant.");
          // The year is always the first four characters: both "2019" and "2019S2" give "2019".
          string annee = this.cboPeriode.Text.Substring(0, 4);
          string semestre;
          // "2019S1" gives semester 1; a bare year stands for the whole year, period 12.
          if (this.cboPeriode.Text.Length == 6)
            semestre = this.cboPeriode.Text.Substring(5, 1);
          else
            semestre = "12";
          // Both the working folder and the temp folder lie under repValorisation. The manuals
          // folder becomes the importer's backup folder.
          Traiter(this.txtFINESS.Text, annee, semestre, this.txtRepAnonymiser.Text, repValorisation, repValorisation + "\\MyTempDirectory", this.txtRepSortieDestination.Text);
          traitementOk = true;
        }
        catch (Exception ex)
        {
          // Any failure, including the validation messages above, is shown here and leaves
          // traitementOk false, so the log records NOK.
          MessageBox.Show(ex.Message, "Valorisation - Anonymisation", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
      }
      finally
      {
        this.Cursor = Cursors.Default;
        DateTime fin = DateTime.Now;
        // The log is written only when the output folder exists, and it is overwritten on each
        // run. Duration parts are not padded: a run of 2 minutes 5 seconds prints as 0:2:5.
        if (Directory.Exists(this.txtRepSortieDestination.Text))
        {
          using (StreamWriter streamWriter = new StreamWriter(this.txtRepSortieDestination.Text + "\\TRACE_VisualValoAce.log", false, Encoding.Default))
          {
            TimeSpan duree = fin.Subtract(debut);
            streamWriter.WriteLine(" ");
            streamWriter.WriteLine("Traitements effectués via l'interface " + Application.ProductName + "- version " + Application.ProductVersion + ":");
            streamWriter.WriteLine("   - FINESS : " + this.txtFINESS.Text);
            streamWriter.WriteLine("   - Période : " + this.cboPeriode.Text);
            streamWriter.WriteLine("   - Date et Heure de début : " + debut.ToShortDateString() + " " + debut.ToShortTimeString());
            streamWriter.WriteLine("   - Temps d'exécution total : " + duree.Hours + ":" + duree.Minutes + ":" + duree.Seconds);
            streamWriter.WriteLine("   - Période exécutée : " + (traitementOk ? "OK" : "NOK"));
            if (traitementOk)
              streamWriter.WriteLine("   - Localisation des résultats : " + this.txtRepSortieDestination.Text);
            streamWriter.WriteLine(" ");
          }
        }
        if (File.Exists(this.txtRepSortieDestination.Text + "\\TRACE_VisualValoAce.log"))
        {
          try
          {
            // The log opens through the shell's file association. A Win32Exception from the launch
            // is swallowed, so the run ends quietly.
            Process.Start(this.txtRepSortieDestination.Text + "\\TRACE_VisualValoAce.log");
          }
          catch (Win32Exception)
          {
          }
        }
      }
    }

    /// <summary>
    /// The saved folders are applied only if they still exist; otherwise the current text stays.
    /// The browse button and the folder box are enabled only when the default-folder option is off,
    /// the same rule chkRepertoireParDefaut_CheckedChanged applies.
    /// </summary>
    private void ChargerParametres()
    {
      this.txtFINESS.Text = Settings.Default.FINESS;
      this.chkRepertoireParDefaut.Checked = Settings.Default.UseDefaultDir;
      if (Directory.Exists(Settings.Default.RepSauvAnonymiser))
        this.txtRepAnonymiser.Text = Settings.Default.RepSauvAnonymiser;
      if (Directory.Exists(Settings.Default.RepSauvSortie))
        this.txtRepSortieDestination.Text = Settings.Default.RepSauvSortie;
      this.btnRepAnonymiserChoisirDataDir.Enabled = !this.chkRepertoireParDefaut.Checked;
      this.cboPeriode.Text = Settings.Default.UseDefautPeriode;
      this.txtRepAnonymiser.Enabled = this.btnRepAnonymiserChoisirDataDir.Enabled;
    }

    /// <summary>
    /// Every input is written back and persisted by Save, whether empty or not yet validated.
    /// </summary>
    private void SauverParametres()
    {
      Settings.Default.FINESS = this.txtFINESS.Text;
      Settings.Default.UseDefaultDir = this.chkRepertoireParDefaut.Checked;
      Settings.Default.RepSauvAnonymiser = this.txtRepAnonymiser.Text;
      Settings.Default.RepSauvSortie = this.txtRepSortieDestination.Text;
      Settings.Default.UseDefautPeriode = this.cboPeriode.Text;
      Settings.Default.Save();
    }

    /// <summary>
    /// Returns true when a FINESS is entered and otherwise throws with the REMPLIR_IDENTIFICATION
    /// message, so a caller must catch rather than test for false.
    /// </summary>
    private bool VerifierIdentification()
    {
      try
      {
        if (string.IsNullOrEmpty(this.txtFINESS.Text))
          throw new Exception(VisualValoAce.Message.REMPLIR_IDENTIFICATION);
        return true;
      }
      catch
      {
        throw;
      }
    }

    public string RenvoiTitreFenetre()
    {
      Assembly executingAssembly = this.GetType().Assembly;
      string productName = Application.ProductName.Trim();
      string version = executingAssembly.GetName().Version.ToString();
      return productName + " version " + version;
    }

    private void btnAnnuler_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// Saving here covers every way of closing: Annuler, the menu or the title bar.
    /// </summary>
    private void frmLotas_FormClosing(object sender, FormClosingEventArgs e)
    {
      this.SauverParametres();
    }

    private void chkRepertoireParDefaut_CheckedChanged(object sender, EventArgs e)
    {
      this.btnRepAnonymiserChoisirDataDir.Enabled = !this.chkRepertoireParDefaut.Checked;
      this.txtRepAnonymiser.Enabled = this.btnRepAnonymiserChoisirDataDir.Enabled;
    }

    private void txtRepAnonymiser_MouseHover(object sender, EventArgs e)
    {
      // The tooltip shows the full path, which may be longer than the box can display.
      this.toolTip.SetToolTip(this.txtRepAnonymiser, this.txtRepAnonymiser.Text);
    }

    private void btnRepSortieChoisirDataDir_Click(object sender, EventArgs e)
    {
      if (this.folderBrowserDialog.ShowDialog(this) != DialogResult.OK)
        return;
      this.txtRepSortieDestination.Text = this.folderBrowserDialog.SelectedPath;
    }

    /// <summary>
    /// This step runs first in Traiter: it sets the working folder to repTemp, recomputes the base
    /// path, and then creates the base.
    /// </summary>
    private static void InitialiserBase(string repTemp)
    {
      try
      {
        paramSQLite.RepTravail = repTemp;
        paramSQLite.RecalculeCheminBase();
        GestionBase.CreationBase();
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Runs the archive importer with repAnonymiser as its backup folder and repTravail as its temp
    /// folder. A false result aborts with an error. Otherwise the CSV is loaded as FichierCorresp:
    /// for FINESS F, year 2019 and semester 1, the file read is
    /// repTravail\F_2019_1_VV\F_2019_1_VV_V.csv.
    /// </summary>
    private static void ImporterCorresp(string finess, string annee, string semestre, string repAnonymiser, string repTravail)
    {
      string nomFichier = string.Format("{0}_{1}_{2}_VV", finess, annee, semestre);
      try
      {
        PmsiArchiveImporter importer = new PmsiArchiveImporter();
        importer.BackupFolder = repAnonymiser;
        importer.TempFolder = repTravail;
        if (!importer.ImportValidatedFile(finess, annee, semestre))
          throw new Exception("La requête de création de la copie de la table CORRESP a echoué, verifiez les requêtes SQL !");
        GestionBase.Import_CORRESP(string.Format("{0}\\{1}\\{1}_V.csv", repTravail, nomFichier), "FichierCorresp");
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Streams the response into repDestination\VisualIPE_V.zip in blocks of 1024 bytes, replacing
    /// any earlier file. Application.DoEvents lets the form repaint before the blocking request.
    /// </summary>
    private static void TelechargerFichier(string url, string repDestination)
    {
      Stream stream = null;
      FileStream fileStream = null;
      BinaryWriter binaryWriter = null;
      try
      {
        Application.DoEvents();
        Uri requestUri = new Uri(url);
        WebRequest webRequest = WebRequest.Create(requestUri);
        webRequest.Credentials = CredentialCache.DefaultCredentials;
        WebResponse response = webRequest.GetResponse();
        stream = response.GetResponseStream();
        byte[] buffer = new byte[1024];
        File.Delete(repDestination + "\\VisualIPE_V.zip");
        fileStream = new FileStream(repDestination + "\\VisualIPE_V.zip", FileMode.Create);
        binaryWriter = new BinaryWriter(fileStream, Encoding.Default);
        int nbBlocs = 0;
        while (true)
        {
          int count = stream.Read(buffer, 0, buffer.Length);
          if (count != 0)
          {
            // This check applies only to the first non-empty block: if its first byte is 75, the
            // download stops with the empty-classification error.
            if (nbBlocs == 0 && buffer[0] == 75)
              throw new Exception("Le fichier constituant la classification est vide !");
            ++nbBlocs;
            binaryWriter.Write(buffer, 0, count);
          }
          else
            break;
        }
      }
      catch
      {
        throw;
      }
      finally
      {
        // Whatever was opened is disposed here, so a failed request or read still releases the
        // response stream and the file.
        if (stream != null)
          stream.Dispose();
        if (fileStream != null)
          fileStream.Dispose();
        if (binaryWriter != null)
          binaryWriter.Close();
      }
    }

    private static void Telecharger(string url, string repDestination)
    {
      try
      {
        TelechargerFichier(url, repDestination);
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// The archive name is the code, a dot, the year, S and the semester. For code C, year 2019 and
    /// semester 1 this gives C.2019S1 and the target repTravail\C.2019S1.zip.crypt; a full-year run
    /// gives C.2019S12. The classification zip is downloaded and unzipped into
    /// MyClassificationsDirectory before GestionBase creates the result file.
    /// </summary>
    private static void GenererResultat(string finess, string annee, string semestre, string repTravail, string repSortie)
    {
      try
      {
        string code = !Moteur.boolPbFINESS ? finess : Moteur.PmsiCode;
        string nomArchive = string.Format("{0}.{1}S{2}", code, annee, semestre);
        string fichierCrypt = string.Format("{0}\\{1}.zip.crypt", repTravail, nomArchive);
        Telecharger(string.Format("ftp://{0}.S{1}@transfer.example/{0}/VisualIPE_V.zip", annee, semestre, code), repTravail);
        new QuateviaZipNetLib()
        {
          ZipFileName = repTravail + "\\VisualIPE_V.zip",
          OutputFolder = repTravail + "\\MyClassificationsDirectory"
        }.Unzip();
        // Single quotes are doubled to keep the SQL literals intact, so a folder named l'export is
        // written as 'l''export'. A null output folder becomes an empty string.
        GestionBase.CreateResultFile(code, fichierCrypt, string.Format("INSERT INTO Dic_CLASSIFICATION_RUM VALUES('{0}','{1}',NULL,'Valo');", (repSortie ?? string.Empty).Replace("'", "''"), nomArchive.Replace("'", "''")));
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Removes result.db.crypt, the encrypted archive and the correspondence CSV from repTravail,
    /// then cleans the base. File.Delete does not fail on a missing file, so this cleanup can
    /// follow a run that stopped at any step.
    /// </summary>
    private static void Nettoyer(string finess, string annee, string semestre, string repTravail)
    {
      try
      {
        string nomFichier = string.Format("{0}_{1}_{2}_VV", finess, annee, semestre);
        // The encrypted archive is named as in GenererResultat.
        string nomArchive = string.Format("{0}.{1}S{2}", !Moteur.boolPbFINESS ? finess : Moteur.PmsiCode, annee, semestre);
        if (Directory.Exists(repTravail))
        {
          File.Delete(string.Format("{0}\\result.db.crypt", repTravail));
          File.Delete(string.Format("{0}\\{1}.zip.crypt", repTravail, nomArchive));
          File.Delete(string.Format("{0}\\{1}.csv", repTravail, nomFichier));
        }
        GestionBase.CleanUpDB();
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// The steps run in a fixed order: base setup, correspondence import, then result generation.
    /// Any exception stops the sequence and reaches btnValider_Click only after Nettoyer has run in
    /// the finally block.
    /// </summary>
    private static void Traiter(string finess, string annee, string semestre, string repAnonymiser, string repTravail, string repTemp, string repSortie)
    {
      try
      {
        InitialiserBase(repTemp);
        ImporterCorresp(finess, annee, semestre, repAnonymiser, repTravail);
        GenererResultat(finess, annee, semestre, repTravail, repSortie);
      }
      catch
      {
        throw;
      }
      finally
      {
        Nettoyer(finess, annee, semestre, repTravail);
      }
    }
  }
}
