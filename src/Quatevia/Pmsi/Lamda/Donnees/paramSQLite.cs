/*
 * Holds the SQLite database path and two connection strings, all built from the RepTravail working
 * directory. Callers set RepTravail and then call RecalculeCheminBase so that all three values
 * follow it.
 */
using System;
using System.Data.SQLite;

namespace Quatevia.Pmsi.Lamda.Donnees
{
    public class paramSQLite
    {
        public const string nomBaseSQLite = "visuace.s3db";
        public const string repBaseSQLite = "";
        /// <summary>
        /// Static initializers run before RepTravail can be assigned, so here it is still null and
        /// concatenates as empty. The initial path therefore starts at \Bases\.
        /// </summary>
        public static string baseSQLite = RepTravail + @"\Bases\" + nomBaseSQLite;
        public static string connectionSQLite = baseSQLite + ";Version=3;Compress=True;";
        public static string connectionSQLiteNew = baseSQLite + @";Version=3;Compress=True;DateTimeFormat=UniversalSortableDateTime;BinaryGUID=False;";

        public static string RecalculeCheminBase()
        {
            paramSQLite.baseSQLite = paramSQLite.RepTravail + @"\Bases\" + nomBaseSQLite;
            paramSQLite.connectionSQLite = baseSQLite + ";Version=3;Compress=True;";
            paramSQLite.connectionSQLiteNew = baseSQLite + @";Version=3;Compress=True;DateTimeFormat=UniversalSortableDateTime;BinaryGUID=False;";
            return paramSQLite.baseSQLite;
        }


        public static string RepTravail { get; set; }
    }
}
