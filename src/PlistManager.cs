using UnityEngine;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using Claunia.PropertyList;

/// <summary>
/// Reads and writes property lists (plist XML) as plain collections: a dict becomes a Hashtable, an
/// array an ArrayList, and every scalar a string, so callers cast values with (string) and parse
/// them. Parsing and writing are done by the plist-cil package.
/// </summary>
public class PlistManager
{
	/// <summary>
	/// Parses the plist text and adds the root dict's entries to result. Integers and reals come
	/// back in invariant form ("5", "0.5"). Returns false, and logs the reason, when the text is not
	/// a plist or its root is not a dict.
	/// </summary>
	public static bool ParsePListFile(string xmlText, ref Hashtable result)
	{
		NSDictionary root;
		try
		{
			root = (NSDictionary)PropertyListParser.Parse(Encoding.UTF8.GetBytes(xmlText));
		}
		catch (System.Exception e)
		{
			Debug.LogError("PlistManager: the plist could not be read: " + e.Message);
			return false;
		}

		foreach (var entry in root)
		{
			result[entry.Key] = ToPlain(entry.Value);
		}
		return true;
	}

	/// <summary>
	/// Writes data as plist XML to path. Values may be Hashtables, ArrayLists, strings and floats.
	/// Returns false, and logs the reason, when the file cannot be written.
	/// </summary>
	public static bool SavePlistToFile(string path, Hashtable data)
	{
		try
		{
			File.WriteAllText(path, ToPlist(data).ToXmlPropertyList(), new UTF8Encoding(false));
			return true;
		}
		catch (System.Exception e)
		{
			Debug.LogError("PlistManager: could not save " + path + ": " + e.Message);
			return false;
		}
	}

	static object ToPlain(NSObject value)
	{
		if (value is NSDictionary)
		{
			Hashtable table = new Hashtable();
			foreach (var entry in (NSDictionary)value)
			{
				table[entry.Key] = ToPlain(entry.Value);
			}
			return table;
		}

		if (value is NSArray)
		{
			ArrayList list = new ArrayList();
			foreach (NSObject item in (NSArray)value)
			{
				list.Add(ToPlain(item));
			}
			return list;
		}

		if (value is NSString)
		{
			return ((NSString)value).Content;
		}

		NSNumber number = (NSNumber)value;
		if (number.isInteger())
		{
			return number.ToLong().ToString(CultureInfo.InvariantCulture);
		}
		return number.ToDouble().ToString("R", CultureInfo.InvariantCulture);
	}

	static NSObject ToPlist(object value)
	{
		if (value is string)
		{
			return new NSString((string)value);
		}

		if (value is Hashtable)
		{
			NSDictionary dict = new NSDictionary();
			foreach (DictionaryEntry entry in (Hashtable)value)
			{
				dict.Add((string)entry.Key, ToPlist(entry.Value));
			}
			return dict;
		}

		if (value is ArrayList)
		{
			ArrayList list = (ArrayList)value;
			NSObject[] items = new NSObject[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				items[i] = ToPlist(list[i]);
			}
			return new NSArray(items);
		}

		// A float goes through its shortest text form, so 0.1f is written as 0.1, not as the
		// nearest double.
		return new NSNumber(double.Parse(((float)value).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
	}
}
