// Stands in for the I2 Localization plugin's LocalizationManager: the current language, and the terms of the
// language source. The game ships no I2 language source; its only copy of the terms is the localization CSV
// in Resources (YALGHARLocalizationFile: one column per language, then "Term"), so that table is the source.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        const string SourceName = "YALGHARLocalizationFile";

        static Dictionary<string, TermData> terms;

        /// <summary>The language the game shows; set by the scripts (DefaultLanguageSelector, SettingsManager).</summary>
        public static string CurrentLanguage { get; set; } = "English";

        /// <summary>The term's texts, one per source language in the source's column order; null for an unknown term.</summary>
        public static TermData GetTermData(string term)
        {
            if (terms == null) terms = LoadSource();
            if (terms == null || term == null) return null;
            return terms.TryGetValue(term, out TermData data) ? data : null;
        }

        // Reads the CSV source; null while it is absent (so a later call tries again).
        static Dictionary<string, TermData> LoadSource()
        {
            TextAsset asset = Resources.Load(SourceName) as TextAsset;
            if (asset == null) return null;
            List<List<string>> rows = ParseCsv(asset.text);
            Dictionary<string, TermData> table = new Dictionary<string, TermData>();
            if (rows.Count == 0) return table;
            int termColumn = rows[0].IndexOf("Term");
            if (termColumn < 0) return table;
            int languages = rows[0].Count - 1;
            for (int r = 1; r < rows.Count; r++)
            {
                List<string> row = rows[r];
                if (termColumn >= row.Count || row[termColumn].Length == 0 || table.ContainsKey(row[termColumn])) continue;
                TermData data = new TermData { Term = row[termColumn], Languages = new string[languages], Languages_Touch = new string[languages] };
                for (int c = 0, l = 0; c <= languages; c++)
                    if (c != termColumn) data.Languages[l++] = c < row.Count ? row[c] : string.Empty;
                table.Add(data.Term, data);
            }
            return table;
        }

        // Comma-separated rows; a field may be double-quoted (with "" for a quote) to hold commas or line breaks.
        // Blank lines are skipped.
        static List<List<string>> ParseCsv(string text)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false, any = false;
            for (int i = 0; i <= text.Length; i++)
            {
                char c = i < text.Length ? text[i] : '\n';
                if (quoted && i < text.Length)
                {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                    else quoted = false;
                }
                else if (c == '"') { quoted = any = true; }
                else if (c == ',') { row.Add(field.ToString()); field.Clear(); any = true; }
                else if (c == '\n')
                {
                    if (any || field.Length > 0) { row.Add(field.ToString()); rows.Add(row); }
                    row = new List<string>(); field.Clear(); any = false;
                }
                else if (c != '\r') { field.Append(c); }
            }
            return rows;
        }
    }
}
