/*
 * Drives the updater program end to end on one shared UI thread: reading the bundled package,
 * extracting its images, watching for devices, moving between pages and updating simulated
 * hardware. Tests that touch devices first point the device list at a fresh temporary file through
 * TestSupport.UseDevices. They then edit that file to attach, detach or change a device while a
 * page runs. Pages are observed through private fields read by reflection, and TestSupport.Pump
 * handles window messages until a field reaches the expected state or the time runs out. Static
 * Common state carries values between pages and between tests, so each test sets the fields it
 * depends on before acting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CustomerFirmwareUpdater;
using WolverineV4ProCFU;
using WolverineV4ProCFU.Resx;
using Xunit;

namespace Tests
{
    public class ProgramTests
    {
        [Fact]
        public void UpdateInfoReadsTheSamplePackage()
        {
            UpdateInfo info = Common.updateInfo;
            string[] hex = File.ReadAllLines(TestSupport.Firmware("dongle.hex"));
            byte[] image = File.ReadAllBytes(TestSupport.Firmware("controller.bin"));

            // The package describes two devices indexed from 1: index 1 has a single firmware with
            // no flash part, while index 2 has a device firmware, a flash firmware and a further
            // id from GetBLPID.
            Assert.Equal(new[] { "1532", "0A40", "0A3F", "1116" }, new[] { info.GetVID(1), info.GetPID(1), info.GetPID(2), info.GetBLPID(2) });
            Assert.Equal(new[] { "1.01.00", "1.01.00", "1.01.00" }, new[] { info.GetDevFWVer(1), info.GetDevFWVer(2), info.GetFlashFWVer(2) });
            Assert.Equal(new[] { 2, 1, 1 }, new[] { info.GetDevFWType(1), info.GetDevFWType(2), info.GetFlashFWType(2) });
            Assert.False(info.IsUpdateFlashFW(1));
            Assert.True(info.IsUpdateFlashFW(2));
            // Index 1's firmware is text, so its line count and last line must match dongle.hex
            // exactly, with no line added or dropped.
            Assert.Equal((uint)hex.Length, info.GetDevFWLineNum(1));
            Assert.Equal(hex.Last(), info.GetDevFWLine(1, hex.Length - 1));
            // Index 2's firmware is binary: sectors 0 and 1 joined rebuild controller.bin byte for
            // byte, and sector 2 returns an empty array rather than throwing.
            Assert.Equal(image.LongLength, info.GetDevFWFileSize(2));
            Assert.Equal(image, info.GetDevFWFWSector(2, 0).Concat(info.GetDevFWFWSector(2, 1)).ToArray());
            Assert.Empty(info.GetDevFWFWSector(2, 2));
        }

        [Fact]
        public void ExtractFWFilesWritesThePackageImages()
        {
            // ExtractFWFiles takes the device from Common.updateInfo.CurDevIndex, so the index is
            // set before each call; false writes the text image and true the binary one, and the
            // binary written for index 2 matches controller_flash.bin rather than controller.bin.
            TestSupport.RunUi(() =>
            {
                string hexFile = Path.Combine(Path.GetTempPath(), "FW.hex");
                string binFile = Path.Combine(Path.GetTempPath(), "FW.Bin");
                using (var page = new FormFWUStep1(new DeviceInterface(), 2))
                {
                    Common.updateInfo.CurDevIndex = 1;
                    page.ExtractFWFiles(false, hexFile);
                    Common.updateInfo.CurDevIndex = 2;
                    page.ExtractFWFiles(true, binFile);
                }
                Assert.Equal(File.ReadAllLines(TestSupport.Firmware("dongle.hex")), File.ReadAllLines(hexFile));
                Assert.Equal(File.ReadAllBytes(TestSupport.Firmware("controller_flash.bin")), File.ReadAllBytes(binFile));
            });
        }

        [Fact]
        public void DeviceListenerReportsWatchedDeviceComingAndGoing()
        {
            // The list holds only a comment line, so nothing is attached when the listener starts.
            string devices = TestSupport.UseDevices("# nothing attached");
            TestSupport.RunUi(() =>
            {
                var watched = new Common.VidPid("1532", "0A40", false);
                var events = new List<DeviceListenerEvent>();
                var listener = new DeviceListener();
                listener.AddDevice(watched);
                listener.RaiseDeviceEvent += (sender, e) => events.Add(e);
                using (var window = new Form())
                {
                    window.Show();
                    listener.Start(window.Handle);

                    // A device with the watched VID but another PID must raise nothing; the
                    // one-second pump gives the listener time to notice before the list is checked
                    // for emptiness.
                    File.WriteAllLines(devices, new[] { "1532 0A3F 1.00.00 1.00.00" });
                    TestSupport.Pump(() => false, 1);
                    Assert.Empty(events);

                    // Listing the watched PID and then emptying the file must give exactly one
                    // connect event followed by one disconnect, each carrying the very VidPid
                    // object that was registered.
                    File.WriteAllLines(devices, new[] { "1532 0A40 1.00.00" });
                    Assert.True(TestSupport.Pump(() => events.Count == 1, 5));
                    File.WriteAllLines(devices, new string[0]);
                    Assert.True(TestSupport.Pump(() => events.Count == 2, 5));
                }
                Assert.Same(watched, events[0].GetVidPid());
                Assert.Equal(new[] { true, false }, events.Select(e => e.IsConnected()));
            });
        }

        [Fact]
        public void AppContextOpensTheNamedPageAndEndsOnClose()
        {
            TestSupport.RunUi(() =>
            {
                // Building the context opens the guide page at once; the test waits for
                // Common.NextPage to become Close before steering, so that its own assignment is
                // not overwritten afterwards.
                var context = new appContextDevice();
                bool ended = false;
                context.ThreadExit += (sender, e) => ended = true;
                Assert.IsType<FormGuider>(TestSupport.Get<Form>(context, "currForm"));
                Assert.True(TestSupport.Pump(() => Common.NextPage == PageIndex.Close));

                // Closing the current page while NextPage names another page makes the context
                // open that page in its place; the end page's close button then finishes the
                // context and raises ThreadExit.
                Common.NextPage = PageIndex.FormUpdateEnd;
                TestSupport.Get<Form>(context, "currForm").Close();
                Form end = TestSupport.Get<Form>(context, "currForm");
                Assert.IsType<FormUpdateEnd>(end);
                Assert.True(end.Visible);

                TestSupport.Pump(() => false, 1);
                TestSupport.Get<MyButton>(end, "buttonClose").PerformClick();
                Assert.True(ended);
            });
        }

        [Fact]
        public void GuidePageNextLeadsToModePage()
        {
            TestSupport.RunUi(() =>
            {
                var context = new appContextDevice();
                Form guide = TestSupport.Get<Form>(context, "currForm");
                Assert.True(TestSupport.Pump(() => Common.NextPage == PageIndex.Close));

                TestSupport.Get<MyButton>(guide, "buttonNext").PerformClick();

                Form mode = TestSupport.Get<Form>(context, "currForm");
                Assert.IsType<FormMode>(mode);
                mode.Close();
            });
        }

        /// <summary>
        /// Only x decides which tile is hit, since y stays at 200 in both cases; the private
        /// handler is invoked by reflection with a null sender, and the page's choice appears in
        /// Common only after Next is clicked.
        /// </summary>
        [Theory]
        [InlineData(100, PageIndex.dev1, true)]    // wireless tile: dongle page first
        [InlineData(500, PageIndex.dev2, false)]   // wired tile: controller page only
        public void ModeTileRoutesToItsDevicePage(int x, PageIndex page, bool both)
        {
            TestSupport.RunUi(() =>
            {
                Common.NextPage = PageIndex.Mode;
                using (var mode = new FormMode())
                {
                    mode.Show();
                    Assert.True(TestSupport.Pump(() => Common.NextPage == PageIndex.Close));
                    TestSupport.Call(mode, "pictureBox1_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, x, 200, 0));
                    TestSupport.Get<MyButton>(mode, "buttonNext").PerformClick();
                }
                Assert.Equal(page, Common.NextPage);
                Assert.Equal(both, Common.UpdateBothDevices);
            });
        }

        [Fact]
        public void ControllerPageUpdatesBothFirmwaresToTheEnd()
        {
            // The controller starts at 1.00.00 for both parts, and Controllerstatus starts at 0.
            // The page must reach End within 60 seconds. By then both versions on its line read
            // 1.01.00 and the status is 2, which the end page shows as a new version.
            string devices = TestSupport.UseDevices("1532 0A3F 1.00.00 1.00.00");
            Common.Controllerstatus = 0;
            TestSupport.RunUi(() =>
            {
                using (var page = new FormFWUStep1(new DeviceInterface(), 2))
                {
                    page.Show();
                    Assert.True(TestSupport.Pump(() => TestSupport.Get<UpgradeSteps>(page, "_curstep") == UpgradeSteps.NeedUpgrade));

                    TestSupport.Get<MyButton>(page, "buttonUpdate").PerformClick();

                    Assert.True(TestSupport.Pump(() => TestSupport.Get<UpgradeSteps>(page, "_curstep") == UpgradeSteps.End, 60));
                }
            });
            Assert.Equal("1532 0A3F 1.01.00 1.01.00", File.ReadAllText(devices).Trim());
            Assert.Equal(2, Common.Controllerstatus);
        }

        [Fact]
        public void ControllerThatStaysInBootloaderAfterResetFailsTheUpdate()
        {
            // The timer answers every modal prompt with Cancel, so the flow never blocks waiting
            // for a user.
            string devices = TestSupport.UseDevices("1532 0A3F 1.00.00 1.00.00");
            TestSupport.RunUi(() =>
            {
                using (var page = new FormFWUStep1(new DeviceInterface(), 2))
                using (var cancelPrompt = new Timer { Interval = 100 })
                {
                    cancelPrompt.Tick += (sender, e) =>
                    {
                        foreach (Form prompt in Application.OpenForms.Cast<Form>().Where(f => f != page && f.Modal).ToArray())
                        {
                            prompt.DialogResult = DialogResult.Cancel;
                        }
                    };
                    cancelPrompt.Start();
                    page.Show();
                    Assert.True(TestSupport.Pump(() => TestSupport.Get<UpgradeSteps>(page, "_curstep") == UpgradeSteps.NeedUpgrade));

                    TestSupport.Get<MyButton>(page, "buttonUpdate").PerformClick();
                    // The reset after the flash write starts; the controller comes back in its bootloader only.
                    Assert.True(TestSupport.Pump(() => TestSupport.Get<bool>(page, "devreconnect")));
                    // Relisting the controller under PID 1116 while the page waits for it to
                    // return leaves the expected PID absent, so the page must end in Fail and show
                    // the updatefail text.
                    File.WriteAllLines(devices, new[] { "1532 1116 1.01.00 1.01.00" });

                    Assert.True(TestSupport.Pump(() => TestSupport.Get<UpgradeSteps>(page, "_curstep") == UpgradeSteps.Fail));
                    Assert.Equal(ResourceStr.updatefail, TestSupport.Get<Label>(page, "labelUpdateInfor").Text);
                }
            });
        }

        [Fact]
        public void DeviceAtPackageVersionNeedsNoUpdate()
        {
            // The dongle already reports 1.01.00, the package version, so the page stops at
            // NoNeedUpgrade and sets DongleStatus from 0 to 1, which means no update required.
            TestSupport.UseDevices("1532 0A40 1.01.00");
            Common.DongleStatus = 0;
            TestSupport.RunUi(() =>
            {
                using (var page = new FormFWUStep1(new DeviceInterface(), 1))
                {
                    page.Show();
                    Assert.True(TestSupport.Pump(() => TestSupport.Get<UpgradeSteps>(page, "_curstep") == UpgradeSteps.NoNeedUpgrade));
                }
            });
            Assert.Equal(1, Common.DongleStatus);
        }

        /// <summary>
        /// Each status indexes the said array, where 0 means no device updated, 1 no update
        /// required and 2 a new version. The controller line is always shown, while the dongle line
        /// appears only when UpdateBothDevices is true.
        /// </summary>
        [Theory]
        [InlineData(true, 1, 2)]
        [InlineData(false, 2, 0)]
        public void EndPageShowsWhatEachDeviceStatusSays(bool both, int dongle, int controller)
        {
            Common.UpdateBothDevices = both;
            Common.DongleStatus = dongle;
            Common.Controllerstatus = controller;
            TestSupport.RunUi(() =>
            {
                using (var end = new FormUpdateEnd(new DeviceInterface()))
                {
                    end.Show();
                    string text = TestSupport.Get<Label>(end, "labelResult").Text;
                    string[] said = { ResourceStr.nodevupdated, ResourceStr.noupdaterequired, ResourceStr.deviceupdatenewver };
                    Assert.Contains(ResourceStr.listController + ": " + said[controller], text);
                    Assert.Equal(both, text.Contains(ResourceStr.listHyperSpeedWirelessDongle + ": " + said[dongle]));
                }
            });
        }
    }
}
