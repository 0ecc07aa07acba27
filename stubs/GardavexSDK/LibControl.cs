// Stand-in for the Gardavex SDK binding (LibControl) and the device behind it: the real SDK is
// native vendor code that cannot be had here. It keeps the binding's called members only and does
// the work on the simulated devices (SimulatedDevices): it connects to a listed device, reads the
// FOTA package header from the file it is given, transfers the payload with progress, and on apply
// writes the package's version to the device as its flash version. Results go to result_cb (init-finished
// at once, the rest from a worker thread), in the status and message values of the update library.
using System;
using System.IO;
using System.Text;
using System.Threading;

public class LibControl
{
    public delegate void SDK_LogCallback(int level, string text);
    public delegate void SDK_ApiResultCallback(Result result);

    public struct Result
    {
        public int statusCode;
        public int msgID;
        public double extra1;
        public double extra2;
        public byte[] extra3;
    }

    public struct InitParam
    {
        public short vid;
        public short pid;
        public byte conn_dev_type;
        public byte target_dev_type;
        public SDK_LogCallback log_cb;
        public SDK_ApiResultCallback result_cb;

        public InitParam(int vid, int pid, int conn_dev_type, int target_dev_type, SDK_LogCallback log_cb, SDK_ApiResultCallback result_cb)
        {
            this.vid = (short)vid;
            this.pid = (short)pid;
            this.conn_dev_type = (byte)conn_dev_type;
            this.target_dev_type = (byte)target_dev_type;
            this.log_cb = log_cb;
            this.result_cb = result_cb;
        }
    }

    public struct FotaPackageInformation
    {
        public byte[] fw_name;
        public byte[] product_category;
        public byte[] version;
    }

    // Package header: type, firmware name, product category and version, NUL-padded.
    private const int NameSize = 64, CategorySize = 64, VersionSize = 28;
    private const int HeaderSize = 1 + NameSize + CategorySize + VersionSize;

    private const int STATUS_DFU_SUCCESS = 1, STATUS_FAIL = 4, STATUS_REBOOT = 5, STATUS_INIT = 11, STATUS_PROCESS = 12;
    private const int MSG_PROGRESS = 0x2710, MSG_INIT_FINISHED = 0x4E33;
    private const int LOG_INFO = 1;

    private static readonly object sessionLock = new object();
    private static InitParam session;
    private static int handle = -1;
    private static int lastHandle;
    private static string agentPath;

    public static int InitializeGardavexSDKEx(InitParam param)
    {
        lock (sessionLock)
        {
            session = param;
            Log(string.Format("init {0:X4}:{1:X4}", (ushort)param.vid, (ushort)param.pid));
            if (SimulatedDevices.Find((ushort)param.vid, (ushort)param.pid) == null)
            {
                return -1;
            }
            handle = ++lastHandle;
            // The link is up at once: init-finished comes before the handle is handed back.
            Post(STATUS_INIT, MSG_INIT_FINISHED, "");
            return handle;
        }
    }

    public static void CloseGardavexSDKEx()
    {
        lock (sessionLock)
        {
            if (handle != -1)
            {
                Log("close");
            }
            handle = -1;
            agentPath = null;
        }
    }

    /// <summary>
    /// Reads the package header; returns its package type, or -1 for an unreadable file.
    /// </summary>
    public static int GetDfuBinPackageInfoEx(int h, byte[] path, out FotaPackageInformation info)
    {
        info = new FotaPackageInformation { fw_name = new byte[NameSize], product_category = new byte[CategorySize], version = new byte[VersionSize] };
        byte[] header = ReadPackage(Encoding.UTF8.GetString(path), HeaderSize);
        if (h != handle || header == null)
        {
            return -1;
        }
        Array.Copy(header, 1, info.fw_name, 0, NameSize);
        Array.Copy(header, 1 + NameSize, info.product_category, 0, CategorySize);
        Array.Copy(header, 1 + NameSize + CategorySize, info.version, 0, VersionSize);
        return header[0];
    }

    /// <summary>
    /// The simulated devices carry no product category, so it is always unknown (-1).
    /// </summary>
    public static int GetProductCategoryEx(int h)
    {
        return -1;
    }

    public static int RequestDFUInfoEx(int h)
    {
        SimulatedDevices.Device dev = SimulatedDevices.Find((ushort)session.vid, (ushort)session.pid);
        if (h != handle || dev == null)
        {
            return -1;
        }
        Log("DFU info: version " + dev.DevVer + ", flash version " + dev.FlashVer);
        return 0;
    }

    public static int SetBatteryLevelEx(int h, int level)
    {
        Log("battery level " + level);
        return h == handle ? 0 : -1;
    }

    public static int SetDfuAgentFilepathEx(int h, byte[] path)
    {
        agentPath = Encoding.UTF8.GetString(path);
        return h == handle ? 0 : -1;
    }

    /// <summary>
    /// Only the agent is updated: a simulated device has no partner.
    /// </summary>
    public static int SetDfuPartnerFilepathEx(int h, byte[] path)
    {
        return h == handle ? 0 : -1;
    }

    /// <summary>
    /// Sends the payload after the header in twenty steps, posting the percent done after each;
    /// REBOOT then says the transfer is done and the firmware waits to be applied.
    /// </summary>
    public static int StartDataTransferEx(int h)
    {
        string path = agentPath;
        return Run(h, () =>
        {
            byte[] package = ReadPackage(path, int.MaxValue);
            if (package == null)
            {
                Log("cannot read " + path);
                Post(STATUS_FAIL, 0, "");
                return;
            }
            int payload = package.Length - HeaderSize;
            for (int step = 0; step <= 20 && h == handle; step++)
            {
                Log("sent " + payload * step / 20 + " of " + payload + " bytes");
                Post(STATUS_PROCESS, MSG_PROGRESS, (step * 5).ToString());
                Thread.Sleep(20);
            }
            Post(STATUS_REBOOT, MSG_PROGRESS, "");
        });
    }

    /// <summary>
    /// The device restarts on the new firmware: its flash version becomes the package's.
    /// </summary>
    public static int ApplyNewFirmwareEx(int h, int level)
    {
        string path = agentPath;
        ushort vid = (ushort)session.vid, pid = (ushort)session.pid;
        return Run(h, () =>
        {
            byte[] header = ReadPackage(path, HeaderSize);
            SimulatedDevices.Device dev = SimulatedDevices.Find(vid, pid);
            if (header == null || dev == null)
            {
                Post(STATUS_FAIL, 0, "");
                return;
            }
            Post(STATUS_REBOOT, 0, "Connect OK");
            string version = Encoding.ASCII.GetString(header, 1 + NameSize + CategorySize, VersionSize).TrimEnd('\0');
            SimulatedDevices.Update(dev, pid, dev.DevVer, version);
            Log("flash version " + version);
            Post(STATUS_DFU_SUCCESS, 0, "");
        });
    }

    /// <summary>
    /// The first count bytes of a package file (all of it for int.MaxValue), or null when the file
    /// is missing or shorter than its header.
    /// </summary>
    private static byte[] ReadPackage(string path, int count)
    {
        try
        {
            byte[] data = File.ReadAllBytes(path);
            if (data.Length < HeaderSize)
            {
                return null;
            }
            Array.Resize(ref data, Math.Min(count, data.Length));
            return data;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Runs the work for an open session on a worker thread, as the SDK answers asynchronously.
    /// </summary>
    private static int Run(int h, Action work)
    {
        if (h == -1 || h != handle)
        {
            return -1;
        }
        new Thread(() => work()) { IsBackground = true }.Start();
        return 0;
    }

    private static void Post(int statusCode, int msgID, string text)
    {
        Result result = new Result { statusCode = statusCode, msgID = msgID, extra3 = Encoding.ASCII.GetBytes(text + "\0") };
        session.result_cb?.Invoke(result);
    }

    private static void Log(string text)
    {
        session.log_cb?.Invoke(LOG_INFO, text);
    }
}
