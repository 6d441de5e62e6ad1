// Stands in for the Reporter asset (the in-game log viewer): it keeps the log lines written while it is alive
// and draws nothing. The engine stand-in writes the log to standard output, so the Reporter reads it there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    /// <summary>The log lines written since this Reporter awoke, oldest first.</summary>
    public readonly List<string> logs = new List<string>();

    TextWriter previous, installed;

    void Awake()
    {
        previous = Console.Out;
        Console.SetOut(new LogTap(previous, logs));
        installed = Console.Out;
    }

    void OnDestroy()
    {
        if (installed != null && Console.Out == installed) Console.SetOut(previous);
        installed = null;
    }

    /// <summary>The viewer's drawing, called from OnGUI by ReporterGUI: nothing is drawn headless.</summary>
    public void OnGUIDraw()
    {
    }

    // Passes everything on to the writer it replaced and keeps each finished line.
    sealed class LogTap : TextWriter
    {
        readonly TextWriter inner;
        readonly List<string> lines;
        readonly StringBuilder line = new StringBuilder();

        public LogTap(TextWriter inner, List<string> lines) { this.inner = inner; this.lines = lines; }

        public override Encoding Encoding { get { return inner.Encoding; } }

        public override void Write(char value)
        {
            inner.Write(value);
            Keep(value);
        }

        public override void Write(string value)
        {
            inner.Write(value);
            if (value != null) foreach (char c in value) Keep(c);
        }

        public override void Write(char[] buffer, int index, int count)
        {
            inner.Write(buffer, index, count);
            for (int i = index; i < index + count; i++) Keep(buffer[i]);
        }

        public override void Flush() { inner.Flush(); }

        void Keep(char c)
        {
            if (c == '\n') { lines.Add(line.ToString()); line.Clear(); }
            else if (c != '\r') line.Append(c);
        }
    }
}
