/*
 * Runs a firmware update on one device through the native LibControl SDK, using one shared
 * instance. Upgrade_Firmware_Process connects, waits for the SDK to report that init finished,
 * checks the package type of the file, sets the file paths and starts the transfer. It then waits
 * on status and applies the new firmware when REBOOT arrives. SDK results reach updateResult,
 * which queues them under mLock, and a background thread in updateMsg drains that queue. That
 * thread writes the shared fields mIsConnected, updatestatus and isrebootok, which the Wait
 * methods poll every millisecond, and it raises MessageChanged with progress.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using IxlaZa.Logger;

namespace IxlaZa.Protocol
{
    public class GardavexUpdate
    {
        private bool mIsConnected = false;
        /// <summary>
        /// Connect fills this with the ids, the device type and both callbacks before it hands it
        /// to the SDK.
        /// </summary>
        public LibControl.InitParam init_param = new LibControl.InitParam(-1, -1, -1, -1, null, null);
        public string TAG = "CONNECTION_UI";

        private FileLogger gLogger = FileLogger.Instance;

        /// <summary>
        /// Guards msgQueue against updateResult enqueuing, updateMsg dequeuing and Connect clearing
        /// it.
        /// </summary>
        private object mLock = new object();

        private Queue<MsgInfo> msgQueue = new Queue<MsgInfo>();


        /// <summary>
        /// Both delegates are held in fields, so they stay referenced while the native SDK holds
        /// them. render is static and built only once, so it stays bound to the instance that first
        /// connected.
        /// </summary>
        private LibControl.SDK_LogCallback printlog = null;
        private static LibControl.SDK_ApiResultCallback render = null;

        private Thread mMsgProcessThread;
        /// <summary>
        /// Keeps the updateMsg loop running; stopMsgThread clears it.
        /// </summary>
        private bool isRunning;

        /// <summary>
        /// Set to -1 when SDK init fails. Every later Ex call takes this handle, so Connect must
        /// run before them.
        /// </summary>
        private int ret_handle = -1;
        /// <summary>
        /// One copied SDK result; extra3 and data3_raw both take result.extra3.
        /// </summary>
        public class MsgInfo
        {
            public Int32 statusCode;
            public Int32 msgID;
            public double extra1;
            public double extra2;
            public byte[] extra3;
            public byte[] data3_raw;
        }


        private GardavexUpdate()
        {
            instance = this;
        }

        private static GardavexUpdate instance;
        /// <summary>
        /// Set when a REBOOT message after the first one carries "Connect OK". It lets a final
        /// TIMEOUT count as success.
        /// </summary>
        private bool isrebootok;

        public static GardavexUpdate Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GardavexUpdate();
                }
                return instance;
            }
        }

        /// <summary>
        /// Runs on every Connect: it turns logging on with prefix "Device0" and wraps gLogger.log
        /// as the SDK's log callback.
        /// </summary>
        private void InitLogger()
        {
            gLogger.initFileLogger("./ThirdPartyLib/log4net.config", "Device0", true);
            printlog = new LibControl.SDK_LogCallback(gLogger.log);
            gLogger.log((int)LogLevels.DEBUG, "tag = " + TAG + ", step = init logger");
        }

        /// <summary>
        /// This is the SDK result callback. It only copies the result and enqueues it; updateMsg
        /// interprets it on its own thread.
        /// </summary>
        private void updateResult(LibControl.Result result)
        {
            lock (mLock)
            {
                var info = new MsgInfo();
                info.statusCode = result.statusCode;
                info.msgID = result.msgID;
                info.extra1 = result.extra1;
                info.extra2 = result.extra2;
                info.extra3 = result.extra3;
                info.data3_raw = result.extra3;
                msgQueue.Enqueue(info);
            }
        }

        /// <summary>
        /// Returns true when the SDK init call gives a handle other than -1. The device counts as
        /// connected only later, when updateMsg sees INIT_FINISHED and sets mIsConnected.
        /// </summary>
        private Boolean Connect(ushort vid, ushort pid, Boolean isDongle)
        {
            InitLogger();
            gLogger.log((int)LogLevels.DEBUG, "tag = " + TAG + ", step = btnConnect_Click");


            if (render == null)
            {
                render = new LibControl.SDK_ApiResultCallback(this.updateResult);
            }

            GardavexDeviceType mdevtype = GardavexDeviceType.HEADSET;
            if (isDongle) { mdevtype = GardavexDeviceType.DONGLE; }

            // The casts keep all 16 bits, so a value such as 0x8000 arrives as a negative short.
            init_param.vid = (short)vid;
            init_param.pid = (short)pid;
            init_param.conn_dev_type = (byte)mdevtype;
            init_param.target_dev_type = 0;
            init_param.log_cb = printlog;
            init_param.result_cb = render;
            mIsConnected = false;
            // Drops messages left from an earlier session before the SDK can post this one's.
            lock (mLock)
            {
                msgQueue.Clear();
            }
            ret_handle = LibControl.InitializeGardavexSDKEx(init_param);
            if (ret_handle == -1)
            {
                LibControl.CloseGardavexSDKEx();
                return false;
            }
            startMsgThread();
            return true;
        }
        /// <summary>
        /// Polls up to 10000 times with 1 ms sleeps, so it waits about 10 s or longer. On timeout
        /// it just returns, and the caller checks mIsConnected.
        /// </summary>
        private void WaitConnect()
        {
            int i = 0;
            while (i++ < 10000)
            {
                Thread.Sleep(1);
                if (mIsConnected)
                {
                    break;
                }

            }
        }
        /// <summary>
        /// Decodes UTF-8 up to the first zero byte, or up to size when no zero comes earlier. For
        /// example, 'A','B',0 gives "AB", and a zero in the first byte gives "". With no earlier
        /// zero, size must not exceed arr.Length.
        /// </summary>
        private string byteArrToString(byte[] arr, int size)
        {
            string str = "";
            int index = Array.IndexOf(arr, (byte)0);
            if ((index == -1) || (index >= size))
            {
                str = System.Text.Encoding.UTF8.GetString(arr, 0, size);
            }
            else if ((index > 0) && (index < size))
            {
                str = System.Text.Encoding.UTF8.GetString(arr, 0, index);
            }
            return str;
        }

        /// <summary>
        /// Compares in upper case, so "ab1585_dual_master" starts with "AB158", contains DUAL and
        /// MASTER, and gives AB158x_Dual_Chip_Master. Any string that fits no branch stays UNKNOWN.
        /// </summary>
        private GardavexProductCategory ParseFotaBinProductCategory(string CategoryTypeStr)
        {
            GardavexProductCategory category = GardavexProductCategory.UNKNOWN;

            if (CategoryTypeStr.ToUpper().StartsWith("AB158"))
            {
                if (
                    (CategoryTypeStr.ToUpper().Contains("DUAL")) &&
                    (CategoryTypeStr.ToUpper().Contains("MASTER"))
                    )
                {
                    category = GardavexProductCategory.AB158x_Dual_Chip_Master;
                }

            }
            else if (CategoryTypeStr.ToUpper().StartsWith("AB1565"))
            {
                if (CategoryTypeStr.ToUpper().Contains("DUAL"))
                {
                    category = GardavexProductCategory.AB1565_dual_chip;
                }
            }
            else if (CategoryTypeStr.ToUpper().StartsWith("AB157"))
            {
                if (CategoryTypeStr.ToUpper().Contains("SPEAKER"))
                {
                    category = GardavexProductCategory.AB157x_Speaker;
                }
            }

            return category;
        }

        /// <summary>
        /// Accepts the file only when the package type reported by the SDK fits the target: DONGLE
        /// for a dongle, ALL or GAMEPAD for a headset. The product category string is parsed, and
        /// logged when it names no known category, but does not change the result.
        /// </summary>
        private UpgradeResult CheckFileInfo(Boolean isDongle, String path)
        {



            byte[] arr = Encoding.UTF8.GetBytes(path);
            LibControl.FotaPackageInformation info;
            // The SDK's return value is read as the package type, and info is filled with the
            // file's details, including its category bytes.
            var FotaPackageType = (GardavexFotaPackageType)LibControl.GetDfuBinPackageInfoEx(ret_handle, arr, out info);



            LibControl.GetProductCategoryEx(ret_handle);

            // The byte count is the size of the SDK's fixed-length field.
            String CategoryTypeStr = byteArrToString(info.product_category, 64);

            try
            {
                // Parsing ignores case. A string naming no member, including "", throws and goes
                // to the catch.
                Enum.Parse(typeof(GardavexProductCategory), CategoryTypeStr, true);
            }
            catch (Exception e)
            {
                gLogger.log((int)LogLevels.ERROR, "tag = " + TAG + ", step = OpenFile_Click, " + e.Message);
                ParseFotaBinProductCategory(CategoryTypeStr);
            }

            // UNKNOWN is rejected for both targets before the target-specific checks.
            if (FotaPackageType == GardavexFotaPackageType.UNKNOWN)
            {
                return UpgradeResult.NOT_SUPPORT;
            }


            if (isDongle)
            {
                if (FotaPackageType != GardavexFotaPackageType.DONGLE)
                {
                    return UpgradeResult.NOT_SUPPORT;
                }
            }
            else
            {
                if ((FotaPackageType != GardavexFotaPackageType.ALL) && (FotaPackageType != GardavexFotaPackageType.GAMEPAD))
                {
                    return UpgradeResult.NOT_SUPPORT;
                }
            }

            return UpgradeResult.SUCCESS;
        }

        /// <summary>
        /// The last status that updateMsg passed on. Upgrade_Firmware_Process also writes it before
        /// and during the run.
        /// </summary>
        StatusCode updatestatus = StatusCode.STATUS_UNKNOWN;

        /// <summary>
        /// Polls up to 600,000 times with 1 ms sleeps, at least about ten minutes. It stops once
        /// the status leaves UPDATING or the connection drops.
        /// </summary>
        private void WaitUpdate()
        {
            int i = 0;

            while (i++ < (600 * 1000))
            {
                Thread.Sleep(1);
                
                if ((updatestatus != StatusCode.STATUS_UPDATING)|| (mIsConnected==false))
                { 
                    break;
                }
            }
        }
        /// <summary>
        /// Uses the same limit as WaitUpdate, but waits for the status to leave REBOOT.
        /// </summary>
        private void WaitREBOOT()
        {
            int i = 0;

            while (i++ < (600 * 1000))
            {
                Thread.Sleep(1);
                if ((updatestatus != StatusCode.STATUS_REBOOT)|| (mIsConnected == false))
                {                   
                    break;
                }
            }

        }

        /// <summary>
        /// Receives the whole-number percentage parsed from PROGRESS message text.
        /// </summary>
        public delegate void MessageChangedEvent(int progress_percent);
        public event MessageChangedEvent MessageChanged;

        /// <summary>
        /// If Connect fails, this returns FAIL without calling Close, because Connect has already
        /// closed the SDK. If the connection is not confirmed in time, it skips to Close with
        /// status UNKNOWN and returns FAIL.
        /// </summary>
        public UpgradeResult Upgrade_Firmware_Process(ushort vid, ushort pid, Boolean isDongle, String path)
        {
            if (Connect(vid, pid, isDongle))
            {
                WaitConnect();
            }
            else
            {
                return UpgradeResult.FAIL;
            }
            // Reset per run so an earlier reboot confirmation or DFU success cannot make a later
            // timeout or lost connection count as success.
            isrebootok = false;
            updatestatus = StatusCode.STATUS_UNKNOWN;
            //找到device成功
            if (mIsConnected)
            {
                // This check needs the handle that Connect set.
                UpgradeResult ret1 = CheckFileInfo(isDongle, path);
                if (ret1 != UpgradeResult.SUCCESS)
                {
                    Close();
                    return ret1;
                }

                LibControl.GetProductCategoryEx(ret_handle);
                LibControl.RequestDFUInfoEx(ret_handle);
                LibControl.SetBatteryLevelEx(ret_handle, 20);
                byte[] agent_arr = Encoding.UTF8.GetBytes(path);
                byte[] dongle_arr = Encoding.UTF8.GetBytes("");

                LibControl.SetDfuAgentFilepathEx(ret_handle, agent_arr);
                LibControl.SetDfuPartnerFilepathEx(ret_handle, dongle_arr);

                // Set before the transfer starts, so neither a stale status ends WaitUpdate at once
                // nor this assignment overwrites a status the SDK reports quickly.
                updatestatus = StatusCode.STATUS_UPDATING;
                LibControl.StartDataTransferEx(ret_handle);

                WaitUpdate();

                // REBOOT here means updateMsg saw the first REBOOT while the transfer was running.
                if (updatestatus == StatusCode.STATUS_REBOOT)
                {
                    LibControl.ApplyNewFirmwareEx(ret_handle, 20);
                    WaitREBOOT();
                }
            }
            Close();
            // For example, a run ending in TIMEOUT after "Connect OK" returns SUCCESS, and the
            // same TIMEOUT without it returns FAIL. STATUS_SUCCESS on its own also returns FAIL.
            if ((updatestatus == StatusCode.STATUS_DFU_SUCCESS) || (isrebootok && (updatestatus == StatusCode.STATUS_TIMEOUT)))
            {
                return UpgradeResult.SUCCESS;
            }
            return UpgradeResult.FAIL;
        }


        /// <summary>
        /// Stops the message thread before closing the SDK, so no queued message is handled after
        /// the close.
        /// </summary>
        public void Close()
        {
            gLogger.log((int)LogLevels.DEBUG, "tag = " + TAG + ", step = close");
            stopMsgThread();
            LibControl.CloseGardavexSDKEx();
            mIsConnected = false;
        }
        /// <summary>
        /// Clears isRunning before aborting, so the loop ends even if Abort throws. Any exception
        /// is logged, and the field is still cleared.
        /// </summary>
        private void stopMsgThread()
        {
            try
            {
                if (mMsgProcessThread != null)
                {
                    lock (mMsgProcessThread)
                    {
                        if (mMsgProcessThread != null)
                        {
                            gLogger.log((int)LogLevels.DEBUG, "tag = " + TAG + ", step = stopRxThread");
                            isRunning = false;
                            mMsgProcessThread.Abort();
                            mMsgProcessThread.Join(1000);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                gLogger.log((int)LogLevels.ERROR, "tag = " + TAG + ", " + e.StackTrace);
            }
            mMsgProcessThread = null;
        }
        /// <summary>
        /// Stops any earlier thread first, so only one thread ever drains the queue.
        /// </summary>
        private void startMsgThread()
        {
            stopMsgThread();
            gLogger.log((int)LogLevels.DEBUG, "tag = " + TAG + ", step = startMsgThread");
            isRunning = true;
            mMsgProcessThread = new Thread(updateMsg);
            mMsgProcessThread.Start();
        }
        /// <summary>
        /// Polls every millisecond and handles one message per pass. Event handlers and all
        /// shared-field writes run on this thread.
        /// </summary>
        private void updateMsg()
        {
            while (isRunning)
            {
                Thread.Sleep(1);
                if (msgQueue.Count == 0)
                {
                    continue;
                }
                MsgInfo msg;
                lock (mLock)
                {
                    msg = msgQueue.Dequeue();
                }
                Console.WriteLine("StatusCode： " + msg.statusCode.ToString() + "MessageID: " + msg.msgID.ToString());
                switch (msg.statusCode)
                {
                    // Connection
                    case (int)StatusCode.STATUS_INIT:
                        // Only INIT_FINISHED changes anything; other INIT messages are ignored.
                        if (!msg.msgID.Equals((int)MessageID.INIT_FINISHED))
                        {
                            break;
                        }
                        // A failed handle closes the SDK instead of marking the device connected.
                        if (ret_handle == -1)
                        {
                            mIsConnected = false;
                            LibControl.CloseGardavexSDKEx();
                            break;
                        }
                        Trace.WriteLine("PASS");

                        mIsConnected = true;
                        break;
                    case (int)StatusCode.STATUS_SUCCESS:
                    case (int)StatusCode.STATUS_TIMEOUT:
                    case (int)StatusCode.STATUS_DFU_SUCCESS:
                    case (int)StatusCode.STATUS_COMMAND_FAIL:
                    case (int)StatusCode.STATUS_UPDATING:
                    case (int)StatusCode.STATUS_FAIL:
                        // Any of these statuses other than UPDATING ends WaitUpdate. Only
                        // DFU_SUCCESS, or TIMEOUT after a confirmed reboot, leads to SUCCESS at
                        // the end.
                        updatestatus = (StatusCode)msg.statusCode;
                        break;
                    case (int)StatusCode.STATUS_REBOOT:
                        // The first REBOOT during the transfer means it finished and the firmware
                        // must be applied; the reboot text counts only on the REBOOT messages after
                        // it.
                        if (updatestatus == StatusCode.STATUS_UPDATING)
                        {
                            updatestatus = StatusCode.STATUS_REBOOT;
                        }
                        else if (updatestatus == StatusCode.STATUS_REBOOT)
                        {
                            // The reboot text is decoded with the default encoding, and zero bytes
                            // at both ends are trimmed.
                            string s = System.Text.Encoding.Default.GetString(msg.extra3).Trim('\0');
                            Console.WriteLine("StatusCode： " + msg.statusCode.ToString() + "MessageID: " + msg.msgID.ToString() + s);
                            // Only an exact match counts. updatestatus stays REBOOT, so WaitREBOOT
                            // keeps waiting until another status arrives or the connection drops.
                            if (s == "Connect OK")
                            {
                                isrebootok = true;
                            }

                        }

                        break;
                    // Message
                    case (int)StatusCode.STATUS_PROCESS:
                        if (msg.msgID.Equals((int)MessageID.PROGRESS))
                        {
                            // For example, bytes '4','2',0,0 give "42", and handlers receive 42.
                            var progress = System.Text.Encoding.Default.GetString(msg.extra3).Trim('\0');
                            MessageChanged?.Invoke(Convert.ToInt32(progress));
                        }


                        break;
                    default:
                        break;
                }
            }
        }
    }
}
