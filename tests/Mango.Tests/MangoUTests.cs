using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using MangoMVC.Controller;
using MangoMVC.Model;
using Xunit;

namespace Mango.Tests
{
    /// <summary>
    /// The library's second controller, as its example calls it: unicast to the model's device IP list.
    /// </summary>
    public class MangoUTests : TestBase
    {
        private readonly MangoModel model = new MangoModel();
        private readonly RecordingView view = new RecordingView();

        private MangoUController searched(int count)
        {
            MangoUController controller = new MangoUController(view, model);
            // The search is unicast to the addresses on this list, so the address must be added
            // before the handler runs.
            model.addDevIpList(IPAddress.Parse("127.0.0.1"));
            controller.btnSearchHandler();
            Assert.True(WaitFor(() => model.devices.Count == count));
            return controller;
        }

        [Fact]
        public void SearchOverTheIpListRecordsWhereEachAnswerCameFrom()
        {
            string devices = Path.Combine(dir, "devices.txt");
            File.WriteAllLines(devices, new[]
            {
                "0x11, TX-here, 00-24-FC-00-02-11, 127.0.0.1, 5004",
                "0x12, RX-behind, 00-24-FC-00-02-12, 127.0.0.12, 5004",
            });
            using (new StandIn(devices))
            {
                MangoUController controller = searched(2);
                controller.applicationExit();
            }

            Assert.Equal("0.0.0.0", model.getDevice("0024FC000211").publicSrcIP.ToString());
            Assert.Equal("127.0.0.1", model.getDevice("0024FC000212").publicSrcIP.ToString());
            Assert.Equal("127.0.0.1", model.getDevice("0024FC000212").getSendIp().ToString());
        }

        [Fact]
        public void OneToOneSessionGoesToEachDevicesSendAddress()
        {
            using (new StandIn())
            {
                MangoUController controller = searched(4);
                try
                {
                    controller.btnSessionConnHandler(new Session(model.getDevice(DeviceTests.TX1), model.getDevice(DeviceTests.RX1)), true);

                    // Passes only once the view holds the successful session notice and the model
                    // holds exactly one session.
                    Assert.True(WaitFor(() => view.Notices.Contains("session True") && model.sessions.Count == 1));
                    Session session = model.sessions[0];
                    Assert.Equal(DeviceTests.TX1, session.txDevice.mac.ToString());
                    Assert.Equal("127.0.0.1", session.txDevice.dstIP.ToString());
                    Assert.Equal("127.0.0.1", session.rxDevice.publicSrcIP.ToString());
                }
                finally
                {
                    controller.applicationExit();
                }
            }
        }

        [Fact]
        public void SettingADeviceThatIsNotInTheModelFailsAtOnce()
        {
            MangoUController controller = new MangoUController(view, model);
            try
            {
                // No search has run, so this MAC is not in the model; the refusal is recorded
                // synchronously and checked without WaitFor.
                controller.btnSettingHandler(new Device { mac = PhysicalAddress.Parse("00-24-FC-99-99-99") });
                Assert.Equal(new[] { "setting False" }, view.Notices);
            }
            finally
            {
                controller.applicationExit();
            }
        }

        [Fact]
        public void DevIpListIsSavedAtExitAndLoadsBack()
        {
            model.attachDevIpListHandler((s, e) => { });
            IPAddress first = IPAddress.Parse("127.0.0.1"), second = IPAddress.Parse("127.0.0.2");
            // Trace: .1 and .2 are added, a second .1 is refused, and renaming .2 to the taken .1
            // is refused. Renaming it to .3 succeeds, deleting the absent .9 is refused, and
            // deleting .1 leaves only .3.
            Assert.True(model.addDevIpList(first));
            Assert.True(model.addDevIpList(second));
            Assert.False(model.addDevIpList(IPAddress.Parse("127.0.0.1")));
            Assert.False(model.modifyDevIpList(second, IPAddress.Parse("127.0.0.1")));
            Assert.True(model.modifyDevIpList(second, IPAddress.Parse("127.0.0.3")));
            Assert.False(model.delDevIpList(IPAddress.Parse("127.0.0.9")));
            Assert.True(model.delDevIpList(IPAddress.Parse("127.0.0.1")));

            // applicationExit saves the list into the working folder, where a fresh MangoModel
            // reads it back.
            new MangoUController(view, model).applicationExit();

            Assert.Equal(new[] { "127.0.0.3" }, new MangoModel().devIpList.Select(ip => ip.ToString()));
        }
    }
}
