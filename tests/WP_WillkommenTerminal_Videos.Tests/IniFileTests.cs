/*
 * Each test gets its own temporary ini file with two sections, points IniFile.Filename at it and
 * deletes it in Dispose. xUnit builds a new instance for every test, so no test sees another's
 * writes. The tests read values back after writing them and check case-insensitive section and key
 * lookup, trimming, and defaults for missing, empty and unparsable values and for a missing file.
 */
using System;
using System.IO;
using Tools;
using Xunit;

namespace WP_WillkommenTerminal_Videos.Tests
{
    public class IniFileTests : IDisposable
    {
        /// <summary>
        /// A Guid in the name keeps runs and leftover files apart.
        /// </summary>
        private readonly string datei = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");

        public IniFileTests()
        {
            // "Leer" is empty, "Text" is padded with spaces and not numeric, and "Ja" and "Nein"
            // carry the boolean words.
            File.WriteAllText(datei, "[Kundenbegruessung]\nTeam=7\nLeer=\nText= abc \nJa=ja\nNein=nein\n\n[KB_Videos]\nVideo1=a.mp4\n");
            IniFile.Filename = datei;
        }

        public void Dispose()
        {
            File.Delete(datei);
        }

        [Fact]
        public void Geschriebene_Werte_werden_wieder_gelesen()
        {
            IniFile.WriteIntValue("Kundenbegruessung", "Team", 3);
            // The section name differs from the file's only in case and is read back at 417 in yet
            // another case.
            IniFile.WriteIntValue("kundenbegruessung", "AnzahlKunden", 5);
            IniFile.WriteBooleanValue("Kundenbegruessung", "KundeKommt", true);
            // The section "Neu" does not exist yet, so writing must create it.
            IniFile.WriteStringValue("Neu", "Video1", "Videos\\Autohaus.mp4");

            Assert.Equal(3, IniFile.ReadIntValue("Kundenbegruessung", "Team"));
            Assert.Equal(5, IniFile.ReadIntValue("KUNDENBEGRUESSUNG", "anzahlkunden"));
            Assert.True(IniFile.ReadBooleanValue("Kundenbegruessung", "KundeKommt"));
            Assert.Equal("Videos\\Autohaus.mp4", IniFile.ReadStringValue("Neu", "Video1"));
            // The stored " abc " comes back trimmed.
            Assert.Equal("abc", IniFile.ReadStringValue("Kundenbegruessung", "Text"));
            Assert.Equal("a.mp4", IniFile.ReadStringValue("KB_Videos", "Video1"));
        }

        [Fact]
        public void Fehlende_leere_und_falsche_Werte_folgen_den_Regeln()
        {
            Assert.Equal("x", IniFile.ReadStringValue("Kundenbegruessung", "Fehlt", "x"));
            // An empty value counts as missing and yields the default.
            Assert.Equal("x", IniFile.ReadStringValue("Kundenbegruessung", "Leer", "x"));
            // "abc" is not an integer, so the default 4 is returned.
            Assert.Equal(4, IniFile.ReadIntValue("Kundenbegruessung", "Text", 4));
            Assert.True(IniFile.ReadBooleanValue("Kundenbegruessung", "Ja"));
            // An explicit "nein" wins over the default true, while the empty "Leer" at 432 falls
            // back to it.
            Assert.False(IniFile.ReadBooleanValue("Kundenbegruessung", "Nein", true));
            Assert.True(IniFile.ReadBooleanValue("Kundenbegruessung", "Leer", true));

            // If the file does not exist, every read falls back to its default.
            IniFile.Filename = datei + ".fehlt";
            Assert.Equal(1, IniFile.ReadIntValue("Kundenbegruessung", "Team", 1));
        }
    }
}
