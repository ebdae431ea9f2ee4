/*
 * Starts the terminal and holds its shared settings and database access. Main expects a database
 * type and either an Access file path or a pipe-separated SQL Server description, and builds an
 * OLE DB connection string from them. It opens and closes one test connection, fills the public
 * static fields from settings.ini through ReadSettings, and runs the form when Art is 1 or higher.
 * DB_GetKunden opens Cnx with DB_Connect and closes it with DB_Disconnect on each call, so
 * ConnectString must be built before any of these run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using Tools;

namespace WP_WillkommenTerminal_Videos
{
    public static class Allgemein
    {
        private static int DB_Type = 0;     //  0 = MS-Access, 1 = MSSQL
        private static string ConnectString = "";
        /// <summary>
        /// Replaced by each DB_Connect and set back to null by DB_Disconnect, so it holds an open
        /// connection only between those two calls.
        /// </summary>
        public static OleDbConnection Cnx = null;
        /// <summary>
        ///  Anzahl Kunden
        /// </summary>
        public static int AnzKunden = 3;
        /// <summary>
        /// Aktualisierungszeit in Sekunden
        /// </summary>
        public static int RefreshTime = 1;
        /// <summary>
        /// Team in Kundenbegrüssung
        /// </summary>
        public static int TeamID = 0;
        /// <summary>
        /// Nur Kunden die bereits da sind anzeigen 
        /// </summary>
        public static bool OnlyKKommtTimeValue = false;
        /// <summary>
        /// Art der Darstellung:  
        /// 0 = Laufschrift,
        /// 1 = normale DVD,
        /// 2 = Randomvideo von Festplatte oder Ramplatte
        /// </summary>
        public static int Art = 0;
        /// <summary>
        /// Anzeigemonitor
        /// </summary>
        public static string TargetMonitor = "";
        /// <summary>
        /// Gerätename des Monitors
        /// </summary>
        public static string TargetMonitorDevice = "";
        /// <summary>
        /// Geräte-ID des Monitors
        /// </summary>
        public static string TargetMonitorDeviceID = "";
        /// <summary>
        /// Zu verwendendes DVD-Laufwerk
        /// </summary>
        public static string DVD_Drive = "";
        /// <summary>
        /// Filmedatei (wenn Random)
        /// </summary>
        public static List<String> Filme = new List<String>();

        [STAThread]
        static void Main(string[] args)
        {
            // With any other number of arguments the program ends without connecting or showing a
            // window.
            if (args.Length == 2)
            {
                // Only the exact text "0" selects Access; any other value selects SQL Server.
                DB_Type = args[0] == "0" ? 0 : 1;   // 0 = Mdb

                if (DB_Type == 0)
                {
                    ConnectString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};", args[1]);
                }
                else
                {
                    // Expects server|database|user|password; an empty user part, as in "srv|db||",
                    // switches to Windows integrated security and ignores the password part.
                    string[] arrCS = args[1].Split('|');
                    if (arrCS[2] != "")
                    {
                        ConnectString = string.Format("provider=sqloledb;server={0};database={1};User ID={2};Password={3}",
                            arrCS[0], arrCS[1], arrCS[2], arrCS[3]);
                    }
                    else
                    {
                        ConnectString = string.Format("provider=sqloledb;server={0};database={1};Integrated Security=SSPI",
                            arrCS[0], arrCS[1]);
                    }
                }

                // The connection is only a test here and is closed at once; on failure DB_Connect
                // has already shown the error and the program ends.
                if (DB_Connect())
                {
                    DB_Disconnect();
                    ReadSettings();
                    // Art is known only after ReadSettings, so with Art 0 the program exits
                    // without any window.
                    if (Art >= 1)
                    {
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
                        Application.Run(new frmWillkommenterminal());
                    }
                }

            }
        }

        /// <summary>
        /// Datum in SQL-konformes Format umwandeln, abhängig vom aktuellen Datenbanktyp
        /// </summary>
        /// <param name="pDatum"></param>
        /// <returns></returns>
        public static string DB_GetSqlDatum(DateTime pDatum)
        {
            // Access gets #yyyy/MM/dd# and SQL Server 'dd/MM/yyyy'; the dots are literal in the
            // custom format and are replaced afterwards, so the separator is a slash whatever the
            // current culture uses.
            if (DB_Type == 0)
            {
                return "#" + pDatum.ToString("yyyy.MM.dd").Replace(".", "/") + "#";
            }
            else
            {
                return "'" + pDatum.ToString("dd.MM.yyyy").Replace(".", "/") + "'";
            }
        }

        public static bool DB_Connect()
        {
            bool Verbunden = false;
            try
            {
                // Each call creates a new connection from ConnectString; on failure the exception
                // text is shown and false is returned, so callers must check the result before
                // using Cnx.
                Cnx = new OleDbConnection(ConnectString);
                Cnx.Open();
                Verbunden = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Willkommenterminal - Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return Verbunden;
        }

        public static string DB_GetKunden()
        {
            // Builds one line of today's upcoming customers as "time Uhr name" joined by "  -  ",
            // with trailing spaces when anything was found; it stays empty when nothing is due or
            // the connection fails.
            string msgKunden = "";
            DateTime dtTemp, dtTemp1;
            int ank = 0;
            try
            {
                if (DB_Connect())
                {
                    string szZeile;

                    string strDatum = DateTime.Now.ToShortDateString();
                    // Today's short date is parsed back into a DateTime to format it for the SQL
                    // dialect; if parsing fails, the raw culture text is used unquoted.
                    if (DateTime.TryParse(strDatum, out dtTemp))
                    {
                        strDatum = DB_GetSqlDatum(dtTemp);
                    }

                    // Prefixing '0' and keeping the right five characters pads a time such as 8:30
                    // to 08:30, so the text sort by Zeit at the end orders times correctly.
                    szZeile = "select distinct right('0'+kkommt,5) as Zeit, Arbeiten.KName" +
                              "  FROM Arbeiten" +
                              "  where Datum=" + strDatum;

                    // The team filter is appended only to this first select, before the union is
                    // added.
                    if (TeamID != 0)
                    {
                        szZeile += string.Format(" and TeamID={0}", TeamID);
                    }

                    // Matches rows whose AbholTermin text starts with today's short date and takes
                    // its last eight characters, after a '0' prefix, as Zeit; union also drops
                    // rows that appear in both selects.
                    szZeile += " union" +
                               " select right('0'+AbholTermin,8) as Zeit, Arbeiten.KName" +
                               "  FROM Arbeiten" +
                               " where left(Abholtermin,10)='" + DateTime.Now.ToShortDateString() + "'";

                    szZeile += " order by Zeit";


                    using (OleDbCommand Cmd = new OleDbCommand(szZeile, Cnx))
                    {
                        OleDbDataReader reader = Cmd.ExecuteReader();
                        System.Data.DataTable table = new System.Data.DataTable();
            			table.Load(reader);

                        ank = 0;
                        // Example: at 10:15 with AnzKunden 2 and times 09:00, 10:30, 11:00 and
                        // 12:00, 09:00 is skipped as past, 10:30 and 11:00 are added, and 12:00
                        // only raises ank.
                        foreach (DataRow row in table.Rows)
                        {
                            string str = row["Zeit"].ToString();
                            if (str.Trim() != "")
                            {
                                // Zeit is joined with today's date for the comparison with the
                                // current time; rows whose text does not parse are skipped.
                                if (DateTime.TryParse(string.Format("{0} {1}",
                                    DateTime.Now.ToShortDateString(), str), out dtTemp1))
                                {
                                    if (dtTemp1 > DateTime.Now)
                                    {
                                        ank++;
                                        // ank counts this customer too, so at most AnzKunden
                                        // entries are shown.
                                        if (ank <= AnzKunden)
                                        {
                                            if (msgKunden != "")
                                            { msgKunden += "  -  "; }
                                            msgKunden += string.Format("{0} Uhr {1}", row["Zeit"].ToString(), row["KName"].ToString());
                                        }
                                    }
                                }
                            }
                        }
                        if (msgKunden != "")
                        { msgKunden += "          "; }
                    }
                    DB_Disconnect();
                }
            }
            catch (Exception ex)
            {
                DB_Disconnect();
                MessageBox.Show(ex.ToString(), "Willkommenterminal - Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            return msgKunden;
        }

        public static void DB_Disconnect()
        {
            if (Cnx != null)
            {
                if (Cnx.State == System.Data.ConnectionState.Open)
                {
                    Cnx.Close();
                }
                Cnx = null;
            }
        }
        
        private static void ReadSettings()
        {
            // Filename is set first because every IniFile read below depends on it; the defaults
            // repeat the fields' initial values.
            IniFile.Filename = Application.StartupPath + "\\settings.ini";
            AnzKunden = IniFile.ReadIntValue("Kundenbegruessung", "AnzahlKunden", 3);
            RefreshTime = IniFile.ReadIntValue("Kundenbegruessung", "Aktualisierung", 1);
            TeamID = IniFile.ReadIntValue("Kundenbegruessung", "Team", 0);
            OnlyKKommtTimeValue = IniFile.ReadBooleanValue("Kundenbegruessung", "KundeKommt", false);
            TargetMonitor = IniFile.ReadStringValue("Kundenbegruessung", "Monitor", "");
            TargetMonitorDevice = IniFile.ReadStringValue("Kundenbegruessung", "MonitorDevice", "");
            TargetMonitorDeviceID = IniFile.ReadStringValue("Kundenbegruessung", "MonitorDeviceID", "");

            Art = IniFile.ReadIntValue("Kundenbegruessung", "Art", 0);
            // The DVD drive is read only for Art 1 and the video list only for Art 2; for other
            // values these fields keep what they had.
            if (Art == 1)
            {
                DVD_Drive = IniFile.ReadStringValue("Kundenbegruessung", "DVDDrive", "");
            }
            if (Art == 2)
            {
                // Video1, Video2 and so on are read from section KB_Videos until the first empty
                // or missing key, so with Video1, Video2 and Video4 only two files load; clearing
                // first keeps a repeated call from adding duplicates.
                Filme.Clear();
                string fil = "";
                int x = 0;
                bool Leer = false;
                while (!Leer)
                {
                    x++;
                    fil = IniFile.ReadStringValue("KB_Videos", string.Format("Video{0}", x), "");
                    if (fil != "")
                    { Filme.Add(fil); }
                    else
                    {
                        Leer = true;
                    }
                }
            }
        }
    }
}
