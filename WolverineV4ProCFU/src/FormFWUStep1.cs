/*
 * Runs the firmware update page for one device, which is either the dongle or the controller. It
 * watches the USB identities of the device in normal mode and in bootloader mode, reads the
 * device's firmware versions on one background worker, and writes the device and flash images on
 * another. _curstep is the shared state: plug events, button clicks and worker completions change
 * it, and AdjustUI redraws every control from it. After a successful write, the version check runs
 * again, and its result decides between the End screen and the failure prompt. Versions,
 * need-update flags and the next page to show are exchanged with the rest of the program through
 * Common.
 */
using Airoha.Update;
using IxlaZa;
using log4net;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using WolverineV4ProCFU.Resx;

namespace WolverineV4ProCFU
{
    public partial class FormFWUStep1 : Form
    {
        /// <summary>
        /// Index 1 makes this a dongle page. Any other index is treated as a controller page.
        /// </summary>
        public FormFWUStep1(DeviceInterface device, int deviceindex)
        {
            InitializeComponent();
            this.device = device;
            // devindex must be set before InitCallBack below, because GetReportID reads it.
            devindex = deviceindex;
            if (devindex == 1)
            {
                isdongle = true;
            }
            else
            {
                isdongle = false;
            }
            _curstep = UpgradeSteps.PlugDevice;
            // DllCallBack is a static field shared by all instances, so building another page
            // replaces the delegate whose pointer was last given to the native library.
            DllCallBack = new DllCallBackDelegate(OnDllCallBack);
            // The pointer handed to native code stays valid only while DllCallBack is referenced;
            // the report ID is read from the PID of this page's device index.
            Controller_Update_Lib.InitCallBack(Marshal.GetFunctionPointerForDelegate<DllCallBackDelegate>(DllCallBack), GetReportID());
            // airohaUpdate comes from the static AirohaUpdate.Instance property, so
            // FormFWUStep1_FormClosed removes this subscription explicitly instead of relying on
            // the form going away.
            airohaUpdate.MessageChanged += new AirohaUpdate.MessageChangedEvent(AirohaUpdate_MessageChanged);
        }

        /// <summary>
        /// Invoke blocks the calling worker or native thread until the UI thread has run the
        /// action. Any exception from the action or from Invoke, such as one raised after the
        /// window handle is gone, is discarded.
        /// </summary>
        private void UpdateUI(Action updateAction)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(updateAction);
                }
                else
                {
                    updateAction();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The Airoha library is used only for the flash phase (UpdateType.Gardavex in Update).
        /// When a controller needs both images, the device phase has already used 0–30%, so this
        /// maps 0–100 to 30–100. For example, 50 becomes (int)(50 × 0.7) + 30 = 65.
        /// </summary>
        private void AirohaUpdate_MessageChanged(int progress_percent)
        {
            UpdateUI(() =>
            {
                int percent = progress_percent;
                if (!isdongle && Common.FlashFWNeedUpdate && Common.DevFWNeedUpdate)
                {
                    percent = (int)(progress_percent * 0.7) + 30;
                }
                progressBarupdate.Value = percent;
                labelUpdateprogress.Text = percent + "%";
            });
        }

        /// <summary>
        /// devreconnect is set by Update before the device reset. HandleDeviceListenerEvent clears
        /// it when the normal device arrives during the Upgrade step.
        /// </summary>
        private void WaitReConnect()
        {
            // Gives the device about 10 s to come back; if it does not, the version check that
            // follows finds it missing and reports the update as failed.
            int i = 0;
            // The post-increment allows at most 100 sleeps of 100 ms. The loop exits on the first
            // check after the listener clears the flag.
            while (devreconnect == true && i++ < 100)
            {
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Opens the device by its normal vid and pid only to test that it is present, then closes
        /// the handle at once. If the device is absent, nothing changes and the page waits for a
        /// plug event.
        /// </summary>
        private void CheckDev()
        {
            IntPtr handle = device.OpenDev(vid, pid, 0, 0, 0x0C, 0x5B, 0, 0);
            if (handle != IntPtr.Zero)
            {
                device.CloseDev(handle);
                if ((!backgroundWorkerCheckVer.IsBusy))
                {
                    backgroundWorkerCheckVer.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Probes the bootloader identity: the same vid with product 0x1116, with the current pid
        /// passed as a further argument. If it answers, the device is stuck in its bootloader.
        /// </summary>
        private void CheckBL()
        {
            IntPtr handle = device.OpenDev(vid, 0x1116, (ushort)pid, 2, 0x0C, 0x5B, 0, 0);
            if (handle != IntPtr.Zero)
            {
                device.CloseDev(handle);
                _curstep = UpgradeSteps.ControllerStayBL;
                AdjustUI();
                // Device firmware is forced to be rewritten because no version can be read in this
                // mode. backgroundWorkerProgramFW_DoWork reads this flag when Update is clicked.
                Common.DevFWNeedUpdate = true;
            }
        }

        /// <summary>
        /// The listener sees every window message first. devlistener.Start(this.Handle) ties it to
        /// this window, so device arrival and removal messages reach it here and come back as
        /// RaiseDeviceEvent.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            devlistener.Process(ref m);
            base.WndProc(ref m);
        }

        /// <summary>
        /// Events are matched against the two identities built in FormFWUStep1_Load: deviceVidPid
        /// for normal mode and BLVidPid for the bootloader. Events for any other device are
        /// ignored.
        /// </summary>
        private void HandleDeviceListenerEvent(object sender, DeviceListenerEvent e)
        {
            if (deviceVidPid == e.GetVidPid())
            {
                if (!e.IsConnected())
                {
                    // A removal is ignored in four steps: before anything is shown, while writing
                    // (the device resets and returns), and after success or failure. In every
                    // other step the page goes back to the power-on prompt.
                    if (_curstep == UpgradeSteps.PlugDevice
                        || _curstep == UpgradeSteps.Upgrade
                        || _curstep == UpgradeSteps.End
                        || _curstep == UpgradeSteps.Fail)
                    {
                        return;
                    }

                    _curstep = UpgradeSteps.ConnectDevice;
                    AdjustUI();
                }
                else
                {
                    // During writing, an arrival only ends WaitReConnect, after a 1.5 s pause. It
                    // does not start a version check, because
                    // backgroundWorkerProgramFW_RunWorkerCompleted starts that one.
                    if (_curstep == UpgradeSteps.Upgrade)
                    {
                        if (devreconnect == true)
                        {
                            Thread.Sleep(1500);
                            devreconnect = false;
                        }
                        return;
                    }

                    if (_curstep == UpgradeSteps.End
                        || _curstep == UpgradeSteps.Fail)
                    {
                        return;
                    }

                    // This handler runs from WndProc on the UI thread. If the check worker is
                    // already busy, this arrival is dropped rather than queued.
                    Thread.Sleep(1000);
                    if (!backgroundWorkerCheckVer.IsBusy)
                    {
                        backgroundWorkerCheckVer.RunWorkerAsync();
                    }
                }
            }
            else if (BLVidPid == e.GetVidPid())
            {
                if (!e.IsConnected())
                {
                    // Unplugging a device that sat in the bootloader returns the page to the plug
                    // prompt. Bootloader removals in other steps change nothing.
                    if (_curstep == UpgradeSteps.ControllerStayBL)
                    {
                        _curstep = UpgradeSteps.PlugDevice;
                        AdjustUI();
                    }
                }
                else
                {
                    if (_curstep == UpgradeSteps.Upgrade
                        || _curstep == UpgradeSteps.End
                        || _curstep == UpgradeSteps.Fail)
                    {
                        return;
                    }

                    // A bootloader arrival triggers CheckBL only on a controller page. On a dongle
                    // page it has no effect.
                    Thread.Sleep(200);
                    if (!isdongle)
                    {
                        CheckBL();
                    }
                }
            }
        }

        /// <summary>
        /// The Cancel text is reset to "back" on every call, and only the Fail case changes it.
        /// buttonCancel_Click compares this text to choose the next page, and buttonUpdate_Click
        /// likewise branches on the Update button's text.
        /// </summary>
        private void AdjustUI()
        {
            buttonCancel.Text = ResourceStr.back;
            switch (_curstep)
            {
                case UpgradeSteps.PlugDevice:
                    if (isdongle)
                    {
                        this.BackgroundImage = Properties.Resources.PlugDongle;
                        labelpluginDevice.Text = ResourceStr.plughyperspeeddongle;
                    }
                    else
                    {
                        this.BackgroundImage = Properties.Resources.PlugController;
                        labelpluginDevice.Text = ResourceStr.plugcontroller;
                    }
                    labelentermode.Visible = false;
                    labelpluginDevice.ForeColor = Common.lightgray;
                    labelentermode.ForeColor = Common.lightgray;
                    labelCurFWver.Visible = false;
                    labeltargetver.Visible = false;
                    buttonUpdate.Text = ResourceStr.next;
                    buttonUpdate.Enabled = true;
                    buttonCancel.Enabled = true;
                    labelPromptMessage.Visible = false;
                    labeldevstatus1.Visible = false;
                    labelUpdateInfor.Visible = false;
                    progressBarupdate.Visible = false;
                    labelUpdateprogress.Visible = false;
                    break;
                case UpgradeSteps.ConnectDevice:
                    this.BackgroundImage = Properties.Resources.PromptConnect;
                    labelpluginDevice.Text = ResourceStr.poweroncontroller;
                    labelentermode.Visible = true;
                    labelentermode.Text = ResourceStr.entergipmode;
                    labelpluginDevice.ForeColor = Common.lightgray;
                    labelentermode.ForeColor = Common.lightgray;
                    labelCurFWver.Visible = false;
                    labeltargetver.Visible = false;
                    buttonUpdate.Text = ResourceStr.update;
                    buttonUpdate.Enabled = false;
                    buttonCancel.Enabled = true;
                    labelPromptMessage.Visible = false;
                    labeldevstatus1.Visible = false;
                    labelUpdateInfor.Visible = false;
                    progressBarupdate.Visible = false;
                    labelUpdateprogress.Visible = false;
                    break;
                case UpgradeSteps.NeedUpgrade:
                    this.BackgroundImage = Properties.Resources.DevConnnected;
                    labelpluginDevice.Text = ResourceStr.poweroncontroller;
                    labelentermode.Visible = true;
                    labelentermode.Text = ResourceStr.entergipmode;
                    labelpluginDevice.ForeColor = Common.darkgray;
                    labelentermode.ForeColor = Common.darkgray;
                    labelCurFWver.Visible = true;
                    labeltargetver.Visible = true;
                    labeltargetver.ForeColor = Common.greendarktheme;
                    buttonUpdate.Text = ResourceStr.update;
                    buttonUpdate.Enabled = true;
                    buttonCancel.Enabled = true;
                    labelPromptMessage.Text = ResourceStr.anupdaterequired;
                    labelPromptMessage.Visible = true;
                    labeldevstatus1.Visible = false;
                    labelUpdateInfor.Visible = false;
                    progressBarupdate.Visible = false;
                    labelUpdateprogress.Visible = false;
                    break;
                // Cancel is disabled here, so the user can only leave by pressing Next.
                case UpgradeSteps.NoNeedUpgrade:
                    this.BackgroundImage = Properties.Resources.DevConnnected;
                    labelpluginDevice.Text = ResourceStr.poweroncontroller;
                    labelentermode.Visible = true;
                    labelentermode.Text = ResourceStr.entergipmode;
                    labelpluginDevice.ForeColor = Common.darkgray;
                    labelentermode.ForeColor = Common.darkgray;
                    labelCurFWver.Visible = true;
                    labeltargetver.Visible = true;
                    labeltargetver.ForeColor = Common.lightgray;
                    buttonUpdate.Text = ResourceStr.next;
                    buttonUpdate.Enabled = true;
                    buttonCancel.Enabled = false;
                    labelPromptMessage.Text = ResourceStr.docknoupdate;
                    labelPromptMessage.Visible = true;
                    if (isdongle)
                    {
                        labeldevstatus1.Text = ResourceStr.checkcontroller;
                    }
                    else
                    {
                        labeldevstatus1.Text = ResourceStr.havelatestfw;
                    }
                    labeldevstatus1.Visible = true;
                    labelUpdateInfor.Visible = false;
                    progressBarupdate.Visible = false;
                    labelUpdateprogress.Visible = false;
                    break;
                // Only the progress controls, the prompt and the buttons change here. The
                // background, the version labels and the Update button text stay as the previous
                // step left them, which processupdatefail relies on when it retries.
                case UpgradeSteps.Upgrade:
                    buttonUpdate.Enabled = false;
                    buttonCancel.Enabled = false;
                    labelPromptMessage.Text = ResourceStr.Nounplug;
                    labelPromptMessage.Visible = true;
                    labeldevstatus1.Visible = false;
                    labelUpdateInfor.Text = ResourceStr.updatefw;
                    labelUpdateInfor.ForeColor = Common.lightgray;
                    labelUpdateInfor.Visible = true;
                    progressBarupdate.Visible = true;
                    progressBarupdate.Value = 0;
                    labelUpdateprogress.Visible = true;
                    labelUpdateprogress.Text = "0%";
                    break;
                case UpgradeSteps.End:
                    labelCurFWver.Visible = false;
                    labeltargetver.Visible = false;
                    labeltargetver.ForeColor = Common.lightgray;
                    buttonUpdate.Text = ResourceStr.next;
                    buttonUpdate.Enabled = true;
                    buttonCancel.Enabled = false;
                    labelPromptMessage.Text = ResourceStr.updatesuccessful;
                    labelPromptMessage.Visible = true;
                    if (isdongle)
                    {
                        labeldevstatus1.Text = ResourceStr.checkcontroller;
                    }
                    else
                    {
                        labeldevstatus1.Text = ResourceStr.devicewithnewver;
                    }
                    labeldevstatus1.Visible = true;
                    labelUpdateInfor.Visible = false;
                    progressBarupdate.Visible = false;
                    labelUpdateprogress.Visible = false;
                    break;
                // The progress bar and label stay visible with their last value. The Cancel text
                // set here makes buttonCancel_Click choose PageIndex.Close instead of the mode
                // page.
                case UpgradeSteps.Fail:
                    labelUpdateInfor.Text = ResourceStr.updatefail;
                    labelUpdateInfor.ForeColor = Color.Red;
                    buttonUpdate.Enabled = false;
                    buttonCancel.Enabled = true;
                    buttonCancel.Text = ResourceStr.cancel;
                    break;
                case UpgradeSteps.ControllerStayBL:
                    this.BackgroundImage = Properties.Resources.DevConnnected;
                    labelpluginDevice.Text = ResourceStr.poweroncontroller;
                    labelentermode.Visible = true;
                    labelentermode.Text = ResourceStr.entergipmode;
                    labelpluginDevice.ForeColor = Common.darkgray;
                    labelentermode.ForeColor = Common.darkgray;
                    // The version label shows only its prefix, because a device in its bootloader
                    // reports no version.
                    labelCurFWver.Text = ResourceStr.devicever;
                    labelCurFWver.Visible = true;
                    labeltargetver.Visible = true;
                    labeltargetver.ForeColor = Common.greendarktheme;
                    buttonUpdate.Text = ResourceStr.update;
                    buttonUpdate.Enabled = true;
                    buttonCancel.Enabled = true;
                    labelPromptMessage.Text = ResourceStr.anupdaterequired;
                    labelPromptMessage.Visible = true;
                    labeldevstatus1.Visible = false;
                    labelUpdateInfor.Visible = false;
                    progressBarupdate.Visible = false;
                    labelUpdateprogress.Visible = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The order matters: CurDevIndex is stored first because every updateInfo getter below
        /// uses it, and the event handler is attached before devlistener.Start so no early event is
        /// lost.
        /// </summary>
        private void FormFWUStep1_Load(object sender, EventArgs e)
        {
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);

            Common.updateInfo.CurDevIndex = devindex;
            devlistener.RaiseDeviceEvent += new EventHandler<DeviceListenerEvent>(HandleDeviceListenerEvent);

            buttonCancel.Enabled = true;
            labelCurFWver.Text = ResourceStr.devicever;
            labeltargetver.Text = ResourceStr.newver;

            string strvid = Common.updateInfo.GetVID(Common.updateInfo.CurDevIndex);
            string strpid = Common.updateInfo.GetPID(Common.updateInfo.CurDevIndex);
            deviceVidPid = new Common.VidPid(strvid, strpid, false);
            BLVidPid = new Common.VidPid(Common.updateInfo.GetBLVID(Common.updateInfo.CurDevIndex), Common.updateInfo.GetBLPID(Common.updateInfo.CurDevIndex), false);
            // These replace the field initial values with the configured hex strings. For example,
            // "1532" becomes 0x1532 = 5426. Convert.ToUInt32 throws on a string that is not valid
            // hex.
            vid = Convert.ToUInt32(strvid, 16);
            pid = Convert.ToUInt32(strpid, 16);

            devlistener.AddDevice(deviceVidPid);
            devlistener.AddDevice(BLVidPid);
            devlistener.Start(this.Handle);

            labelHeader.Text = Common.GetHeader();
            labelHeader.ForeColor = Common.greendarktheme;
            this.Text = labelHeader.Text;

            // Both flags live in Common, so they are cleared here to stop values from a previous
            // page carrying into this one.
            Common.DevFWNeedUpdate = false;
            Common.FlashFWNeedUpdate = false;

            if (isdongle)
            {
                labeltargetver.Text = ResourceStr.newver + Common.updateInfo.GetDevFWVer(Common.updateInfo.CurDevIndex);
            }
            else
            {
                // A controller's target label shows the device version and the flash version
                // joined by ".". A dongle shows the device version only, matching the two forms of
                // labelCurFWver in backgroundWorkerCheckVer_RunWorkerCompleted.
                labeltargetver.Text = ResourceStr.newver + Common.updateInfo.GetDevFWVer(Common.updateInfo.CurDevIndex) + "." + Common.updateInfo.GetFlashFWVer(Common.updateInfo.CurDevIndex);
            }

            _curstep = UpgradeSteps.PlugDevice;
            AdjustUI();
        }

        /// <summary>
        /// NextPage is assigned before Close, so it is already set when the form closes.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = Properties.Resources.button_cancel_clicked;
            if (buttonCancel.Text == ResourceStr.back)
            {
                Common.NextPage = PageIndex.Mode;
            }
            else
            {
                Common.NextPage = PageIndex.Close;
            }
            Close();
        }

        private void buttonCancel_MouseEnter(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = Properties.Resources.button_cancel_hover;
        }

        private void buttonCancel_MouseLeave(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = Properties.Resources.button_cancel_normal;
        }

        private void buttonCancel_EnabledChanged(object sender, EventArgs e)
        {
            if (buttonCancel.Enabled)
            {
                buttonCancel.BackgroundImage = Properties.Resources.button_cancel_normal;
            }
            else
            {
                buttonCancel.BackgroundImage = Properties.Resources.button_cancel_disabled;
            }
        }

        /// <summary>
        /// The position is relative to whichever control raised the event. The same handler is
        /// attached to the form and to nearly every control on it.
        /// </summary>
        private void labelpluginDevice_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (lastPoint.IsEmpty)
                {
                    lastPoint = new Point(e.X, e.Y);
                }
                else
                {
                    lastPoint.X = e.X;
                    lastPoint.Y = e.Y;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Moves the form by how far the cursor has moved from where it was pressed. For example,
        /// pressing at (10,5) and moving to (14,3) shifts Left by +4 and Top by −2. Because the
        /// form follows the cursor, the next event is measured from about the same point again.
        /// </summary>
        private void labelpluginDevice_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Left += e.X - lastPoint.X;
                this.Top += e.Y - lastPoint.Y;
            }
        }

        /// <summary>
        /// Result 0 means failure and is left in place on every early return. An empty first entry
        /// means the device could not be read, and the method returns at once.
        /// </summary>
        private void backgroundWorkerCheckVer_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = 0;

            string[] fwversions = null;
            int retry = 10;
            // Reads up to 10 times while there is no answer, while the device version is
            // "0.00.00", or, where flash is updated for this index, while the flash version is
            // "0.00.00". After 10 tries the last answer is used, even if it is still zeros.
            while (retry-- > 0
                && (fwversions == null
                    || fwversions[0] == "0.00.00"
                    || (Common.updateInfo.IsUpdateFlashFW(Common.updateInfo.CurDevIndex) && fwversions[1] == "0.00.00")))
            {
                fwversions = controller_update_lib.GetFWVersion((ushort)vid, (ushort)pid, DevType.Protocol25, isdongle);
                if (string.IsNullOrEmpty(fwversions[0]))
                {
                    return;
                }
            }

            string devfwver = fwversions[0];
            Common.updateInfo.ActDevFWVer = devfwver;
            // string.Compare compares text, not numbers. "1.02.05" against a target of "1.03.00"
            // gives a negative value, which means an update is needed. A device newer than the
            // target gives a positive value and is not updated.
            Common.updateInfo.DevSameVer = string.Compare(devfwver, Common.updateInfo.GetDevFWVer(Common.updateInfo.CurDevIndex));
            Common.DevFWNeedUpdate = Common.updateInfo.DevSameVer < 0;

            // fwversions[1] is read only when the flash firmware is updated for this index.
            if (Common.updateInfo.IsUpdateFlashFW(Common.updateInfo.CurDevIndex))
            {
                string flashfwver = fwversions[1];
                Common.updateInfo.ActFlashFWVer = flashfwver;
                Common.updateInfo.FlashSameVer = string.Compare(flashfwver, Common.updateInfo.GetFlashFWVer(Common.updateInfo.CurDevIndex));
                Common.FlashFWNeedUpdate = Common.updateInfo.FlashSameVer < 0;
            }

            e.Result = 1;
        }

        private void backgroundWorkerCheckVer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if ((int)e.Result == 1)
            {
                if (Common.updateInfo.IsUpdateFlashFW(Common.updateInfo.CurDevIndex))
                {
                    labelCurFWver.Text = ResourceStr.devicever + Common.updateInfo.ActDevFWVer + "." + Common.updateInfo.ActFlashFWVer;
                }
                else
                {
                    labelCurFWver.Text = ResourceStr.devicever + Common.updateInfo.ActDevFWVer;
                }

                // If an image is still out of date right after writing, the write did not take
                // effect, so the user gets the retry prompt instead of the NeedUpgrade screen.
                if (Common.DevFWNeedUpdate || Common.FlashFWNeedUpdate)
                {
                    if (_curstep == UpgradeSteps.Upgrade)
                    {
                        processupdatefail();
                        return;
                    }
                    _curstep = UpgradeSteps.NeedUpgrade;
                    AdjustUI();
                    return;
                }

                // Status 2 records an update made on this page and status 1 records that the
                // device was already current. Index 1 is the dongle and index 2 the controller.
                if (_curstep == UpgradeSteps.Upgrade)
                {
                    _curstep = UpgradeSteps.End;
                    if (Common.updateInfo.CurDevIndex == 1)
                    {
                        Common.DongleStatus = 2;
                    }
                    else if (Common.updateInfo.CurDevIndex == 2)
                    {
                        Common.Controllerstatus = 2;
                    }
                }
                else
                {
                    if (Common.updateInfo.CurDevIndex == 1)
                    {
                        Common.DongleStatus = 1;
                    }
                    else if (Common.updateInfo.CurDevIndex == 2)
                    {
                        Common.Controllerstatus = 1;
                    }
                    _curstep = UpgradeSteps.NoNeedUpgrade;
                }
                AdjustUI();
            }
            else if (_curstep == UpgradeSteps.Upgrade)
            {
                // A failed read outside the Upgrade step leaves the current screen unchanged.
                processupdatefail();
            }
        }

        private void buttonUpdate_MouseEnter(object sender, EventArgs e)
        {
            buttonUpdate.BackgroundImage = Properties.Resources.button_update_hover;
        }

        private void buttonUpdate_MouseLeave(object sender, EventArgs e)
        {
            buttonUpdate.BackgroundImage = Properties.Resources.button_update_normal;
        }

        private void buttonUpdate_EnabledChanged(object sender, EventArgs e)
        {
            if (buttonUpdate.Enabled)
            {
                buttonUpdate.BackgroundImage = Properties.Resources.button_update_normal;
            }
            else
            {
                buttonUpdate.BackgroundImage = Properties.Resources.button_update_disabled;
            }
        }

        /// <summary>
        /// devreconnect is cleared so that a value left by an earlier run cannot hold up
        /// WaitReConnect.
        /// </summary>
        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            devreconnect = false;
            if (buttonUpdate.Text == ResourceStr.next)
            {
                // From the plug prompt, Next only moves to the power-on prompt. The Update button
                // stays disabled there until a version check succeeds.
                if (_curstep == UpgradeSteps.PlugDevice)
                {
                    _curstep = UpgradeSteps.ConnectDevice;
                    AdjustUI();
                    return;
                }

                // Leaving by Next from the NoNeedUpgrade or End screen goes on to the second
                // device only from the dongle page when both devices were chosen.
                if (Common.updateInfo.CurDevIndex == 1 && Common.UpdateBothDevices)
                {
                    Common.NextPage = PageIndex.dev2;
                }
                else
                {
                    Common.NextPage = PageIndex.FormUpdateEnd;
                }
                Close();
                return;
            }

            _curstep = UpgradeSteps.Upgrade;
            AdjustUI();
            // Pumps pending messages so the disabled buttons and the 0% bar are drawn before the
            // worker starts.
            Application.DoEvents();
            if (!backgroundWorkerProgramFW.IsBusy)
            {
                backgroundWorkerProgramFW.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Retry calls buttonUpdate_Click directly. The Upgrade case of AdjustUI left the button
        /// text as "update", so this starts writing again with the need-update flags from the last
        /// check. checkingretry is public and is set only here in this file.
        /// </summary>
        private void processupdatefail()
        {
            devreconnect = false;
            checkingretry = true;
            if (MessageBox.Show(ResourceStr.updatefail, labelHeader.Text, MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
            {
                buttonUpdate_Click(null, null);
                return;
            }

            _curstep = UpgradeSteps.Fail;
            AdjustUI();
        }

        /// <summary>
        /// Returns true when a query with DevType.XBOX in dongle mode returns a non-empty first
        /// version.
        /// </summary>
        private bool CheckIsDongle()
        {
            return !string.IsNullOrEmpty(controller_update_lib.GetFWVersion((ushort)vid, (ushort)pid, DevType.XBOX, true)[0]);
        }

        /// <summary>
        /// Device firmware is written first and flash firmware second. A failure in the first phase
        /// skips the second. If neither flag is set, the result stays SUCCESS.
        /// </summary>
        private void backgroundWorkerProgramFW_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = UpgradeResult.SUCCESS;
            string exepath = Path.GetDirectoryName(Application.ExecutablePath);
            // updateflashing tells OnDllCallBack which part of the bar to fill. It is cleared here
            // and set before the flash phase.
            updateflashing = false;
            string fwfile;

            if (Common.DevFWNeedUpdate)
            {
                // Type 2 images are written as FW.hex and all others as FW.Bin, beside the
                // executable. Both phases can use the same file name, because ExtractFWFiles
                // deletes the file before writing.
                fwfile = exepath.Trim('\\') + (Common.updateInfo.GetDevFWType(Common.updateInfo.CurDevIndex) == 2 ? "\\FW.hex" : "\\FW.Bin");
                ExtractFWFiles(false, fwfile);
                UpdateType updatetype = isdongle ? UpdateType.Dongle : UpdateType.Controller;
                // The delay argument is 20 for the dongle and 2 for the controller. The returned
                // int is stored in e.Result and compared as an UpgradeResult.
                e.Result = Update((ushort)vid, (ushort)pid, (ushort)pid, isdongle, fwfile, isdongle ? 20 : 2, DevType.Protocol25, updatetype);
                if ((UpgradeResult)e.Result != UpgradeResult.SUCCESS)
                {
                    return;
                }
            }

            if (Common.FlashFWNeedUpdate)
            {
                fwfile = exepath.Trim('\\') + (Common.updateInfo.GetFlashFWType(Common.updateInfo.CurDevIndex) == 2 ? "\\FW.hex" : "\\FW.Bin");
                ExtractFWFiles(true, fwfile);
                updateflashing = true;
                // The flash phase always passes isDongle false and delay 20.
                e.Result = Update((ushort)vid, (ushort)pid, (ushort)pid, false, fwfile, 20, DevType.Protocol25, UpdateType.Gardavex);
            }
        }

        private void backgroundWorkerProgramFW_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void backgroundWorkerProgramFW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On success, the version check runs again rather than the page going straight to End.
            // Its completion handler decides whether the new firmware took effect.
            if ((UpgradeResult)e.Result == UpgradeResult.SUCCESS)
            {
                if (!backgroundWorkerCheckVer.IsBusy)
                {
                    backgroundWorkerCheckVer.RunWorkerAsync();
                }
            }
            else
            {
                processupdatefail();
            }
        }

        private void FormFWUStep1_Shown(object sender, EventArgs e)
        {
            // Defaults to closing, so any exit that does not set NextPage itself ends the program
            // flow.
            Common.NextPage = PageIndex.Close;
            // Shrinks the header font by 1 point at a time until the label fits beside the logo.
            // Each replaced Font is disposed after it is swapped out.
            while (labelHeader.Width > this.Width - Common.logowidth)
            {
                Font oldFont = labelHeader.Font;
                labelHeader.Font = new Font(labelHeader.Font.FontFamily, labelHeader.Font.Size - 1);
                oldFont.Dispose();
            }

            // The Update button is placed 40 px from the right edge and Common.hspacebtnbottom
            // from the bottom. Cancel sits to its left, separated by Common.wspacebutton.
            buttonUpdate.Location = new Point(Size.Width - buttonUpdate.Width - 40, Size.Height - buttonUpdate.Height - Common.hspacebtnbottom);
            buttonCancel.Location = new Point(buttonUpdate.Location.X - Common.wspacebutton - buttonCancel.Width, buttonUpdate.Location.Y);

            // Probes once here because a device that was plugged in before the form opened raises
            // no arrival event.
            CheckDev();
        }

        /// <summary>
        /// Unsubscribes before closing the Airoha object. Then it deletes the temporary images,
        /// including new_fw.bin.hex if it exists. Any exception is discarded so the close can
        /// finish.
        /// </summary>
        private void FormFWUStep1_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                airohaUpdate.MessageChanged -= AirohaUpdate_MessageChanged;
                airohaUpdate.Close();
                string exepath = Path.GetDirectoryName(Application.ExecutablePath);

                string fwfile = exepath.Trim('\\') + "\\FW.hex";
                if (File.Exists(fwfile))
                {
                    File.Delete(fwfile);
                }

                fwfile = exepath.Trim('\\') + "\\new_fw.bin.hex";
                if (File.Exists(fwfile))
                {
                    File.Delete(fwfile);
                }

                fwfile = exepath.Trim('\\') + "\\FW.Bin";
                if (File.Exists(fwfile))
                {
                    File.Delete(fwfile);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Closing with the title-bar icon always ends the flow, whatever step the page is in.
        /// </summary>
        private void pictureBox_Close_Click(object sender, EventArgs e)
        {
            Common.NextPage = PageIndex.Close;
            Close();
        }

        private void pictureBox_Close_MouseEnter(object sender, EventArgs e)
        {
            pictureBox_Close.Image = Properties.Resources.CloseHover;
            pictureBox_Close.Cursor = Cursors.Hand;
        }

        private void pictureBox_Close_MouseLeave(object sender, EventArgs e)
        {
            pictureBox_Close.Image = Properties.Resources.Close;
            pictureBox_Close.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Cdecl matches the calling convention the native library uses when it calls back with a
        /// percentage.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void DllCallBackDelegate(int progress_percent);

        /// <summary>
        /// Keeping the delegate in a field keeps it reachable for as long as native code may call
        /// it.
        /// </summary>
        static DllCallBackDelegate DllCallBack;

        /// <summary>
        /// Returns 0x0A only for the two listed PIDs, compared as exact, case-sensitive strings,
        /// and 0x00 for every other PID.
        /// </summary>
        private byte GetReportID()
        {
            if (Common.updateInfo.GetPID(devindex) == "0A74"
                || Common.updateInfo.GetPID(devindex) == "0A78")
            {
                return 0x0A;
            }

            return 0x00;
        }

         /// <summary>
         /// Written by backgroundWorkerProgramFW_DoWork on the worker thread and read in
         /// OnDllCallBack on the UI thread.
         /// </summary>
         bool updateflashing = false;

        public void OnDllCallBack(int progress_percent)
        {
            UpdateUI(() =>
            {
                if (!isdongle && Common.FlashFWNeedUpdate && Common.DevFWNeedUpdate)
                {                                                                    //only occur when new fw' FW and FLASH both need upadte
                    if (updateflashing == false)// dll not finish yet
                    {
                        // In the device phase, 50% from the library shows as 15%. In the flash
                        // phase below, 50% shows as 65%, the same scaling
                        // AirohaUpdate_MessageChanged uses.
                        progressBarupdate.Value = (int)(progress_percent * 0.3);
                    }
                    else
                    {
                        progressBarupdate.Value = (int)(progress_percent * 0.7) + 30;
                    }
                    labelUpdateprogress.Text = progressBarupdate.Value + "%";
                }
                else
                {
                    progressBarupdate.Value = progress_percent;
                    labelUpdateprogress.Text = progress_percent + "%";
                }

            });
        }


        /// <summary>
        /// The controller library object belongs to this form. The Airoha object is the one
        /// returned by the static AirohaUpdate.Instance property.
        /// </summary>
        private Controller_Update_Lib controller_update_lib = new Controller_Update_Lib();
        private AirohaUpdate airohaUpdate = AirohaUpdate.Instance;
        /// <summary>
        /// Gardavex updates go through Airoha, which ignores bcdpid and delay. Every other type
        /// goes to Controller_Update_Lib. Both paths return the result as an int.
        /// </summary>
        int Update(ushort vid, ushort pid, ushort bcdpid, bool isDongle, string path, int delay, DevType devtype,UpdateType updateType)
        {
            if (updateType == UpdateType.Gardavex)
            {
                var result = airohaUpdate.Upgrade_Firmware_Process(vid, pid, isDongle, path);

                if (result == UpgradeResult.SUCCESS && !isDongle)
                {
                    // devreconnect is set before BackToDefault, so an arrival reported while the
                    // reset is running already ends the wait. The returned result reflects only
                    // the write, not whether the device came back.
                    devreconnect = true;
                    controller_update_lib.BackToDefault(vid, pid, devtype, 0);
                    WaitReConnect();
                }
                return (int)result;
            }
            else
            {
                return controller_update_lib.Upgrade_Firmware_Process(vid, pid, bcdpid, path, delay, devtype, updateType);
            }
        }

        /// <summary>
        /// Rebuilds an image stored in Common.updateInfo at filepath. isflash chooses the flash
        /// image or the device image, for the current device index.
        /// </summary>
        public void ExtractFWFiles(bool isflash, string filepath)
        {
            if (System.IO.File.Exists(filepath))
            {
                System.IO.File.Delete(filepath);
            }
            // Type 2 images are written line by line as text, matching the ".hex" name chosen in
            // backgroundWorkerProgramFW_DoWork.
            if ((isflash ? Common.updateInfo.GetFlashFWType(Common.updateInfo.CurDevIndex) : Common.updateInfo.GetDevFWType(Common.updateInfo.CurDevIndex)) == 2)
            {
                uint ulinenum = isflash ? Common.updateInfo.GetFlashFWLineNum(Common.updateInfo.CurDevIndex) : Common.updateInfo.GetDevFWLineNum(Common.updateInfo.CurDevIndex);
                using (System.IO.StreamWriter writefile = new System.IO.StreamWriter(filepath))
                {
                    for (int i = 0; i < ulinenum; i++)
                    {
                        string curfwline = isflash ? Common.updateInfo.GetFlashFWLine(Common.updateInfo.CurDevIndex, i) : Common.updateInfo.GetDevFWLine(Common.updateInfo.CurDevIndex, i);
                        writefile.WriteLine(curfwline);
                    }
                }
            }
            else
            {
                // Sectors are written whole until the running total reaches filesize. The file
                // therefore holds the sum of the sector lengths read. With a filesize of 0, an
                // empty file is created.
                long filesize = isflash ? Common.updateInfo.GetFlashFWFileSize(Common.updateInfo.CurDevIndex) : Common.updateInfo.GetDevFWFileSize(Common.updateInfo.CurDevIndex);
                long writesize = 0;
                using (System.IO.FileStream fw = new System.IO.FileStream(filepath, System.IO.FileMode.Create))
                {
                    using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fw))
                    {
                        int sectorindex = 0;
                        while (writesize < filesize)
                        {
                            byte[] fwsectordata = isflash ? Common.updateInfo.GetFlashFWFWSector(Common.updateInfo.CurDevIndex, sectorindex) : Common.updateInfo.GetDevFWFWSector(Common.updateInfo.CurDevIndex, sectorindex);
                            bw.Write(fwsectordata);
                            writesize += fwsectordata.Length;
                            sectorindex++;
                        }
                    }
                }
            }
        }
    }
}
