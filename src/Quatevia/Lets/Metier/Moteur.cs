using System;
using System.Collections;
using System.IO;         // Lecture des fichiers
using System.Windows.Forms;

namespace Quatevia.Lets.Metier
{
  public class Moteur
  {
    // Indicateur : le fichier des FINESS PMSI est-il disponible ?
    static public bool boolPbFINESS { get; set; }

    // Le code correspondant au FINESS PMSI courant
    static public string PmsiCode { get; set; }

    // Le n° FINESS PMSI courant
    static public string NoFinessPMSI { get; set; }

    static public string FicFINESS { get; set; }     // le nom du fichier des FINESS

    static public Hashtable FinessPMSI { get; set; } // La table des associations "FINESS PMSI" vers "FINESS GEO"

    // Détermine le code correspondant au FINESS PMSI
    static public void CalculeFiness(string finess)
          {
            try
            {
              // The new number is recorded and the earlier code cleared first, so a missing file or
              // an unknown number leaves no earlier code in use.
              NoFinessPMSI = finess;
              PmsiCode = null;
              // On lit le fichier FINESS et on le charge dans une table de hashage 
              if (File.Exists(FicFINESS))
              {
                    // The table is rebuilt from the file on every call.
                    FinessPMSI = new Hashtable();

                    string ligne, finessPmsi, finessGeo;

                    // Encoding.Default reads the file in the machine's ANSI code page.
                    using (StreamReader lecture = new StreamReader(FicFINESS, System.Text.Encoding.Default))
                    {
                      while ((ligne = lecture.ReadLine()) != null)
                      {
                        // Each line needs at least 19 characters: nine for the PMSI number, one
                        // separator at index 9, then nine for the GEO number. A shorter line
                        // throws and aborts the whole load.
                        finessPmsi = ligne.Substring(0, 9);   // le FINESS PMSI
                        finessGeo = ligne.Substring(10, 9);   // le FINESS GEO

                        // When a PMSI number is repeated, the first GEO number in the file is
                        // kept.
                        if (!FinessPMSI.ContainsKey(finessPmsi))
                          FinessPMSI.Add(finessPmsi, finessGeo); // On n'en met qu'un
                      }
                    }

                    // A missing key gives null here, so ToString throws and the catch shows the
                    // warning; PmsiCode then stays null.
                    PmsiCode = FinessPMSI[finess].ToString();
              }
              else
                throw new FileNotFoundException(null, FicFINESS);
            }

            catch (Exception)
            {
                string message = Quatevia.Lets.Constantes.Chaines.LisRessourceString("error_msg_ficfiness_introuvable") + FicFINESS + Quatevia.Lets.Constantes.Chaines.LisRessourceString("error_msg_calcul_iep");
                message += Quatevia.Lets.Constantes.Chaines.LisRessourceString("error_msg_calcul_iep_existance_ficfiness");
                MessageBox.Show(message,
                                Quatevia.Lets.Constantes.Chaines.LisRessourceString("info_msg_ficfiness_calcul_iep"),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
          } // Fin de la méthode CalculeFiness
  }
}
