using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quatevia.Lotas;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VisualValoAce.Tests
{
    /// <summary>
    /// Reaches the window's controls and closes the modal boxes that its handlers open.
    /// </summary>
    internal static class Fenetre
    {
        public static frmLotas Ouvrir()
        {
            frmLotas fenetre = new frmLotas();
            fenetre.Show();
            return fenetre;
        }

        public static T Champ<T>(object objet, string nom)
        {
            return (T)objet.GetType().GetField(nom, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objet);
        }

        /// <summary>
        /// Runs the action and answers OK to each modal box it opens; returns the captions and
        /// texts of the message boxes.
        /// </summary>
        public static List<string> Messages(Action action)
        {
            List<string> messages = new List<string>();
            using (Timer minuteur = new Timer() { Interval = 50 })
            {
                minuteur.Tick += (s, e) =>
                {
                    foreach (Form boite in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        if (boite.GetType().Name == "MessageBoxForm")
                            messages.Add(boite.Text + " | " + Champ<string>(boite, "msgbox_text"));
                        boite.DialogResult = DialogResult.OK;
                    }
                };
                minuteur.Start();
                action();
            }
            return messages;
        }
    }
}
