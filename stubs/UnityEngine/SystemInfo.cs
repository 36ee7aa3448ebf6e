// Stand-in for UnityEngine.SystemInfo: describes the machine as a desktop.
using System;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel
		{
			get { return "PC"; }
		}

		public static string deviceName
		{
			get { return Environment.MachineName; }
		}

		public static DeviceType deviceType
		{
			get { return DeviceType.Desktop; }
		}

		/// <summary>Memory in megabytes.</summary>
		public static int systemMemorySize
		{
			get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
		}
	}
}
