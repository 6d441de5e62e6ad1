// Stands in for the Reporter asset (the in-game log viewer): it keeps the log lines written while it is alive
// and draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    /// <summary>The log lines written since this Reporter awoke, oldest first.</summary>
    public readonly List<string> logs = new List<string>();

    void Awake()
    {
        Application.logMessageReceived += Keep;
    }

    void OnDestroy()
    {
        Application.logMessageReceived -= Keep;
    }

    void Keep(string condition, string stackTrace, LogType type)
    {
        logs.Add(condition);
    }

    /// <summary>The viewer's drawing, called from OnGUI by ReporterGUI: nothing is drawn headless.</summary>
    public void OnGUIDraw()
    {
    }
}
