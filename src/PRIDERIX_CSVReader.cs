using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Reads a CSV text asset from Resources into rows keyed by the header row. Every cell is kept as
/// a string, exactly as written. Quoted cells may hold commas.
/// </summary>
public class PRIDERIX_CSVReader
{
	/// <summary>
	/// resourceName is the Resources path without extension. Returns one dictionary per data row.
	/// </summary>
	public static List<Dictionary<string, object>> Read(string resourceName)
	{
		TextAsset data = Resources.Load(resourceName) as TextAsset;
		List<List<string>> records = Parse(data.text);

		List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
		List<string> header = records[0];
		for (int r = 1; r < records.Count; r++)
		{
			// Rows shorter than the header, such as the blank lines LocalizationCSVGenerator ends
			// its file with, hold no term.
			if (records[r].Count < header.Count)
			{
				continue;
			}
			Dictionary<string, object> row = new Dictionary<string, object>();
			for (int c = 0; c < header.Count; c++)
			{
				row[header[c]] = records[r][c];
			}
			rows.Add(row);
		}
		return rows;
	}

	static List<List<string>> Parse(string text)
	{
		List<List<string>> records = new List<List<string>>();
		List<string> record = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool inQuotes = false;

		foreach (char ch in text)
		{
			if (ch == '"')
			{
				inQuotes = !inQuotes;
			}
			else if (ch == ',' && !inQuotes)
			{
				record.Add(cell.ToString());
				cell.Length = 0;
			}
			else if (ch == '\n' && !inQuotes)
			{
				record.Add(cell.ToString());
				cell.Length = 0;
				records.Add(record);
				record = new List<string>();
			}
			else
			{
				cell.Append(ch);
			}
		}
		// The last line, when the text does not end with a line break.
		if (record.Count > 0 || cell.Length > 0)
		{
			record.Add(cell.ToString());
			records.Add(record);
		}
		return records;
	}
}
