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
	/// Parses the plist text and adds the root dict's entries to result (a new Hashtable if it is
	/// null). Integers and reals come back in invariant form ("5", "0.5"), booleans as "true" or
	/// "false", dates as ISO 8601 text and data as Base64. Returns false, and logs the reason, when
	/// the text is empty, is not a plist, or its root is not a dict.
	/// </summary>
	public static bool ParsePListFile(string xmlText, ref Hashtable result)
	{
		if (string.IsNullOrEmpty(xmlText))
		{
			Debug.LogError("PlistManager: nothing to parse");
			return false;
		}

		NSObject root = null;
		try
		{
			root = PropertyListParser.Parse(Encoding.UTF8.GetBytes(xmlText));
		}
		catch (System.Exception e)
		{
			Debug.LogError("PlistManager: the plist could not be parsed: " + e.Message);
			return false;
		}

		NSDictionary rootDict = root as NSDictionary;
		if (rootDict == null)
		{
			Debug.LogError("PlistManager: the plist root is not a dict");
			return false;
		}

		if (result == null)
		{
			result = new Hashtable();
		}

		foreach (var entry in rootDict)
		{
			result[entry.Key] = ToPlain(entry.Value);
		}
		return true;
	}

	/// <summary>
	/// Writes data as plist XML to path, creating its folder if needed. Values may be Hashtables
	/// (or other IDictionary), ArrayLists (or other IList), strings, bools, integer and floating
	/// types; anything else is written as its ToString(). A null value in a dict is left out, and a
	/// null element of an array is written as an empty string. Returns false, and logs the reason,
	/// when the file cannot be written.
	/// </summary>
	public static bool SavePlistToFile(string path, Hashtable data)
	{
		try
		{
			string folder = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(folder))
			{
				Directory.CreateDirectory(folder);
			}

			NSObject root = ToPlist(data != null ? data : new Hashtable());
			File.WriteAllText(path, root.ToXmlPropertyList(), new UTF8Encoding(false));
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

		if (value is NSNumber)
		{
			NSNumber number = (NSNumber)value;
			if (number.isBoolean())
			{
				return number.ToBool() ? "true" : "false";
			}
			if (number.isInteger())
			{
				return number.ToLong().ToString(CultureInfo.InvariantCulture);
			}
			return number.ToDouble().ToString("R", CultureInfo.InvariantCulture);
		}

		if (value is NSDate)
		{
			return ((NSDate)value).Date.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
		}

		if (value is NSData)
		{
			return System.Convert.ToBase64String(((NSData)value).Bytes);
		}

		return value != null ? value.ToString() : string.Empty;
	}

	static NSObject ToPlist(object value)
	{
		if (value == null)
		{
			return new NSString(string.Empty);
		}

		if (value is string)
		{
			return new NSString((string)value);
		}

		if (value is IDictionary)
		{
			NSDictionary dict = new NSDictionary();
			foreach (DictionaryEntry entry in (IDictionary)value)
			{
				if (entry.Value != null)
				{
					dict.Add(entry.Key.ToString(), ToPlist(entry.Value));
				}
			}
			return dict;
		}

		if (value is IList)
		{
			IList list = (IList)value;
			NSObject[] items = new NSObject[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				items[i] = ToPlist(list[i]);
			}
			return new NSArray(items);
		}

		if (value is bool)
		{
			return new NSNumber((bool)value);
		}

		if (value is int || value is long || value is short || value is byte || value is uint || value is ushort || value is sbyte)
		{
			return new NSNumber(System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
		}

		// A float goes through its shortest text form, so 0.1f is written as 0.1, not as the
		// nearest double.
		if (value is float)
		{
			return new NSNumber(double.Parse(((float)value).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
		}

		if (value is double || value is decimal)
		{
			return new NSNumber(System.Convert.ToDouble(value, CultureInfo.InvariantCulture));
		}

		return new NSString(value.ToString());
	}
}
