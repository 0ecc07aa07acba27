// Stand-in: the simulated USB devices that both device stand-ins (LibControl here and DeviceLib)
// work on in place of real hardware. A plain text file lists one attached device a line,
// "VID PID device-version [flash-version]" with hex ids; '#' starts a comment. The file is read on
// every call, so editing it plugs, unplugs or ages a device while the program runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public static class SimulatedDevices
{
    public class Device
    {
        public ushort Vid;
        public ushort Pid;
        public string DevVer;
        public string FlashVer;
    }

    private static readonly object fileLock = new object();
    private static readonly Dictionary<uint, DateTime> hiddenUntil = new Dictionary<uint, DateTime>();

    /// <summary>
    /// SIMULATED_DEVICES names the list; by default it is devices.txt beside the running program.
    /// </summary>
    public static string FilePath
    {
        get
        {
            return Environment.GetEnvironmentVariable("SIMULATED_DEVICES")
                ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt");
        }
    }

    /// <summary>
    /// The attached device with these ids, or null when it is not listed or is being reset.
    /// </summary>
    public static Device Find(ushort vid, ushort pid)
    {
        lock (fileLock)
        {
            DateTime until;
            if (hiddenUntil.TryGetValue(Key(vid, pid), out until) && DateTime.Now < until)
            {
                return null;
            }
            foreach (string line in ReadLines())
            {
                Device dev = Parse(line);
                if (dev != null && dev.Vid == vid && dev.Pid == pid)
                {
                    return dev;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Rewrites the device's line with its new PID and versions; other lines stay as they are.
    /// </summary>
    public static void Update(Device dev, ushort pid, string devVer, string flashVer)
    {
        lock (fileLock)
        {
            string[] lines = ReadLines();
            for (int i = 0; i < lines.Length; i++)
            {
                Device listed = Parse(lines[i]);
                if (listed != null && listed.Vid == dev.Vid && listed.Pid == dev.Pid)
                {
                    lines[i] = string.Format("{0:X4} {1:X4} {2} {3}", dev.Vid, pid, devVer, flashVer).TrimEnd();
                    File.WriteAllLines(FilePath, lines);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// The device drops off the bus for the given time, as it does while it resets.
    /// </summary>
    public static void Hide(ushort vid, ushort pid, int milliseconds)
    {
        lock (fileLock)
        {
            hiddenUntil[Key(vid, pid)] = DateTime.Now.AddMilliseconds(milliseconds);
        }
    }

    private static uint Key(ushort vid, ushort pid)
    {
        return ((uint)vid << 16) | pid;
    }

    private static string[] ReadLines()
    {
        return File.Exists(FilePath) ? File.ReadAllLines(FilePath) : new string[0];
    }

    private static Device Parse(string line)
    {
        int comment = line.IndexOf('#');
        string[] fields = (comment < 0 ? line : line.Substring(0, comment))
            .Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        ushort vid, pid;
        if (fields.Length < 3
            || !ushort.TryParse(fields[0], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out vid)
            || !ushort.TryParse(fields[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out pid))
        {
            return null;
        }
        return new Device { Vid = vid, Pid = pid, DevVer = fields[2], FlashVer = fields.Length > 3 ? fields[3] : "" };
    }
}
