/*
 * Shared enums naming device kinds, firmware update targets and the outcome of an upgrade run.
 */
namespace IxlaZa
{
    public enum DevType { None = 0, XBOX = 2, Protocol25 = 3, PS5 = 4 }

    public enum UpdateType
    {
        None = 0,
        Bootloader_110E = 1,
        Application = 2,
        FLASH = 3,
        FLASH2 = 4,
        Gardavex = 5,
        Dongle = 6,
        Controller = 7,
    }

    public enum UpgradeResult
    {
        /// <summary>
        /// Results start at 2, so a zero or default UpgradeResult matches no named outcome.
        /// </summary>
        SUCCESS = 2,
        FAIL = 3,
        NOT_SUPPORT = 4,
        NO_DEVICE = 5,
    };
}
