/*
 * Reads and writes JSON files as string-keyed dictionaries through MiniJSON, and reads typed
 * values out of such dictionaries. Every getter follows the same rule: a null dictionary, a
 * missing key or a value that fails to convert gives the caller's default instead of an exception.
 * The id getters add a second rule: a null or empty value becomes the noID id. vector3ToDict and
 * the single-dictionary getVector3FromDict are the write and read sides of the same {"x","y","z"}
 * layout.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using MiniJSON;

public class ParserUtil
{

    #region Load file
    /// <summary>
    /// Returns null when the file is missing, can't be opened or is empty. It also returns null
    /// when the JSON top level is not an object, for example an array, because of the as cast.
    /// </summary>
    public static Dictionary<string, object> load(string path)
    {
        if (!SystemUtil.fileExists(path))
        {
            Debugger.LogError("[ParserUtil - load] FileNotFoundException File : " + path);
            return null;
        }

        StreamReader file = null;

        try
        {
            file = File.OpenText(path);
        }
        catch (Exception e)
        {
            Debugger.LogError("[ParserUtil - load] Exception File : " + path + " - " + e.Message);
            return null;
        }

        string json = file.ReadToEnd();
				
        // The reader is closed as soon as the whole text is in memory, before parsing.
        file.Close();
				
        if (string.IsNullOrEmpty(json))
        {
            return null;
        }

        Dictionary<string, object> result = null;
				
        try
        {	
            result = Json.Deserialize(json) as Dictionary<string, object>;
        }
        catch (FileNotFoundException fnfe)
        {
            Debugger.LogError("[ParserUtil - load] FileNotFoundException File : " + path + " - " + fnfe.Message);
            return null;
        }
        catch (DirectoryNotFoundException dnfe)
        {
            Debugger.LogError("[ParserUtil - load] DirectoryNotFoundException File : " + path + " - " + dnfe.Message);
            return null;
        }

        return result;
    }

    /// <summary>
    /// With force false, an existing file makes this throw FileExistsException instead of returning
    /// false. With force true the old file is deleted first. A failure to delete or write is logged
    /// and gives false.
    /// </summary>
    public static bool save(Dictionary<string, object> data, string path, bool force = false)
    {
        if (!force && SystemUtil.fileExists(path))
        {
            throw new FileExistsException("File already exists : " + path);
        }

        if (SystemUtil.fileExists(path) && force)
        {
            try
            {
                File.Delete(path);
            }
            catch (Exception e)
            {
                Debugger.LogException(e);
                return false;
            }
        }

        // Creates the parent directory first, so a first save into a new folder can succeed.
        SystemUtil.createDir(SystemUtil.dirName(path, true));

        try
        {
            File.WriteAllText( path, Json.Serialize(data));
        }
        catch (Exception e)
        {
            Debugger.LogException(e);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same serialisation as save, but returns the text instead of writing it.
    /// </summary>
    public static string encode(Dictionary<string, object> data)
    {
        return Json.Serialize( data);
    }

    #endregion

    #region Dictionnary getters
    /// <summary>
    /// A value that isn't a list fails on Count, and a null element fails on ToString; both go to
    /// the catch and give the default. Other elements become strings, so [1, "a"] gives {"1", "a"}.
    /// </summary>
    public static string[] getStringArrayFromDict(Dictionary<string, object> dict, string key, string[] defaultValue = null)
    {
        try
        {
            if (dict != null && dict.ContainsKey(key))
            {
                List<object> tmp = dict[key] as List<object>;
                List<string> ret = new List<string>(tmp.Count);
                foreach (object el in tmp)
                {
                    ret.Add(el.ToString());
                }
                return ret.ToArray();
            }
        }
        catch
        {
            return defaultValue;
        }
		
        return defaultValue;
    }
		
    public static string getStringFromDict(Dictionary<string, object> dict, string key, string defaultValue = "")
    {
        try
        {
            if (dict != null && dict.ContainsKey(key))
            {
                // Convert.ToString turns a null value into an empty string, so a present key
                // holding null gives "" rather than the default.
                return Convert.ToString( dict[key]);
            }
        }
        catch
        {
            return defaultValue;
        }
		
        return defaultValue;
    }
	
	
    public static int getInt32FromDict(Dictionary<string, object> dict, string key, int defaultValue = 0)
    {
        try
        {
            if (dict != null && dict.ContainsKey(key))
            {
                // MiniJSON gives numbers as long or double. Convert.ToInt32 rounds doubles to the
                // nearest even integer on ties, so 2.5 gives 2. Values outside the int range throw
                // and give the default.
                return Convert.ToInt32( dict[key]);
            }
        }
        catch
        {
            return defaultValue;
        }
		
        return defaultValue;
    }

    public static long getInt64FromDict( Dictionary<string,object> dict, string key,long defaultValue = 0)
    {
        try
        {
            if( dict != null && dict.ContainsKey( key) )
            {
                // Numeric text such as "42" is parsed too; non-numeric text throws and gives the
                // default.
                return Convert.ToInt64( dict[key]);
            }
        }
        catch
        {
            return defaultValue;
        }

        return defaultValue;
    }

    public static ulong getUInt64FromDict( Dictionary<string,object> dict, string key, ulong defaultValue = 0)
    {
        try
        {
            if( dict != null && dict.ContainsKey( key) )
            {
                // Negative values throw OverflowException and give the default, so -5 gives
                // defaultValue.
                return Convert.ToUInt64( dict[key]);
            }
        }
        catch
        {
            return defaultValue;
        }

        return defaultValue;
    }
    
    public static uint getUInt32FromDict(Dictionary<string, object> dict, string key, uint defaultValue = 0)
    {
        try
        {
            if (dict != null && dict.ContainsKey(key))
            {
                // Negative values and values above uint.MaxValue throw and give the default.
                return Convert.ToUInt32( dict[key]);
            }
        }
        catch
        {
            return defaultValue;
        }
		
        return defaultValue;
    }
    /// <summary>
    /// A present key holding null returns null even when defaultValue is set. A missing key or a
    /// value that fails to convert returns defaultValue.
    /// </summary>
    public static uint? getUIntNullableFromDict(Dictionary<string, object> dict, string key, uint? defaultValue = null)
    {
        if (dict != null && dict.ContainsKey(key))
        {
            if( dict[key] == null)
            {
                return null;
            }

            try
            {
                return Convert.ToUInt32(dict[key]);
            }
            catch
            {
                return defaultValue;
            }
        }

        return defaultValue;
    }

    
    
    /// <summary>
    /// Accepts a stored nation id in several forms. null or "" gives noID, a NationId is returned
    /// as it is, other text goes to NationId.parse, and anything else is converted to uint and
    /// cast. Only a failed numeric conversion returns defaultValue unchanged, so a null default can
    /// come back there, while a missing key turns a null default into noID. Exceptions from parse
    /// are not caught here.
    /// </summary>
    public static NationId getNationIdFromDict(Dictionary<string, object> dict, string key, NationId defaultValue = null)
    {
        if (dict != null && dict.ContainsKey(key))
        {

            if( dict[key] == null)
            {
                return (NationId)TallenorId.noID;
            }
            else if( dict[key] is NationId)
            {
                return dict[key] as NationId;
            }
            else if( dict[key] is string)
            {
                if( (dict[key] as string) == string.Empty)
                {
                    return (NationId)TallenorId.noID;
                }
                else
                {
                    return NationId.parse( dict[key] as string);
                }
            }

            try
            {
                return (NationId)Convert.ToUInt32(dict[key]);
            }
            catch
            {
                return defaultValue;
            }

        }
        return (defaultValue == null) ? (NationId)TallenorId.noID : defaultValue;
    }
    
    /// <summary>
    /// Same rules as getNationIdFromDict, for RegionId.
    /// </summary>
    public static RegionId getRegionIdFromDict(Dictionary<string, object> dict, string key, RegionId defaultValue = null)
    {
        if (dict != null && dict.ContainsKey(key))
        {

            if( dict[key] == null)
            {
                return (RegionId)TallenorId.noID;
            }
            else if( dict[key] is RegionId)
            {
                return dict[key] as RegionId;
            }
            else if( dict[key] is string)
            {
                if( (dict[key] as string) == string.Empty)
                {
                    return (RegionId)TallenorId.noID;
                }
                else
                {
                    return RegionId.parse( dict[key] as string);
                }
            }

            try
            {
                return (RegionId)Convert.ToUInt32(dict[key]);
            }
            catch
            {
                return defaultValue;
            }

        }
        return (defaultValue == null) ? (RegionId)TallenorId.noID : defaultValue;
    }
    
    /// <summary>
    /// Same rules as getNationIdFromDict, for UnitId.
    /// </summary>
    public static UnitId getUnitIdFromDict(Dictionary<string, object> dict, string key, UnitId defaultValue = null)
    {
        if (dict != null && dict.ContainsKey(key))
        {

            if( dict[key] == null)
            {
                return (UnitId)TallenorId.noID;
            }
            else if( dict[key] is UnitId)
            {
                return dict[key] as UnitId;
            }
            else if( dict[key] is string)
            {
                if( (dict[key] as string) == string.Empty)
                {
                    return (UnitId)TallenorId.noID;
                }
                else
                {
                    return UnitId.parse( dict[key] as string);
                }
            }

            try
            {
                return (UnitId)Convert.ToUInt32(dict[key]);
            }
            catch
            {
                return defaultValue;
            }

        }
        return (defaultValue == null) ? (UnitId)TallenorId.noID : defaultValue;
    }
    
    /// <summary>
    /// Same rules as getNationIdFromDict, for OrderId.
    /// </summary>
    public static OrderId getOrderIdFromDict(Dictionary<string, object> dict, string key, OrderId defaultValue = null)
    {
        if (dict != null && dict.ContainsKey(key))
        {

            if( dict[key] == null)
            {
                return (OrderId)TallenorId.noID;
            }
            else if( dict[key] is OrderId)
            {
                return dict[key] as OrderId;
            }
            else if( dict[key] is string)
            {
                if( (dict[key] as string) == string.Empty)
                {
                    return (OrderId)TallenorId.noID;
                }
                else
                {
                    return OrderId.parse( dict[key] as string);
                }
            }

            try
            {
                return (OrderId)Convert.ToUInt32(dict[key]);
            }
            catch
            {
                return defaultValue;
            }

        }
        return (defaultValue == null) ? (OrderId)TallenorId.noID : defaultValue;
    }
    
    
    /// <summary>
    /// Same rules as getNationIdFromDict, for PlayerId.
    /// </summary>
    public static PlayerId getPlayerIdFromDict(Dictionary<string, object> dict, string key, PlayerId defaultValue = null)
    {
        if (dict != null && dict.ContainsKey(key))
        {

            if( dict[key] == null)
            {
                return (PlayerId)TallenorId.noID;
            }
            else if( dict[key] is PlayerId)
            {
                return dict[key] as PlayerId;
            }
            else if( dict[key] is string)
            {
                if( (dict[key] as string) == string.Empty)
                {
                    return (PlayerId)TallenorId.noID;
                }
                else
                {
                    return PlayerId.parse( (dict[key] as string));
                }
            }

            try
            {
                return (PlayerId)Convert.ToUInt32(dict[key]);
            }
            catch
            {
                return defaultValue;
            }

        }
        return (defaultValue == null) ? (PlayerId)TallenorId.noID : defaultValue;
    }

    public static double getDoubleFromDict(Dictionary<string, object> dict, string key, double defaultValue = 0.0f)
    {
        try
        {
            if (dict != null && dict.ContainsKey(key))
            {
                // Numeric text such as "1.5" is parsed too, using the current culture's number
                // format.
                return Convert.ToDouble(dict[key]);
            }
        }
        catch
        {
            return defaultValue;
        }

        return defaultValue;
    }

    public static float getFloatFromDict(Dictionary<string, object> dict, string key, float defaultValue = 0.0f)
    {
        try
        {
            if (dict != null && dict.ContainsKey(key))
            {
                // Converts through decimal, so values beyond the decimal range, NaN or infinity
                // throw and give the default.
                return (float)Convert.ToDecimal(dict[key]);
            }
        }
        catch
        {
            return defaultValue;
        }
		
        return defaultValue;
    }
    public static decimal getDecimalFromDict(Dictionary<string, object> dict, string key, decimal defaultValue = 0.0m)
    {
        try
        {
            if (dict != null && dict.ContainsKey(key))
            {
                // Text is parsed with the current culture; non-numeric text gives the default.
                return Convert.ToDecimal(dict[key]);
            }
        }
        catch
        {
            return defaultValue;
        }
		
        return defaultValue;
    }
	
	public static bool getBooleanFromDict(Dictionary<string, object> dict, string key, bool defaultValue = false)
	{
		try
		{
			if (dict != null && dict.ContainsKey(key))
			{
				// Convert.ToBoolean accepts "true" and "false" text in any letter case and treats
				// any non-zero number as true.
				return Convert.ToBoolean(dict[key]);
			}
		}
		catch
		{
			return defaultValue;
		}
		
		return defaultValue;
	}
	
	/// <summary>
	/// Reads a nested {"x","y","z"} object under key, and missing components become 0. A value that
	/// isn't an object gives (0, 0, 0), not defaultValue, because the null dictionary makes every
	/// component fall back to 0. Only a missing key keeps defaultValue.
	/// </summary>
	public static Vector3 getVector3FromDict(Dictionary<string, object> dict, string key, Vector3 defaultValue = default(Vector3))
	{
		Vector3 result = defaultValue;
		
		try
		{
			if (dict != null && dict.ContainsKey(key))
			{
                Dictionary<string, object> tmp = dict[key] as Dictionary<string, object>;

				float x = getFloatFromDict(tmp, "x", 0.0f);
				float y = getFloatFromDict(tmp, "y", 0.0f);
				float z = getFloatFromDict(tmp, "z", 0.0f);
				result = new Vector3(x, y, z);
				tmp = null;
			}
		}
		catch
		{
			return result;
		}
		
		return result;
	}
	
	/// <summary>
	/// Reads x, y and z straight from dict; each missing component keeps the matching part of
	/// defaultValue, so {"x": 2} with default (1, 1, 1) gives (2, 1, 1).
	/// </summary>
	public static Vector3 getVector3FromDict(Dictionary<string, object> dict, Vector3 defaultValue = default(Vector3))
	{
		try
		{			
			float x = getFloatFromDict(dict, "x", defaultValue.x);
			float y = getFloatFromDict(dict, "y", defaultValue.y);
			float z = getFloatFromDict(dict, "z", defaultValue.z);
			return new Vector3(x, y, z);

        }
        catch
        {
            return defaultValue;
		}
	}

    /// <summary>
    /// Writes the layout read by the single-dictionary getVector3FromDict, or by the keyed one when
    /// stored under a key.
    /// </summary>
    public static Dictionary<string, object> vector3ToDict(Vector3 vector)
    {
        Dictionary<string, object> result = new Dictionary<string, object>();

        result["x"] = vector.x;
        result["y"] = vector.y;
        result["z"] = vector.z;

        return result;
    }
    #endregion


}
