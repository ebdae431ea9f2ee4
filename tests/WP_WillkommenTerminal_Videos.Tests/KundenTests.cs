/*
 * Builds a temporary SQLite file with an Arbeiten table and writes the settings into settings.ini
 * beside the application. It then runs Allgemein.Main by reflection with a connection type and a
 * database argument. The times are taken relative to now, so the expected rows always lie later
 * today whenever the test runs. The tests check which customers Allgemein.DB_GetKunden returns and
 * what the ticker shows, in order, filtered by team and limited by AnzahlKunden.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AxAXVLC;
using Mono.Data.Sqlite;
using Tools;
using Xunit;

namespace WP_WillkommenTerminal_Videos.Tests
{
    public class KundenTests : IDisposable
    {
        private readonly string db = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        private readonly Dictionary<string, string> kunde = new Dictionary<string, string>();

        public KundenTests()
        {
            // Fixes the culture to German, so the custom time formats and the dd.MM.yyyy texts are
            // written and read the same way on any machine.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            // three times still to come today, on whole minutes
            DateTime jetzt = DateTime.Now;
            // rest is the time left until midnight. t1 to t3 lie at a quarter, half and three
            // quarters of it. Example: at 18:00, rest is 6h, giving 19:30, 21:00 and 22:30.
            TimeSpan rest = DateTime.Today.AddDays(1) - jetzt;
            DateTime t1 = Minute(jetzt + TimeSpan.FromTicks(rest.Ticks / 4));
            DateTime t2 = Minute(jetzt + TimeSpan.FromTicks(rest.Ticks / 2));
            DateTime t3 = Minute(jetzt + TimeSpan.FromTicks(rest.Ticks * 3 / 4));
            kunde["A"] = string.Format("{0:HH:mm} Uhr Kunde A", t1);
            // E is shown with seconds because its time comes from the full AbholTermin value,
            // while A and B come from kkommt in H:mm.
            kunde["E"] = string.Format("{0:HH:mm:ss} Uhr Kunde E", t2);
            kunde["B"] = string.Format("{0:HH:mm} Uhr Kunde B", t3);
            using (SqliteConnection cnx = new SqliteConnection("Data Source=" + db))
            {
                cnx.Open();
                new SqliteCommand("CREATE TABLE Arbeiten (Datum TEXT, kkommt TEXT, KName TEXT, TeamID INTEGER, AbholTermin TEXT)", cnx).ExecuteNonQuery();
                // A (team 1) and B (team 2) arrive later today. C's 0:00 has already passed, and D
                // is tomorrow. E and F came yesterday but are picked up today and tomorrow. Only
                // A, E and B are expected to appear.
                Zeile(cnx, DateTime.Today, t1.ToString("H:mm"), "Kunde A", 1, null);
                Zeile(cnx, DateTime.Today, t3.ToString("H:mm"), "Kunde B", 2, null);
                Zeile(cnx, DateTime.Today, "0:00", "Kunde C", 1, null);
                Zeile(cnx, DateTime.Today.AddDays(1), t1.ToString("H:mm"), "Kunde D", 1, null);
                Zeile(cnx, DateTime.Today.AddDays(-1), "7:00", "Kunde E", 1, t2.ToString("dd.MM.yyyy HH:mm:ss"));
                Zeile(cnx, DateTime.Today.AddDays(-1), "7:00", "Kunde F", 1, t2.AddDays(1).ToString("dd.MM.yyyy HH:mm:ss"));
            }
        }

        private static DateTime Minute(DateTime zeit)
        {
            // Drops seconds and fractions, so the H:mm and HH:mm:ss texts match exactly.
            return zeit.Date.AddHours(zeit.Hour).AddMinutes(zeit.Minute);
        }

        private static void Zeile(SqliteConnection cnx, DateTime datum, string kommt, string name, int team, string abhol)
        {
            SqliteCommand cmd = new SqliteCommand("INSERT INTO Arbeiten VALUES (@datum, @kommt, @name, @team, @abhol)", cnx);
            // Datum is stored as yyyy-MM-dd text, the form OleDbCommand.NachSqlite turns date
            // literals into.
            cmd.Parameters.AddWithValue("@datum", datum.ToString("yyyy-MM-dd"));
            cmd.Parameters.AddWithValue("@kommt", kommt);
            cmd.Parameters.AddWithValue("@name", name);
            cmd.Parameters.AddWithValue("@team", team);
            cmd.Parameters.AddWithValue("@abhol", abhol);
            cmd.ExecuteNonQuery();
        }

        public void Dispose()
        {
            File.Delete(db);
        }

        private static void Start(params string[] args)
        {
            // Main is non-public. Its string[] goes in as the single element of the argument
            // array.
            typeof(Allgemein).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        private static void Einstellungen(int art, int anzahl, int team)
        {
            IniFile.Filename = Application.StartupPath + "\\settings.ini";
            IniFile.WriteIntValue("Kundenbegruessung", "Art", art);
            IniFile.WriteIntValue("Kundenbegruessung", "AnzahlKunden", anzahl);
            IniFile.WriteIntValue("Kundenbegruessung", "Team", team);
            IniFile.WriteIntValue("Kundenbegruessung", "Aktualisierung", 1);
            IniFile.WriteStringValue("Kundenbegruessung", "Monitor", Screen.PrimaryScreen.DeviceName);
            IniFile.WriteStringValue("KB_Videos", "Video1", "a.mp4");
            IniFile.WriteStringValue("KB_Videos", "Video2", "b.iso");
            // Filme is expected to hold only a.mp4 and b.iso, so the empty Video3 ends the list
            // and d.mp4 is not taken.
            IniFile.WriteStringValue("KB_Videos", "Video3", "");
            IniFile.WriteStringValue("KB_Videos", "Video4", "d.mp4");
        }

        /// <summary>
        /// The ticker line for the given customers, e.g. "A E B".
        /// </summary>
        private string Kunden(string namen)
        {
            // Example: "A E" gives kunde["A"] + "  -  " + kunde["E"], followed by ten spaces.
            return string.Join("  -  ", Array.ConvertAll(namen.Split(' '), k => kunde[k])) + "          ";
        }

        [Fact]
        public void Start_oeffnet_den_Bildschirm_und_die_Laufschrift_zeigt_die_Kunden()
        {
            Einstellungen(2, 3, 0);
            frmWillkommenterminal form = null;
            string laufschrift = "";
            EventHandler schliessen = null;
            // Detaches itself on its first call, so it runs once when the loop is idle. It takes
            // the open form, ticks three times and closes the form, which ends the Start call.
            schliessen = (s, e) =>
            {
                Application.Idle -= schliessen;
                form = (frmWillkommenterminal)Application.OpenForms[0];
                for (int i = 0; i < 3; i++)
                {
                    laufschrift = FormTests.Tick(form);
                }
                form.Close();
            };
            Application.Idle += schliessen;
            Start("0", db);

            Assert.Equal(new[] { "a.mp4", "b.iso" }, Allgemein.Filme);
            Assert.Equal(Screen.PrimaryScreen.Bounds, form.Bounds);
            // Either configured video may be the one playing, with the .iso carrying its "3:"
            // prefix.
            Assert.Contains(FormTests.Feld<AxVLCPlugin2>(form, "AxVLCPlugin2").Text, new[] { "a.mp4", "3:b.iso" });
            Assert.Equal(Kunden("A E B"), laufschrift);
        }

        [Theory]
        [InlineData("0", 0, 3, "A E B")]
        [InlineData("1", 0, 2, "A E")]
        [InlineData("1", 2, 3, "E B")]
        public void DB_GetKunden_zeigt_die_kommenden_Kunden_von_heute(string typ, int team, int anzahl, string erwartet)
        {
            Einstellungen(0, anzahl, team);
            // Type "0" passes the bare file. Type "1" passes a "server|file|user|pw" text, with
            // the user empty when team is nonzero. Per the second and third cases, AnzahlKunden
            // caps the list, and team 2 still expects E's pickup.
            Start(typ, typ == "0" ? db : string.Format("server|{0}|{1}|pw", db, team == 0 ? "user" : ""));

            Assert.Equal(anzahl, Allgemein.AnzKunden);
            Assert.Equal(Kunden(erwartet), Allgemein.DB_GetKunden());
        }
    }
}
