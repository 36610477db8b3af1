using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MangoMVC.Controller;
using MangoMVC.Model;
using Xunit;

namespace Mango.Tests
{
    /// <summary>
    /// The device jobs through MainController and MangoModel, joined as Program.Main joins them, with
    /// a recording view in the main view's place and the stand-in's devices from stubs/devices.txt.
    /// </summary>
    public class DeviceTests : TestBase
    {
        public const string TX1 = "0024FC000111", TX2 = "0024FC000113", RX1 = "0024FC000112", RX2 = "0024FC000114";

        private readonly StandIn standIn = new StandIn();
        private readonly MangoModel model = new MangoModel();
        private readonly RecordingView view = new RecordingView();
        private readonly MainController controller;

        public DeviceTests()
        {
            controller = new MainController(view, model);
        }

        public override void Dispose()
        {
            controller.applicationExit();
            standIn.Dispose();
            base.Dispose();
        }

        private void search()
        {
            controller.btnSearchHandler();
            Assert.True(WaitFor(() => model.devices.Count == 4));
        }

        private void awaitNotice(string notice, int count = 1)
        {
            // The count must match exactly, so awaitNotice(notice, 2) waits for a second identical
            // notice even while the first is still recorded.
            Assert.True(WaitFor(() => view.Notices.Count(n => n == notice) == count), notice);
        }

        [Fact]
        public void SettingANonexistentDeviceFailsAfterThreeSeconds()
        {
            search();
            Device ghost = new Device(model.getDevice(TX1).GetBytes());
            ghost.mac = PhysicalAddress.Parse("00-24-FC-99-99-99");

            controller.btnSettingHandler(ghost);

            Thread.Sleep(2000);
            // Two seconds in, no notice yet: the failure is not reported before the timeout.
            Assert.Empty(view.Notices);
            awaitNotice("setting False");
        }

        [Fact]
        public void RebootAnswersSuccessAndANonexistentDeviceFailsAfterTheRetries()
        {
            search();

            controller.btnRebootHandler(model.getDevice(RX1).mac);
            awaitNotice("reboot True");

            // No device answers this MAC, so the notice can only come from the controller giving
            // up.
            controller.btnRebootHandler(PhysicalAddress.Parse("00-24-FC-99-99-99"));
            awaitNotice("reboot False");
        }

        [Fact]
        public void AllRebootReachesEveryDevice()
        {
            controller.btnAllRebootHandler();

            Assert.True(WaitFor(() => standIn.Requests(MSGCONSTANTS.REBOOT_MC_REQ) == 4));
        }

        [Fact]
        public void OneToOneSessionConnectsAndDisconnects()
        {
            search();

            controller.btnSessionConnHandler(new Session(model.getDevice(TX1), model.getDevice(RX1)), true);

            awaitNotice("session True");
            Assert.True(WaitFor(() => model.sessions.Count == 1));
            Session session = model.getSession(RX1);
            Assert.Equal(TX1, session.txDevice.mac.ToString());
            Assert.Equal("127.0.0.12", session.txDevice.dstIP.ToString());

            controller.btnSessionConnHandler(session, false);

            // The disconnect's notice is the second "session True", because the connect's notice
            // is still recorded.
            awaitNotice("session True", 2);
            Assert.True(WaitFor(() => model.sessions.Count == 0));
            Assert.Equal(DEVCONSTANTS.DEV_STATUS_NOUSE, model.getDevice(TX1).deviceStatus);
        }

        [Fact]
        public void GroupConnectPutsBothDevicesInTheGroup()
        {
            search();

            controller.btnSessionGrpConnHandler(new List<string> { TX2, RX2 }, model.getDevice(TX2).srcIP, 3);

            Assert.True(WaitFor(() => standIn.Requests(MSGCONSTANTS.GROUP_CONN_MC_REQ) == 2));
            search();
            Assert.Equal(new[] { TX2 }, model.getGroup(3).txGroups.Select(d => d.mac.ToString()));
            Assert.Equal(new[] { RX2 }, model.getGroup(3).rxGroups.Select(d => d.mac.ToString()));
            // Group 0 stays empty: only group 3 was joined.
            Assert.Empty(model.getGroup(0).txGroups);

            controller.btnSessionGrpDisHandler(new List<string> { TX2 });
            // Disconnecting TX2 alone adds one request, for a total of 3.
            Assert.True(WaitFor(() => standIn.Requests(MSGCONSTANTS.GROUP_CONN_MC_REQ) == 3));
            search();
            Assert.Equal(DEVCONSTANTS.DEV_STATUS_NOUSE, model.getDevice(TX2).deviceStatus);
        }

        [Fact]
        public void StatusViewListsTheSessionAndAClosedOneTakesNoMoreUpdates()
        {
            search();
            StatusView statusView = new StatusView();
            statusView.setController(controller);
            statusView.setModel(model);
            // The status view is joined by hand: it gets session changes only through this
            // handler.
            model.attachSessionHandler(statusView.updateSessions);
            statusView.Show();
            ListView tx = Find<ListView>(statusView, "lvStatusTxDevices"), rx = Find<ListView>(statusView, "lvStatusRxDevices");
            Assert.Empty(tx.Items);

            controller.btnSessionConnHandler(new Session(model.getDevice(TX1), model.getDevice(RX1)), true);

            Assert.True(WaitFor(() => tx.Items.Count == 1 && rx.Items.Count == 1));
            Assert.Equal(TX1, tx.Items[0].Text);
            Assert.Equal(RX1, rx.Items[0].Text);

            // A form shown with Show is disposed by Close. The disconnect must still finish with
            // its notice and an empty session list, although the handler attached above was never
            // detached.
            statusView.Close();
            controller.btnSessionConnHandler(model.sessions[0], false);
            awaitNotice("session True", 2);
            Assert.Empty(model.sessions);
        }

        [Fact]
        public void ApplicationExitEndsTheReceiveThreadClosesTheSocketAndSavesTheUsers()
        {
            // The private receive thread is read by reflection before the exit, so the test can
            // wait for it to end.
            Thread receiver = (Thread)typeof(MainController).GetField("msgThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);

            controller.applicationExit();

            Assert.True(WaitFor(() => !receiver.IsAlive));
            // Binding the program's port succeeds only once the controller's socket is closed;
            // otherwise UdpClient throws a SocketException.
            new UdpClient(new IPEndPoint(IPAddress.Any, MSGCONSTANTS.SERVERPORT)).Close();
            // A new model loads the user file the exit wrote, and the default user is in it.
            Assert.True(new MangoModel().isLogin("mango", "changeme"));
            Assert.True(File.Exists(MangoModel.USER_FILE));
        }
    }

    /// <summary>
    /// A setting request through each controller, with the test in the device's place on port 5306. The
    /// device answers the first fragment twice, as it does when a resend crosses its first answer.
    /// </summary>
    public class LateSettingAnswerTests : TestBase
    {
        private readonly MangoModel model = new MangoModel();
        private readonly RecordingView view = new RecordingView();

        private void settingWithTheFirstAnswerTwice(Action<Device> btnSettingHandler)
        {
            // With a loopback source address, the setting request reaches the socket this test
            // opens below.
            Device dev = new Device { deviceID = 0x11, mac = PhysicalAddress.Parse("00-24-FC-00-01-11"), srcIP = IPAddress.Loopback };
            model.addDevice(dev, true);
            using (UdpClient device = new UdpClient(new IPEndPoint(IPAddress.Loopback, MSGCONSTANTS.CLIENTPORT)))
            {
                // A missing fragment makes Receive throw a SocketException after three seconds
                // instead of hanging the test.
                device.Client.ReceiveTimeout = 3000;
                btnSettingHandler(dev);
                for (int seq = 0; seq < 7; seq++)
                {
                    IPEndPoint program = null;
                    Header request = new Header(device.Receive(ref program).Take(MSGCONSTANTS.HEADER_SIZE).ToArray());
                    // Fragments must arrive in order: the request taken on the n-th pass must
                    // carry SEQ n.
                    Assert.Equal(seq, request.SEQ);
                    byte[] answer = new byte[MSGCONSTANTS.RECV_BODY_OFFSET + 1];
                    new Header { CMD = MSGCONSTANTS.SETTING_CM_RES, SEQ = request.SEQ, FRAG = request.FRAG, BODYLEN = 1, MAC = request.MAC }.GetBytes().CopyTo(answer, 0);
                    // Fragment 0 is answered twice; every later fragment once.
                    for (int copies = seq == 0 ? 2 : 1; copies > 0; copies--)
                        device.Send(answer, answer.Length, program);
                }
            }
            Assert.True(WaitFor(() => view.Notices.Count > 0));
            // A single "setting True" shows that the second copy of answer 0 neither counted as
            // the answer to a later fragment nor caused a second notice.
            Assert.Equal(new[] { "setting True" }, view.Notices);
        }

        [Fact]
        public void MainControllerIgnoresTheLateCopy()
        {
            MainController controller = new MainController(view, model);
            try { settingWithTheFirstAnswerTwice(controller.btnSettingHandler); }
            finally { controller.applicationExit(); }
        }

        [Fact]
        public void MangoUControllerIgnoresTheLateCopy()
        {
            MangoUController controller = new MangoUController(view, model);
            try { settingWithTheFirstAnswerTwice(controller.btnSettingHandler); }
            finally { controller.applicationExit(); }
        }
    }
}
