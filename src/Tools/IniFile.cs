/*
 * Reads and writes typed values in a Windows INI file through the kernel32 private-profile
 * functions, always against the one path held in the static Filename, which must be set before any
 * call. Strings pass through unchanged and integers as decimal text. Booleans are written as ON or
 * OFF and read back leniently, and a default is returned whenever the key is missing or empty.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Tools
{
    public static class IniFile
    {
        /// <summary>
        /// Shared by every method; the last value assigned applies to all later reads and writes.
        /// </summary>
        public static string Filename;

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        public static void WriteStringValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, Filename);
        }

        public static void WriteIntValue(string Section, string Key, int Value)
        {
            WritePrivateProfileString(Section, Key, Value.ToString(), Filename);
        }

        public static void WriteBooleanValue(string Section, string Key, bool Value)
        {
            WritePrivateProfileString(Section, Key, Value ? "ON" : "OFF", Filename);
        }

        public static string ReadStringValue(string Section, string Key, string DefaultValue = "")
        {
            StringBuilder buffer = new StringBuilder(255);
            // An empty default is passed to the API, so a missing key and a key with an empty
            // value both end up as DefaultValue below; longer values are cut to what fits the
            // 255-character buffer.
            GetPrivateProfileString(Section, Key, "", buffer, 255, Filename);
            if (buffer.ToString() == "")
            {
                return DefaultValue;
            }
            return buffer.ToString();
        }

        public static int ReadIntValue(string Section, string Key, int DefaultValue = 0)
        {
            StringBuilder buffer = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", buffer, 255, Filename);
            int value;
            // Missing, empty, non-numeric or out-of-range text all fall back to DefaultValue; for
            // example "12" gives 12 and "abc" gives DefaultValue.
            if (int.TryParse(buffer.ToString(), out value))
            {
                return value;
            }
            return DefaultValue;
        }

        public static bool ReadBooleanValue(string Section, string Key, bool DefaultValue = false)
        {
            StringBuilder buffer = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", buffer, 255, Filename);
            string text = buffer.ToString().Trim();
            // Only an empty or missing value returns DefaultValue; any other text not in the list
            // below, such as "NO" or "OFF", returns false.
            if (text != "")
            {
                bool result = false;
                switch (text.ToUpper())
                {
                    case "ON":
                    case "YES":
                    case "JA":
                    case "TRUE":
                    case "1":
                        result = true;
                        break;
                }
                return result;
            }
            return DefaultValue;
        }
    }
}
