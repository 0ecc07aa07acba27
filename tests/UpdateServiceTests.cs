/*
 * Calls GardavexUpdateService directly against the simulated device list, with no page involved,
 * and checks how FileLogger filters its levels through a trace listener.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using IxlaZa;
using IxlaZa.Logger;
using IxlaZa.Protocol;
using Xunit;

namespace Tests
{
    public class UpdateServiceTests
    {
        [Fact]
        public void ControllerPackageUpdatesAttachedControllerWithProgress()
        {
            // Progress arrives as percentages through MessageChanged, and the handler is removed
            // afterwards because the service is one shared instance. After the update, only the
            // flash version on the line becomes 1.01.00 while the device version stays 1.00.00,
            // unlike the page flow, where both change.
            string devices = TestSupport.UseDevices("1532 0A3F 1.00.00 1.00.00");
            var progress = new List<int>();
            GardavexUpdateService.MessageChangedEvent seen = percent => progress.Add(percent);
            GardavexUpdateService.Instance.MessageChanged += seen;

            UpgradeResult result = GardavexUpdateService.Instance.UpgradeFirmwareProcess(0x1532, 0x0A3F, false, TestSupport.Firmware("controller_flash.bin"));
            GardavexUpdateService.Instance.MessageChanged -= seen;

            Assert.Equal(UpgradeResult.SUCCESS, result);
            Assert.Contains(100, progress);
            Assert.Equal("1532 0A3F 1.00.00 1.01.00", File.ReadAllText(devices).Trim());
        }

        [Theory]
        [InlineData(true, 0x04)]    // a dongle given a gamepad package
        [InlineData(false, 0x02)]   // a controller given a dongle package
        [InlineData(false, -1)]     // a file that cannot be read
        public void PackageThatDoesNotFitTargetIsNotSupported(bool isDongle, int packageType)
        {
            // Both devices are listed, so the failure can only come from the package. The first
            // byte of a valid package is overwritten to change its type; for -1 the temp file is
            // deleted and never rewritten, so nothing can be read.
            TestSupport.UseDevices("1532 0A40 1.00.00", "1532 0A3F 1.00.00 1.00.00");
            string path = Path.GetTempFileName();
            File.Delete(path);
            if (packageType >= 0)
            {
                byte[] package = File.ReadAllBytes(TestSupport.Firmware("controller_flash.bin"));
                package[0] = (byte)packageType;
                File.WriteAllBytes(path, package);
            }

            UpgradeResult result = GardavexUpdateService.Instance.UpgradeFirmwareProcess(0x1532, (ushort)(isDongle ? 0x0A40 : 0x0A3F), isDongle, path);

            Assert.Equal(UpgradeResult.NOT_SUPPORT, result);
        }

        [Fact]
        public void NoAttachedDeviceFails()
        {
            TestSupport.UseDevices("# nothing attached");

            // With nothing attached the result is FAIL, which stays distinct from the NOT_SUPPORT
            // given for a package that does not fit.
            UpgradeResult result = GardavexUpdateService.Instance.UpgradeFirmwareProcess(0x1532, 0x0A3F, false, TestSupport.Firmware("controller_flash.bin"));

            Assert.Equal(UpgradeResult.FAIL, result);
        }

        private class CaptureListener : TraceListener
        {
            public readonly StringBuilder Text = new StringBuilder();
            public override void Write(string message) { Text.Append(message); }
            public override void WriteLine(string message) { Text.AppendLine(message); }
        }

        [Fact]
        public void FileLoggerPassesKnownLevelsOnlyWhileEnabled()
        {
            var listener = new CaptureListener();
            Trace.Listeners.Add(listener);
            try
            {
                // The third argument starts logging disabled, so nothing reaches Trace. Once
                // enabled, INFO and ERROR lines carry only the tag, DEBUG adds a [Debug] marker
                // and level 3 is dropped. The listener is removed in finally because
                // Trace.Listeners is shared by the whole process.
                var logger = new FileLogger("unused.config", "T", false);
                logger.log((int)LogLevels.ERROR, "while disabled");
                Assert.Equal("", listener.Text.ToString());

                logger.EnableLog = true;
                logger.log((int)LogLevels.INFO, "info line");
                logger.log((int)LogLevels.DEBUG, "debug line");
                logger.log((int)LogLevels.ERROR, "error line");
                logger.log(3, "unknown level");

                string text = listener.Text.ToString();
                Assert.Contains("[T] info line", text);
                Assert.Contains("[T][Debug] debug line", text);
                Assert.Contains("[T] error line", text);
                Assert.DoesNotContain("unknown level", text);
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
        }
    }
}
