using System;
using System.IO;

namespace DrariRen
{
    /// <summary>
    /// Reads a Windows-style INI file ([section] lines, key=value lines, ';' comments).
    /// </summary>
    public class IniManager
    {
        private string m_szPath;

        public IniManager(string path)
        {
            m_szPath = path;
        }

        /// <summary>
        /// Gives the key's value, or szDefault where the file, the section or the key is missing.
        /// </summary>
        public string ReadIniFile(string szSection, string szKey, string szDefault)
        {
            if (!File.Exists(m_szPath))
                return szDefault;
            string szCurrSection = null;
            foreach (string szRaw in File.ReadAllLines(m_szPath))
            {
                string szLine = szRaw.Trim();
                if (szLine.StartsWith("[") && szLine.EndsWith("]"))
                    szCurrSection = szLine.Substring(1, szLine.Length - 2).Trim();
                else if (!szLine.StartsWith(";") && szLine.Contains("=")
                         && string.Equals(szCurrSection, szSection, StringComparison.OrdinalIgnoreCase)
                         && string.Equals(szLine.Substring(0, szLine.IndexOf('=')).Trim(), szKey, StringComparison.OrdinalIgnoreCase))
                    return szLine.Substring(szLine.IndexOf('=') + 1).Trim();
            }
            return szDefault;
        }
    }
}
