using System.Drawing;
using System.Threading;
using WolverineV4ProCFU.Resx;

namespace WolverineV4ProCFU
{
    /// <summary>
    /// The wizard's pages in order; appContextDevice goes on only for pages below TestFailedRetry.
    /// FormDongle and FormDevice are the device pages under the names the mode page uses.
    /// </summary>
    public enum PageIndex
    {
        FormGuider,
        Mode,
        dev1,
        dev2,
        FormUpdateEnd,
        TestFailedRetry,
        Close,
        FormDongle = dev1,
        FormDevice = dev2,
    }

    public enum UpgradeSteps
    {
        PlugDevice,
        ConnectDevice,
        NeedUpgrade,
        NoNeedUpgrade,
        Upgrade,
        End,
        Fail,
        ControllerStayBL,
    }

    /// <summary>
    /// State shared by the wizard's pages: the page to open next, the firmware package, what each
    /// device page found and did, and the look they share.
    /// </summary>
    public static class Common
    {
        public static PageIndex NextPage;
        public static UpdateInfo updateInfo = new UpdateInfo();

        public static bool DevFWNeedUpdate;
        public static bool FlashFWNeedUpdate;
        public static bool UpdateBothDevices;
        public static bool fordummy;

        /// <summary>
        /// 2 = updated, 1 = already had the latest firmware, 0 = not handled.
        /// </summary>
        public static int DongleStatus;
        public static int Controllerstatus;

        public static Color lightgray = Color.FromArgb(204, 204, 204);
        public static Color darkgray = Color.FromArgb(102, 102, 102);
        public static Color greendarktheme = Color.FromArgb(68, 214, 44);
        public static Color btnfontcolor = Color.FromArgb(33, 33, 33);

        /// <summary>
        /// Width kept free beside the header, space below the buttons and between them.
        /// </summary>
        public static int logowidth = 100;
        public static int hspacebtnbottom = 40;
        public static int wspacebutton = 20;

        /// <summary>
        /// The page title: the controller's product name (its device name under zh-CN) in the
        /// Title format, upper-cased, marked when built for a dummy run.
        /// </summary>
        public static string GetHeader()
        {
            string val = (Thread.CurrentThread.CurrentUICulture.Name == "zh-CN") ? updateInfo.GetDeviceName(2).ToUpper() : updateInfo.GetProductName(2).ToUpper();
            return string.Format(ResourceStr.Title.ToUpper(), val) + (fordummy ? "(DUMMY)" : string.Empty);
        }

        /// <summary>
        /// A USB device to watch, by hex VID and PID, with whether it was last seen attached.
        /// </summary>
        public class VidPid
        {
            public string vid;
            public string pid;
            public bool connected;

            public VidPid(string vid, string pid, bool connected)
            {
                this.vid = vid;
                this.pid = pid;
                this.connected = connected;
            }
        }
    }
}
