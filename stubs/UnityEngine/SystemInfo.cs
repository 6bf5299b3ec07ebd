// Stands in for UnityEngine.SystemInfo: facts about the machine, from the .NET runtime. There is no
// graphics device here, so the graphics values say so.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        public static string deviceModel
        {
            get { return Environment.MachineName + " (" + RuntimeInformation.OSArchitecture + ")"; }
        }

        public static string graphicsDeviceVendor
        {
            get { return "none"; }
        }

        public static string graphicsDeviceName
        {
            get { return "Null Device"; }
        }
    }
}
