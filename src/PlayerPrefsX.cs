/*
 * Stores arrays and a Vector3 in PlayerPrefs as one string per key. Bool, int and float values are
 * joined with '|', and strings with '\n' or a chosen separator. A Vector3 goes through the float
 * array path. Setters refuse empty input and return false if PlayerPrefs.SetString throws; getters
 * split the stored string and convert each piece. Each getter returns an empty array when the key
 * is absent, and each overload with defaults instead returns defaultSize copies of defaultValue.
 */
using System;
using System.Text;
using UnityEngine;
 
public static class PlayerPrefsX
{
	public static bool SetVector3(string key, Vector3 vector)
	{
		return SetFloatArray(key, new[] {vector.x, vector.y, vector.z});
	}
 
	public static Vector3 GetVector3(string key)
	{
		var floatArray = GetFloatArray(key);
		// A missing key gives an empty array, so this returns Vector3.zero; elements past the
		// third are ignored.
		if (floatArray.Length < 3)
			return Vector3.zero;
		return new Vector3(floatArray[0], floatArray[1], floatArray[2]);
	}
 
	public static bool SetBoolArray(string key, params bool[] boolArray)
	{ 
		// Empty arrays are never written, so a key stored here always holds at least one element.
		if (boolArray.Length == 0)
			return false;

		var sb = new StringBuilder();
		// The last element is appended after the loop so no separator trails; for example [true,
		// false] becomes "True|False".
		for (int i = 0; i < boolArray.Length - 1; i++)
			sb.Append(boolArray[i]).Append("|");
		sb.Append(boolArray[boolArray.Length - 1]);

		try
		{
			PlayerPrefs.SetString(key, sb.ToString());
		}
		catch(Exception)
		{
			return false;
		}
		return true;
	}
 
	public static bool[] GetBoolArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{ 
			string[] sourceArray = PlayerPrefs.GetString(key).Split('|'); 
			bool[] boolArray = new bool[sourceArray.Length];
			for (int i = 0; i < sourceArray.Length; i++)
				boolArray[i] = Convert.ToBoolean(sourceArray[i]);
			return boolArray;
		}
		return new bool[0]; 
	}
 
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
	{
		// When the key exists, the stored array is returned whatever its length; defaultSize only
		// applies when the key is absent.
		if (PlayerPrefs.HasKey(key))
			return GetBoolArray(key);

		bool[] boolArray = new bool[defaultSize];
		for (int i = 0; i < defaultSize; i++)
			boolArray[i] = defaultValue;
		return boolArray;
	}
 
	public static bool SetIntArray(string key, params int[] intArray)
	{
		if (intArray.Length == 0)
			return false;

		var sb = new StringBuilder();
		for (int i = 0; i < intArray.Length - 1; i++)
			sb.Append(intArray[i]).Append("|");
		sb.Append(intArray[intArray.Length - 1]);

		try
		{
			PlayerPrefs.SetString(key, sb.ToString());
		}
		catch(Exception)
		{
			return false;
		}
		return true;
	}
 
	public static int[] GetIntArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{ 
			string[] sArray = PlayerPrefs.GetString(key).Split('|');

			int[] iArray = new int[sArray.Length];
			for (int i = 0; i < sArray.Length; i++)
				iArray[i] = Convert.ToInt32(sArray[i]);
			return iArray;
		} 

		return new int[0];
	}
 
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return GetIntArray(key);
		}
		int[] intArray = new int[defaultSize];
		for (int i = 0; i < defaultSize; i++)
			intArray[i] = defaultValue;
		return intArray;
	}
 
	public static bool SetFloatArray(string key, params float[] floatArray)
	{
		if (floatArray.Length == 0)
		{
			return false;
		}

		var sb = new StringBuilder();
		for (int i = 0; i < floatArray.Length - 1; i++)
		{
			sb.Append(floatArray[i]).Append("|");
		}
		sb.Append(floatArray[floatArray.Length - 1]);

		try
		{
			PlayerPrefs.SetString(key, sb.ToString());
		}
		catch(Exception)
		{
			return false;
		}
		return true;
	}
 
	public static float[] GetFloatArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			string[] sArray = PlayerPrefs.GetString(key).Split('|'); 
			float[] fArray = new float[sArray.Length];
			for (int i = 0; i < sArray.Length; i++)
				fArray[i] = Convert.ToSingle(sArray[i]);
			return fArray;
		}
		return new float[0];
	}
 
	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
			return GetFloatArray(key);

		float[] floatArray = new float[defaultSize];
		for (int i = 0; i < defaultSize; i++)
			floatArray[i] = defaultValue;
		return floatArray;
	}
 
	public static bool SetStringArray(string key, char separator, params string[] stringArray)
	{
		if (stringArray.Length == 0)
		{
			return false;
		}

		try
		{
			// An element that contains the separator reads back as several elements. A single
			// empty string is stored as "" and reads back as one empty element.
			PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
		}
		catch(Exception)
		{
			return false;
		}
		return true;
	}
 
	public static bool SetStringArray(string key, params string[] stringArray)
	{
		if (!SetStringArray(key, '\n', stringArray))
		{
			return false;
		}
		return true;
	}
 
	public static string[] GetStringArray(string key, char separator)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key).Split(separator); 
		}
		return new string[0];
	} 
 
	public static string[] GetStringArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key).Split('\n');
		}
		return new string[0];
	} 
 
	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
			return PlayerPrefs.GetString(key).Split(separator);
 
		string[] stringArray = new string[defaultSize];
		for (int i = 0; i < defaultSize; i++)
			stringArray[i] = defaultValue;
		return stringArray;
	} 
 
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
	{
		return GetStringArray(key, '\n', defaultValue, defaultSize);
	}
}
