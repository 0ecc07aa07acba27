using IxlaZa;

namespace IxlaZa.Protocol
{
    /// <summary>
    /// Process-wide wrapper over the GardavexUpdate core. It is reachable only through Instance, so
    /// the core's MessageChanged is subscribed to once.
    /// </summary>
    public class GardavexUpdateService
    {
        private static GardavexUpdateService instance = null;
        private readonly GardavexUpdate updateCore;
        private static readonly object syncRoot = new object();

        public delegate void MessageChangedEvent(int progress_percent);
        public event MessageChangedEvent MessageChanged;

        public static GardavexUpdateService Instance
        {
            get
            {
                // The outer check skips the lock once the instance exists. The inner check stops
                // two threads that both saw null from each building one.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new GardavexUpdateService();
                    }
                }
                return instance;
            }
        }

        private GardavexUpdateService()
        {
            // Every wrapper shares the core's single instance, so progress from any update arrives
            // here.
            updateCore = GardavexUpdate.Instance;
            // Relay update messages from the core
            updateCore.MessageChanged += RelayMessageChanged;
        }

        // Expose the core update logic
        public UpgradeResult UpgradeFirmwareProcess(ushort vid, ushort pid, bool isDongle, string path)
        {
            // Callers get the core's result unchanged. See UpgradeResult for the possible values.
            return updateCore.Upgrade_Firmware_Process(vid, pid, isDongle, path);
        }

        public void Close()
        {
            updateCore.Close();
        }

        private void RelayMessageChanged(int progress)
        {
            // With no subscribers, progress values are dropped.
            MessageChanged?.Invoke(progress);
        }
    }
}
