using System.Windows.Forms;

namespace CustomerFirmwareUpdater
{
    /// <summary>
    /// The pages' flat image button; the pages swap its background image by state themselves.
    /// </summary>
    public class MyButton : Button
    {
        public bool EnabledSet { get; set; }
    }
}
