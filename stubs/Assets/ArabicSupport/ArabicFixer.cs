// Stands in for the ArabicSupport plugin (ArabicFixer): shapes Arabic and Persian letters into their joined
// presentation forms and puts the text in visual (left-to-right display) order, for a text renderer that
// neither joins nor reorders right-to-left script.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // Letter, its first presentation form, and how many forms follow in Unicode order
        // (isolated, final, initial, medial): 1 = joins neither side, 2 = joins only the letter before it,
        // 4 = joins both sides.
        static readonly int[,] Letters =
        {
            { 0x0621, 0xFE80, 1 }, { 0x0622, 0xFE81, 2 }, { 0x0623, 0xFE83, 2 }, { 0x0624, 0xFE85, 2 },
            { 0x0625, 0xFE87, 2 }, { 0x0626, 0xFE89, 4 }, { 0x0627, 0xFE8D, 2 }, { 0x0628, 0xFE8F, 4 },
            { 0x0629, 0xFE93, 2 }, { 0x062A, 0xFE95, 4 }, { 0x062B, 0xFE99, 4 }, { 0x062C, 0xFE9D, 4 },
            { 0x062D, 0xFEA1, 4 }, { 0x062E, 0xFEA5, 4 }, { 0x062F, 0xFEA9, 2 }, { 0x0630, 0xFEAB, 2 },
            { 0x0631, 0xFEAD, 2 }, { 0x0632, 0xFEAF, 2 }, { 0x0633, 0xFEB1, 4 }, { 0x0634, 0xFEB5, 4 },
            { 0x0635, 0xFEB9, 4 }, { 0x0636, 0xFEBD, 4 }, { 0x0637, 0xFEC1, 4 }, { 0x0638, 0xFEC5, 4 },
            { 0x0639, 0xFEC9, 4 }, { 0x063A, 0xFECD, 4 }, { 0x0641, 0xFED1, 4 }, { 0x0642, 0xFED5, 4 },
            { 0x0643, 0xFED9, 4 }, { 0x0644, 0xFEDD, 4 }, { 0x0645, 0xFEE1, 4 }, { 0x0646, 0xFEE5, 4 },
            { 0x0647, 0xFEE9, 4 }, { 0x0648, 0xFEED, 2 }, { 0x0649, 0xFEEF, 2 }, { 0x064A, 0xFEF1, 4 },
            // Persian: peh, tcheh, jeh, keheh, gaf, farsi yeh (Presentation Forms-A)
            { 0x067E, 0xFB56, 4 }, { 0x0686, 0xFB7A, 4 }, { 0x0698, 0xFB8A, 2 }, { 0x06A9, 0xFB8E, 4 },
            { 0x06AF, 0xFB92, 4 }, { 0x06CC, 0xFBFC, 4 },
        };

        // Alef after lam: the lam-alef ligature's isolated form (its final form is the next code).
        static readonly int[,] LamAlef = { { 0x0622, 0xFEF5 }, { 0x0623, 0xFEF7 }, { 0x0625, 0xFEF9 }, { 0x0627, 0xFEFB } };

        const char Lam = '\u0644', Tatweel = '\u0640';
        const string Mirrored = "()[]{}<>\u00AB\u00BB";

        static readonly Dictionary<char, (char first, int count)> Forms = new Dictionary<char, (char, int)>();
        static readonly Dictionary<char, char> Ligatures = new Dictionary<char, char>();

        static ArabicFixer()
        {
            for (int i = 0; i < Letters.GetLength(0); i++) Forms[(char)Letters[i, 0]] = ((char)Letters[i, 1], Letters[i, 2]);
            for (int i = 0; i < LamAlef.GetLength(0); i++) Ligatures[(char)LamAlef[i, 0]] = (char)LamAlef[i, 1];
        }

        /// <summary>Shapes and reorders each line of the text; lines without right-to-left letters come back unchanged.</summary>
        public static string Fix(string str)
        {
            if (string.IsNullOrEmpty(str)) return str;
            string[] lines = str.Split('\n');
            for (int i = 0; i < lines.Length; i++) lines[i] = ToVisualOrder(Shape(lines[i]));
            return string.Join("\n", lines);
        }

        static bool IsMark(char c) { return CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark; }
        static bool JoinsNext(char c) { return c == Tatweel || (Forms.TryGetValue(c, out var f) && f.count == 4); }
        static bool JoinsPrevious(char c) { return c == Tatweel || (Forms.TryGetValue(c, out var f) && f.count >= 2); }

        // Index of the nearest letter before/after i, stepping over combining marks (-1 or length if none).
        static int Neighbour(string s, int i, int step)
        {
            for (i += step; i >= 0 && i < s.Length; i += step) if (!IsMark(s[i])) return i;
            return i;
        }

        static string Shape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (!Forms.TryGetValue(c, out var form)) { sb.Append(c); continue; }
                int p = Neighbour(s, i, -1), n = Neighbour(s, i, 1);
                bool joinPrev = form.count >= 2 && p >= 0 && JoinsNext(s[p]);
                if (c == Lam && n < s.Length && Ligatures.TryGetValue(s[n], out char lig))
                {
                    sb.Append((char)(lig + (joinPrev ? 1 : 0)));
                    sb.Append(s, i + 1, n - i - 1);   // marks carried by the lam
                    i = n;
                    continue;
                }
                bool joinNext = form.count == 4 && n < s.Length && JoinsPrevious(s[n]);
                int offset = joinPrev && joinNext ? 3 : joinNext ? 2 : joinPrev ? 1 : 0;
                sb.Append((char)(form.first + offset));
            }
            return sb.ToString();
        }

        static bool IsRightToLeft(char c)
        {
            if (char.IsDigit(c)) return false;   // Arabic-Indic digits read left to right like Latin ones
            return (c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF');
        }

        // The line is a right-to-left paragraph: its order is reversed, except that runs of left-to-right
        // letters and digits (with the spaces and punctuation between them) keep their reading order.
        // A letter and its combining marks move as one unit; brackets in right-to-left runs are mirrored.
        static string ToVisualOrder(string s)
        {
            bool anyRtl = false;
            foreach (char c in s) anyRtl |= IsRightToLeft(c);
            if (!anyRtl) return s;

            List<string> units = new List<string>();
            List<int> dir = new List<int>();   // 1 = right-to-left, -1 = left-to-right, 0 = neutral
            for (int i = 0; i < s.Length; i++)
            {
                int start = i;
                while (i + 1 < s.Length && IsMark(s[i + 1])) i++;
                char c = s[start];
                units.Add(s.Substring(start, i - start + 1));
                dir.Add(IsRightToLeft(c) ? 1 : char.IsLetterOrDigit(c) ? -1 : 0);
            }
            for (int i = 0; i < units.Count; i++)
            {
                if (dir[i] != 0) continue;
                int a = i - 1, b = i + 1;
                while (a >= 0 && dir[a] == 0) a--;
                while (b < units.Count && dir[b] == 0) b++;
                bool ltr = a >= 0 && b < units.Count && dir[a] == -1 && dir[b] == -1;
                for (int k = i; k < b; k++) dir[k] = ltr ? -1 : 1;
            }

            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = units.Count - 1; i >= 0; i--)
            {
                if (dir[i] == -1)
                {
                    int start = i;
                    while (start > 0 && dir[start - 1] == -1) start--;
                    for (int k = start; k <= i; k++) sb.Append(units[k]);
                    i = start;
                    continue;
                }
                string u = units[i];
                int m = Mirrored.IndexOf(u[0]);
                sb.Append(m < 0 ? u : (char)Mirrored[m ^ 1] + u.Substring(1));
            }
            return sb.ToString();
        }
    }
}
