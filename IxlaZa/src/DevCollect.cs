/*
 * Groups three public uint constants under one class so other code can refer to them by name.
 */
namespace IxlaZa
{
    public class DevCollect
    {
        public const uint CathyT1P = 0x100B;
        public const uint CathyT1P_Dongle = 0x100C;
        public const uint SageT1 = 0xA3F;
    }
}
