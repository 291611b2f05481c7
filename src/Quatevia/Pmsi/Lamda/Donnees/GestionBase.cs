/*
 * Runs SQL held in resource strings against SQLite through static methods. Each method opens its
 * own connection and disposes it in finally, so nothing is shared between calls. CreationBase uses
 * connectionSQLiteNew, shows any error in a message box and returns false. The other methods use
 * connectionSQLite and let exceptions reach the caller. Import_CORRESP loads a delimited text file
 * into a named table, and CreateResultFile pairs query rows with lines of ValoFileName.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Text;

namespace Quatevia.Pmsi.Lamda.Donnees
{
    /// <summary>
    /// Classe de gestion de la base de données
    /// </summary>
    public class GestionBase
    {
        private const string Separateur = ";";
        /// <summary>
        /// Constructeur de la classe
        /// </summary>
        public GestionBase()
        {
        }

        #region Création et importation Base

        /// <summary>Création de la base de données.</summary>
        public static bool CreationBase()
        {
            SQLiteConnection connexion = null;
            SQLiteCommand cmd = null;
            try
            {
                // The connection string is a resource prefix followed by connectionSQLiteNew, not
                // the connectionSQLite used elsewhere.
                string _connexionPrincipal = ResourceStrings.GetString(0) + paramSQLite.connectionSQLiteNew;
                connexion = new SQLiteConnection(_connexionPrincipal);
                string maTable = ResourceStrings.GetString(30);

                // These two statements run outside any transaction; if one throws, the rest is
                // skipped and the catch reports it.
                connexion.Open();
                cmd = connexion.CreateCommand();
                cmd.CommandText = ResourceStrings.GetString(42) + maTable;
                cmd.ExecuteNonQuery();

                cmd.CommandText = ResourceStrings.GetString(88) + maTable + ResourceStrings.GetString(118);
                cmd.ExecuteNonQuery();

                // The insert gets its own transaction with one unnamed parameter set to 0. Without
                // Commit, disposing the transaction would roll the insert back.
                using (SQLiteTransaction maTransaction = connexion.BeginTransaction())
                using (SQLiteCommand cmd2 = connexion.CreateCommand())
                {
                    SQLiteParameter param = new SQLiteParameter();
                    cmd2.CommandText = ResourceStrings.GetString(178) + maTable + ResourceStrings.GetString(206);
                    cmd2.Parameters.Add(param);

                    param.Value = 0;
                    cmd2.ExecuteNonQuery();
                    maTransaction.Commit();
                }

                // This last statement runs after Commit, outside the transaction, reusing the
                // first command.
                cmd.CommandText = ResourceStrings.GetString(244) + maTable;
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                // The exception message is shown as a warning and turned into false, and finally
                // still disposes the command and connection.
                string msg = string.Format(ResourceStrings.GetString(290), Environment.NewLine, ex.Message);
                MessageBox.Show(msg, ResourceStrings.GetString(474), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }

                if (connexion != null)
                {
                    connexion.Dispose();
                }
            }
        }
        /// <summary>
        /// Import du fichier CORRESP dans la base de données
        /// </summary>
        /// <param name="cheminFichierAImporter">Chemin du fichier CORRESP à importer</param>
        /// <param name="nomTable">Nom de la table où importer les données</param>
        public static void Import_CORRESP(string cheminFichierAImporter, string nomTable)
        {
            SQLiteConnection _conn = null;
            SQLiteCommand _cmd = null;
            StreamReader _fichier = null;
            try
            {
                // nomTable is concatenated into SQL text, so it must be one or more word
                // characters. Null, empty or a name such as a-b throws ArgumentException before
                // any connection opens.
                if (nomTable == null || !Regex.IsMatch(nomTable, @"^\w+$"))
                {
                    throw new ArgumentException("Nom de table invalide", "nomTable");
                }

                string _connexionPrincipal = ResourceStrings.GetString(570) + paramSQLite.connectionSQLite;
                _conn = new SQLiteConnection(_connexionPrincipal);

                _conn.Open();
                _cmd = _conn.CreateCommand();

                // These two statements run before the transaction starts, so they stay applied
                // even if the load below fails.
                _cmd.CommandText = ResourceStrings.GetString(600) + nomTable;
                _cmd.ExecuteNonQuery();

                _cmd.CommandText = ResourceStrings.GetString(646) + nomTable + ResourceStrings.GetString(676);
                _cmd.ExecuteNonQuery();

                using (SQLiteTransaction _transaction = _conn.BeginTransaction())
                using (SQLiteCommand _cmd2 = _conn.CreateCommand())
                {
                    _fichier = new StreamReader(cheminFichierAImporter, Encoding.Default);
                    string s = string.Empty;
                    SQLiteParameter _param1 = new SQLiteParameter();
                    SQLiteParameter _param2 = new SQLiteParameter();

                    _cmd2.CommandText = ResourceStrings.GetString(766) + nomTable + ResourceStrings.GetString(794);
                    _cmd2.Parameters.Add(_param1);
                    _cmd2.Parameters.Add(_param2);

                    // i skips only the first line, so a three-line file yields two inserts.
                    int i = 0;
                    while ((s = _fichier.ReadLine()) != null)
                    {
                        if (i > 0)
                        {
                            // The line is split on every character of the resource string. Field 0
                            // is stored as text and field 1 goes through Convert.ToInt32, and
                            // extra fields are ignored. A line with fewer than two fields throws
                            // IndexOutOfRangeException, and a non-numeric second field throws
                            // FormatException. Either way the transaction is never committed, so
                            // all inserts roll back.
                            string[] ligneDecoupe = s.Split(ResourceStrings.GetString(864).ToCharArray());
                            _param1.Value = ligneDecoupe[0];
                            _param2.Value = Convert.ToInt32(ligneDecoupe[1]);
                            _cmd2.ExecuteNonQuery();
                        }
                        i++;
                    }

                    // This statement, formatted with the table name, runs after every row is
                    // inserted and before Commit.
                    _cmd.CommandText = string.Format(ResourceStrings.GetString(870), nomTable);
                    _cmd.ExecuteNonQuery();
                    _transaction.Commit();
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }

                if (_conn != null)
                {
                    _conn.Dispose();
                }

                if (_fichier != null)
                {
                    _fichier.Dispose();
                }
            }
        }
        #endregion

        #region Création Fichiers Résultat
        /// <summary>
        /// Writes ResultFileName from the first line of ValoFileName, rewritten by two
        /// replacements, and then one line per query row. Rows are paired with the remaining lines
        /// of ValoFileName by position.
        /// </summary>
        public static void CreateResultFile(string finess, string ValoFileName, string ResultFileName)
        {
            SQLiteConnection _conn = null;
            SQLiteCommand _cmd = null;
            SQLiteDataReader _dr = null;
            try
            {
                string _connexionPrincipal = ResourceStrings.GetString(956) + paramSQLite.connectionSQLite;
                _conn = new SQLiteConnection(_connexionPrincipal);

                _conn.Open();
                _cmd = _conn.CreateCommand();

                _cmd.CommandText = ResourceStrings.GetString(986);
                _cmd.ExecuteNonQuery();

                _dr = _cmd.ExecuteReader();

                using (StreamReader _file = new StreamReader(ValoFileName, Encoding.Default))
                {
                    // ValoFileName must have a first line; on an empty file ReadLine returns null
                    // and the Replace below throws.
                    string enTeteResultat = _file.ReadLine();
                    // Passing false overwrites any existing result file instead of appending to
                    // it.
                    using (StreamWriter _fichierResultat = new StreamWriter(ResultFileName, false, Encoding.Default))
                    {
                        _fichierResultat.WriteLine(enTeteResultat.Replace(ResourceStrings.GetString(1072), ResourceStrings.GetString(1078)).Replace(ResourceStrings.GetString(1084), ResourceStrings.GetString(1092)));

                        while (_dr.Read())
                        {
                            // Each row consumes the next ValoFileName line, removes finess plus a
                            // resource pattern by regex and applies two replacements. With 3 rows
                            // and 5 data lines, 3 lines are written and the last 2 are ignored.
                            // With fewer lines than rows, ReadLine returns null and Regex.Replace
                            // throws. A dot in finess acts as a regex wildcard.
                            _fichierResultat.WriteLine(ResourceStrings.GetString(1098), finess, _dr[ResourceStrings.GetString(1124)], Regex.Replace(_file.ReadLine(), finess + ResourceStrings.GetString(1140), "").Replace(ResourceStrings.GetString(1168), ResourceStrings.GetString(1174)).Replace(ResourceStrings.GetString(1180), ResourceStrings.GetString(1188)));
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // The reader is closed before the command and the connection.
                if (_dr != null)
                {
                    _dr.Close();
                    _dr.Dispose();
                }

                if (_cmd != null)
                {
                    _cmd.Dispose();
                }

                if (_conn != null)
                {
                    _conn.Close();
                    _conn.Dispose();
                }
            }
        }
        #endregion

        #region Nettoyage
        /// <summary>
        /// Runs one parameterless statement from resources on its own connection, and errors
        /// propagate after the command and connection are disposed.
        /// </summary>
        public static void CleanUpDB()
        {
            SQLiteConnection _conn = null;
            SQLiteCommand _cmd = null;
            try
            {
                string _connexionPrincipal = ResourceStrings.GetString(1194) + paramSQLite.connectionSQLite;
                _conn = new SQLiteConnection(_connexionPrincipal);

                _conn.Open();
                _cmd = _conn.CreateCommand();

                _cmd.CommandText = ResourceStrings.GetString(1224);
                _cmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
            finally
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }

                if (_conn != null)
                {
                    _conn.Dispose();
                }
            }
        }
        #endregion
    }
}
