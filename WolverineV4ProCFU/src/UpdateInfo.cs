using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WolverineV4ProCFU
{
    /// <summary>
    /// The firmware package the program carries, read from Firmware\package.txt beside the exe: a
    /// section "[index]" per device (1 dongle, 2 controller) of "key=value" lines naming its ids,
    /// names, versions, image types and image files. Type 2 images are Intel HEX text, read by
    /// line; any other type is binary, read by sector.
    /// </summary>
    public class UpdateInfo
    {
        private const int SectorSize = 4096;

        private readonly Dictionary<int, Dictionary<string, string>> devices = new Dictionary<int, Dictionary<string, string>>();
        private readonly Dictionary<string, byte[]> images = new Dictionary<string, byte[]>();
        private readonly Dictionary<string, string[]> lines = new Dictionary<string, string[]>();

        public int CurDevIndex;
        public string ActDevFWVer;
        public string ActFlashFWVer;
        public int DevSameVer;
        public int FlashSameVer;

        public UpdateInfo()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Firmware");
            Dictionary<string, string> section = null;
            foreach (string line in File.ReadAllLines(Path.Combine(folder, "package.txt")).Select(l => l.Trim()))
            {
                if (line.StartsWith("["))
                {
                    devices[int.Parse(line.Trim('[', ']'))] = section = new Dictionary<string, string>();
                }
                else if (line.Contains("=") && !line.StartsWith("#"))
                {
                    string key = line.Substring(0, line.IndexOf('=')).Trim();
                    string value = line.Substring(line.IndexOf('=') + 1).Trim();
                    section[key] = value;
                    if (key.EndsWith("File"))
                    {
                        images[value] = File.ReadAllBytes(Path.Combine(folder, value));
                        lines[value] = File.ReadAllLines(Path.Combine(folder, value));
                    }
                }
            }
        }

        public string GetVID(int index) { return devices[index]["VID"]; }
        public string GetPID(int index) { return devices[index]["PID"]; }
        public string GetBLVID(int index) { return devices[index]["BLVID"]; }
        public string GetBLPID(int index) { return devices[index]["BLPID"]; }
        public string GetDeviceName(int index) { return devices[index]["DeviceName"]; }
        public string GetProductName(int index) { return devices[index]["ProductName"]; }
        public string GetDevFWVer(int index) { return devices[index]["DevFWVer"]; }
        public string GetFlashFWVer(int index) { return devices[index]["FlashFWVer"]; }

        /// <summary>
        /// Only a device whose package holds a flash image gets its flash firmware updated.
        /// </summary>
        public bool IsUpdateFlashFW(int index) { return devices[index].ContainsKey("FlashFWFile"); }

        public int GetDevFWType(int index) { return int.Parse(devices[index]["DevFWType"]); }
        public int GetFlashFWType(int index) { return int.Parse(devices[index]["FlashFWType"]); }

        public uint GetDevFWLineNum(int index) { return (uint)lines[devices[index]["DevFWFile"]].Length; }
        public uint GetFlashFWLineNum(int index) { return (uint)lines[devices[index]["FlashFWFile"]].Length; }
        public string GetDevFWLine(int index, int line) { return lines[devices[index]["DevFWFile"]][line]; }
        public string GetFlashFWLine(int index, int line) { return lines[devices[index]["FlashFWFile"]][line]; }

        public long GetDevFWFileSize(int index) { return images[devices[index]["DevFWFile"]].LongLength; }
        public long GetFlashFWFileSize(int index) { return images[devices[index]["FlashFWFile"]].LongLength; }
        public byte[] GetDevFWFWSector(int index, int sector) { return Sector(images[devices[index]["DevFWFile"]], sector); }
        public byte[] GetFlashFWFWSector(int index, int sector) { return Sector(images[devices[index]["FlashFWFile"]], sector); }

        private static byte[] Sector(byte[] image, int sector)
        {
            return image.Skip(sector * SectorSize).Take(SectorSize).ToArray();
        }
    }
}
