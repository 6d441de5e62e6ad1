// Stand-in for the Unity engine: SystemInfo, the device's description; the host may set each value.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public sealed class SystemInfo
    {
        SystemInfo() { }

        static string s_DeviceUniqueIdentifier;

        /// <summary>A stable id of this machine (a hash of its name), unless the host sets another.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_DeviceUniqueIdentifier == null)
                {
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes("device:" + Environment.MachineName));
                    s_DeviceUniqueIdentifier = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return s_DeviceUniqueIdentifier;
            }
            set { s_DeviceUniqueIdentifier = value; }
        }

        public static string deviceModel { get; set; } = "Headless Device";
        public static string operatingSystem { get; set; } = RuntimeInformation.OSDescription;
    }
}
