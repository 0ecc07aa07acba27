using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WolverineV4ProCFU
{
    public class DeviceListenerEvent : EventArgs
    {
        private readonly Common.VidPid vidpid;
        private readonly bool connected;

        public DeviceListenerEvent(Common.VidPid vidpid, bool connected)
        {
            this.vidpid = vidpid;
            this.connected = connected;
        }

        /// <summary>
        /// The watched instance handed to AddDevice, so callers can compare with ==.
        /// </summary>
        public Common.VidPid GetVidPid()
        {
            return vidpid;
        }

        public bool IsConnected()
        {
            return connected;
        }
    }

    /// <summary>
    /// Reports when a watched device comes or goes. Devices are checked on a UI-thread timer, as
    /// not every platform sends WM_DEVICECHANGE, and at once when that message arrives. Devices
    /// already attached at Start are not reported.
    /// </summary>
    public class DeviceListener
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private const int CheckInterval = 250;

        private readonly List<Common.VidPid> devices = new List<Common.VidPid>();
        private readonly DeviceInterface device = new DeviceInterface();
        private Timer timer;

        public event EventHandler<DeviceListenerEvent> RaiseDeviceEvent;

        public void AddDevice(Common.VidPid vidpid)
        {
            devices.Add(vidpid);
        }

        /// <summary>
        /// Starts watching for the window with this handle; watching stops when the window goes.
        /// </summary>
        public void Start(IntPtr handle)
        {
            foreach (Common.VidPid vidpid in devices)
            {
                vidpid.connected = IsAttached(vidpid);
            }
            timer = new Timer { Interval = CheckInterval };
            timer.Tick += (sender, e) => Check();
            Control.FromHandle(handle).HandleDestroyed += (sender, e) => timer.Dispose();
            timer.Start();
        }

        public void Process(ref Message m)
        {
            if (m.Msg == WM_DEVICECHANGE && timer != null)
            {
                Check();
            }
        }

        private void Check()
        {
            foreach (Common.VidPid vidpid in devices)
            {
                bool attached = IsAttached(vidpid);
                if (attached != vidpid.connected)
                {
                    vidpid.connected = attached;
                    RaiseDeviceEvent?.Invoke(this, new DeviceListenerEvent(vidpid, attached));
                }
            }
        }

        private bool IsAttached(Common.VidPid vidpid)
        {
            IntPtr handle = device.OpenDev(Convert.ToUInt32(vidpid.vid, 16), Convert.ToUInt32(vidpid.pid, 16), 0, 0, 0x0C, 0x5B, 0, 0);
            if (handle == IntPtr.Zero)
            {
                return false;
            }
            device.CloseDev(handle);
            return true;
        }
    }
}
