// Stand-in for the vendor's controller update library (Controller_Update_Lib): it reads the image
// the program wrote (Intel HEX for a .hex file, raw bytes otherwise), reports progress through the
// callback handed to InitCallBack, and writes the version the image starts with (NUL-padded to 28
// bytes) to the simulated device (SimulatedDevices). A controller waiting in its bootloader (PID
// 1116) comes back under the normal PID it was updated with.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using IxlaZa;

namespace Airoha.Update
{
    public class Controller_Update_Lib
    {
        private const ushort BootloaderPid = 0x1116;
        private const int VersionSize = 28;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void ProgressCallback(int progress_percent);

        /// <summary>
        /// Kept as a plain Delegate: Mono hands back the caller's own delegate for a pointer made
        /// from a managed one, whatever type is asked for.
        /// </summary>
        private static Delegate progress;

        public static void InitCallBack(IntPtr progressCallback, byte reportId)
        {
            progress = Marshal.GetDelegateForFunctionPointer(progressCallback, typeof(ProgressCallback));
        }

        /// <summary>
        /// { device version, flash version }, empty strings when the device is absent.
        /// </summary>
        public string[] GetFWVersion(ushort vid, ushort pid, DevType devtype, bool isDongle)
        {
            SimulatedDevices.Device dev = SimulatedDevices.Find(vid, pid);
            return dev == null ? new[] { "", "" } : new[] { dev.DevVer, dev.FlashVer };
        }

        /// <summary>
        /// Resets the device: it is gone for about a second, then back.
        /// </summary>
        public void BackToDefault(ushort vid, ushort pid, DevType devtype, int mode)
        {
            SimulatedDevices.Hide(vid, pid, 1000);
        }

        public int Upgrade_Firmware_Process(ushort vid, ushort pid, ushort bcdpid, string path, int delay, DevType devtype, UpdateType updateType)
        {
            SimulatedDevices.Device dev = SimulatedDevices.Find(vid, pid) ?? SimulatedDevices.Find(vid, BootloaderPid);
            byte[] image = ReadImage(path);
            if (dev == null || image == null || image.Length < VersionSize)
            {
                return (int)UpgradeResult.FAIL;
            }
            string version = Encoding.ASCII.GetString(image, 0, VersionSize).TrimEnd('\0');
            if (version.Length == 0 || version.Contains("\0") || version.Contains(" "))
            {
                return (int)UpgradeResult.FAIL;
            }
            for (int percent = 0; percent <= 100; percent++)
            {
                progress?.DynamicInvoke(percent);
                Thread.Sleep(delay);
            }
            SimulatedDevices.Update(dev, pid, version, dev.FlashVer);
            return (int)UpgradeResult.SUCCESS;
        }

        /// <summary>
        /// The image's bytes, or null when the file is missing, empty or not valid Intel HEX.
        /// </summary>
        private static byte[] ReadImage(string path)
        {
            try
            {
                if (!string.Equals(Path.GetExtension(path), ".hex", StringComparison.OrdinalIgnoreCase))
                {
                    byte[] data = File.ReadAllBytes(path);
                    return data.Length == 0 ? null : data;
                }
                return DecodeHex(File.ReadAllLines(path));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Decodes data records (type 00) at their addresses, with extended segment (02) and linear
        /// (04) addresses, up to the end-of-file record (01). Any bad record throws.
        /// </summary>
        private static byte[] DecodeHex(string[] lines)
        {
            var image = new Dictionary<uint, byte>();
            uint baseAddress = 0;
            foreach (string line in lines)
            {
                string text = line.Trim();
                if (text.Length == 0)
                {
                    continue;
                }
                if (text[0] != ':' || text.Length % 2 == 0)
                {
                    throw new FormatException("not a HEX record: " + line);
                }
                byte[] record = new byte[(text.Length - 1) / 2];
                byte sum = 0;
                for (int i = 0; i < record.Length; i++)
                {
                    record[i] = byte.Parse(text.Substring(1 + i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                    sum += record[i];
                }
                if (record.Length < 5 || record.Length != record[0] + 5 || sum != 0)
                {
                    throw new FormatException("bad HEX record: " + line);
                }
                switch (record[3])
                {
                    case 0:
                        uint address = baseAddress + (uint)(record[1] << 8 | record[2]);
                        for (int i = 0; i < record[0]; i++)
                        {
                            image[address + (uint)i] = record[4 + i];
                        }
                        break;
                    case 1:
                        // The image runs from its lowest address to its highest; gaps read as erased
                        // flash (0xFF).
                        if (image.Count == 0)
                        {
                            return null;
                        }
                        uint first = image.Keys.Min();
                        byte[] data = Enumerable.Repeat((byte)0xFF, (int)(image.Keys.Max() - first + 1)).ToArray();
                        foreach (var pair in image)
                        {
                            data[pair.Key - first] = pair.Value;
                        }
                        return data;
                    case 2:
                        baseAddress = (uint)(record[4] << 8 | record[5]) << 4;
                        break;
                    case 4:
                        baseAddress = (uint)(record[4] << 8 | record[5]) << 16;
                        break;
                }
            }
            throw new FormatException("no end-of-file record");
        }
    }
}
