// Stand-in for the Prime31 plug-ins' Utils: logObject writes an object to the log (dictionaries and
// lists as JSON text).
using System.Collections;
using UnityEngine;

namespace Prime31
{
	public class Utils
	{
		public static void logObject(object result)
		{
			if (result is IDictionary || result is IList)
			{
				Debug.Log(MiniJSON.Json.Serialize(result));
			}
			else
			{
				Debug.Log(result == null ? "null" : result.ToString());
			}
		}
	}
}
