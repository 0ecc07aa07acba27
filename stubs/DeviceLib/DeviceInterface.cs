// Stand-in for the program's USB HID device access (DeviceInterface): the devices it opens are the
// simulated devices of SimulatedDevices. Only VID and PID pick a device; the other arguments select
// the HID interface of a real device and play no part here.
using System;
using System.Threading;

namespace WolverineV4ProCFU
{
    public class DeviceInterface
    {
        private static int lastHandle;

        /// <summary>
        /// A non-zero handle when the device is attached, else IntPtr.Zero.
        /// </summary>
        public IntPtr OpenDev(uint vid, uint pid, ushort normalpid, int mode, int usagepage, int usage, int inputlen, int outputlen)
        {
            if (SimulatedDevices.Find((ushort)vid, (ushort)pid) == null)
            {
                return IntPtr.Zero;
            }
            return new IntPtr(Interlocked.Increment(ref lastHandle));
        }

        public void CloseDev(IntPtr handle)
        {
        }
    }
}
