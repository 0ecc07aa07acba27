/*
 * Holds an application's display name, install folder and uninstall command as plain strings.
 */
namespace WolverineV4ProCFU
{
    public class AppInfo
    {
        public string DisplayName { get; set; }
        public string InstallLocation { get; set; }
        public string UninstallString { get; set; }
    }
}
