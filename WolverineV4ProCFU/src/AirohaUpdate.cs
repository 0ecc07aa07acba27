/*
 * Runs a firmware-update service that is loaded at runtime through reflection, so the class
 * compiles without a direct reference to the service type. On first use it loads the update
 * assembly and takes the service's own static singleton. It looks up the upgrade and close methods
 * once and keeps them for later calls. It also subscribes a private relay to the service's
 * MessageChanged event, which re-raises each progress value through this class's own
 * MessageChanged event.
 */
using IxlaZa;
using System;
using System.IO;
using System.Reflection;

namespace WolverineV4ProCFU
{
    public class AirohaUpdate
    {
        private static AirohaUpdate instance;
        /// <summary>
        /// Typed as object because the service type is only known after the assembly is loaded;
        /// every call on it goes through the MethodInfo fields below.
        /// </summary>
        private readonly object updateService;
        private readonly MethodInfo upgradeFirmwareProcessMethod;
        private readonly MethodInfo closeMethod;
        private readonly EventInfo messageChangedEvent;
        private readonly Delegate relayHandler;

        /// <summary>
        /// Carries the progress value exactly as the service reports it, one int per notification.
        /// </summary>
        public delegate void MessageChangedEvent(int progress_percent);
        public event MessageChangedEvent MessageChanged;

        public static AirohaUpdate Instance
        {
            get { return instance ?? new AirohaUpdate(); }
        }

        private AirohaUpdate()
        {
            var assembly = LoadUpdateAssembly();
            // Passing true makes a missing type throw TypeLoadException here instead of returning
            // null.
            var serviceType = assembly.GetType("IxlaZa.Protocol.GardavexUpdateService", true);
            var instanceProperty = serviceType.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static);
            updateService = instanceProperty.GetValue(null, null);
            upgradeFirmwareProcessMethod = serviceType.GetMethod("UpgradeFirmwareProcess", BindingFlags.Public | BindingFlags.Instance);
            closeMethod = serviceType.GetMethod("Close", BindingFlags.Public | BindingFlags.Instance);
            messageChangedEvent = serviceType.GetEvent("MessageChanged", BindingFlags.Public | BindingFlags.Instance);
            var relayMethod = GetType().GetMethod("RelayMessageChanged", BindingFlags.Instance | BindingFlags.NonPublic);
            // Binds RelayMessageChanged to this instance with the service event's own delegate
            // type; this throws ArgumentException unless that type takes a single int-compatible
            // argument.
            relayHandler = Delegate.CreateDelegate(messageChangedEvent.EventHandlerType, this, relayMethod);
            messageChangedEvent.AddEventHandler(updateService, relayHandler);
            // Stored last, so later Instance reads return this object, and a failed lookup leaves
            // none half-built: the next read tries again and throws the same clear error.
            instance = this;
        }

        public UpgradeResult Upgrade_Firmware_Process(ushort vid, ushort pid, bool isDongle, string path)
        {
            // Arguments are boxed in the order vid, pid, isDongle, path. Convert.ToInt32 accepts
            // an int or enum result alike, and it maps to UpgradeResult by numeric value. An
            // exception thrown inside the service arrives wrapped in TargetInvocationException.
            return (UpgradeResult)Convert.ToInt32(upgradeFirmwareProcessMethod.Invoke(updateService, new object[] { vid, pid, isDongle, path }));
        }

        public void Close()
        {
            closeMethod.Invoke(updateService, null);
        }

        private void RelayMessageChanged(int progress)
        {
            // Progress reported while nobody is subscribed is silently dropped.
            MessageChanged?.Invoke(progress);
        }

        private static Assembly LoadUpdateAssembly()
        {
            // Files next to the executable come first, in this order; LoadFrom loads by full path.
            foreach (var dllName in new[] { "AirohaUpdate.dll", "IxlaZa.dll" })
            {
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dllName);
                if (File.Exists(path))
                    return Assembly.LoadFrom(path);
            }

            // Falls back to normal name-based resolution. Each failure is swallowed so the next
            // name still gets its turn.
            foreach (var assemblyName in new[] { "AirohaUpdate", "IxlaZa" })
            {
                try
                {
                    return Assembly.Load(assemblyName);
                }
                catch
                {
                }
            }

            // Reached only when both files are absent and both name loads failed.
            throw new FileNotFoundException("Cannot find Airoha update assembly: AirohaUpdate.dll or IxlaZa.dll.");
        }
    }
}
