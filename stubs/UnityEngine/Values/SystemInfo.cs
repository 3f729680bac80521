// Stand-in for UnityEngine's SystemInfo, read from this machine (no graphics device: nothing renders).
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static int processorFrequency
        {
            get
            {
                string mhz = CpuInfo("cpu MHz");
                return mhz == null ? 0 : (int)double.Parse(mhz, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Without /proc/cpuinfo, as on Windows, this is the architecture name and
        /// processorFrequency is 0; Unity reports the real processor there.
        /// </summary>
        public static string processorType => CpuInfo("model name") ?? RuntimeInformation.ProcessArchitecture.ToString();

        public static int processorCount => Environment.ProcessorCount;

        public static string deviceUniqueIdentifier
        {
            get
            {
                const string path = "/etc/machine-id";
                return File.Exists(path) ? File.ReadAllText(path).Trim() : Environment.MachineName;
            }
        }

        public static string graphicsDeviceName => "Null Device";
        public static Rendering.GraphicsDeviceType graphicsDeviceType => Rendering.GraphicsDeviceType.Null;
        public static int graphicsShaderLevel => 0;
        public static int graphicsMemorySize => 0;

        // The first "key : value" line of /proc/cpuinfo with that key, or null.
        static string CpuInfo(string key)
        {
            const string path = "/proc/cpuinfo";
            if (!File.Exists(path))
            {
                return null;
            }
            foreach (string line in File.ReadLines(path))
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && line.Substring(0, colon).Trim() == key)
                {
                    return line.Substring(colon + 1).Trim();
                }
            }
            return null;
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType
    {
        Null = 4
    }
}
