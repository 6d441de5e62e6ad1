using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Reads a CSV text asset from Resources into rows keyed by the header row. Every cell is kept as
/// a string, exactly as written (no trimming). Quoted cells may hold commas, line breaks and
/// doubled quotes ("" for one ").
/// </summary>
public class PRIDERIX_CSVReader
{
	/// <summary>
	/// resourceName is the Resources path without extension. Returns one dictionary per data row,
	/// with a key for every header column: cells missing at the end of a short row read as empty
	/// strings, and cells beyond the header are dropped. Blank lines are skipped. A missing asset
	/// gives an empty list.
	/// </summary>
	public static List<Dictionary<string, object>> Read(string resourceName)
	{
		List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();

		TextAsset data = Resources.Load(resourceName) as TextAsset;
		if (data == null)
		{
			Debug.LogError("CSV not found in Resources: " + resourceName);
			return rows;
		}

		List<List<string>> records = Parse(data.text);
		if (records.Count == 0)
		{
			return rows;
		}

		List<string> header = records[0];
		for (int r = 1; r < records.Count; r++)
		{
			List<string> record = records[r];
			Dictionary<string, object> row = new Dictionary<string, object>();
			for (int c = 0; c < header.Count; c++)
			{
				row[header[c]] = c < record.Count ? record[c] : string.Empty;
			}
			rows.Add(row);
		}
		return rows;
	}

	/// <summary>
	/// Splits the text into records of cells. Line ends may be \n, \r\n or \r. A line holding
	/// nothing at all gives no record.
	/// </summary>
	static List<List<string>> Parse(string text)
	{
		List<List<string>> records = new List<List<string>>();
		List<string> record = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool inQuotes = false;
		bool cellQuoted = false;

		int start = (text.Length > 0 && text[0] == '\uFEFF') ? 1 : 0;
		for (int i = start; i < text.Length; i++)
		{
			char ch = text[i];

			if (inQuotes)
			{
				if (ch == '"')
				{
					if (i + 1 < text.Length && text[i + 1] == '"')
					{
						cell.Append('"');
						i++;
					}
					else
					{
						inQuotes = false;
					}
				}
				else
				{
					cell.Append(ch);
				}
			}
			else if (ch == '"')
			{
				inQuotes = true;
				cellQuoted = true;
			}
			else if (ch == ',')
			{
				record.Add(cell.ToString());
				cell.Length = 0;
				cellQuoted = false;
			}
			else if (ch == '\r' || ch == '\n')
			{
				if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
				{
					i++;
				}
				EndRecord(records, ref record, cell, cellQuoted);
				cellQuoted = false;
			}
			else
			{
				cell.Append(ch);
			}
		}
		EndRecord(records, ref record, cell, cellQuoted);

		return records;
	}

	static void EndRecord(List<List<string>> records, ref List<string> record, StringBuilder cell, bool cellQuoted)
	{
		// An empty line (no cells yet, nothing read, no quotes) is not a record.
		if (record.Count > 0 || cell.Length > 0 || cellQuoted)
		{
			record.Add(cell.ToString());
			records.Add(record);
			record = new List<string>();
		}
		cell.Length = 0;
	}
}
