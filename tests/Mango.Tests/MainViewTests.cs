using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MangoMVC.Controller;
using MangoMVC.Model;
using Xunit;

namespace Mango.Tests
{
    /// <summary>
    /// The device jobs through the main window as Program.Main starts it, logged in, against the
    /// stand-in; notices are counted and closed as a person would close them.
    /// </summary>
    public class MainViewTests : TestBase
    {
        private readonly StandIn standIn = new StandIn();
        private readonly MainView view = new MainView();
        private readonly HashSet<Form> notices = new HashSet<Form>();
        private readonly Timer noticeCloser;

        public MainViewTests()
        {
            new MainController(view, new MangoModel());
            LoginTests.ShowLoggedIn(view, "changeme");
            // The callback can see the same open notice more than once before it closes. The set
            // makes each notice count once and be closed once.
            noticeCloser = WhenShown(f => f.Text == "Notice", f =>
            {
                if (notices.Add(f))
                    f.BeginInvoke(new Action(f.Close));
            });
        }

        public override void Dispose()
        {
            // The closer is stopped before the view it watches is closed.
            noticeCloser.Dispose();
            view.Close();
            standIn.Dispose();
            base.Dispose();
        }

        private T control<T>(string name) where T : Control
        {
            return Find<T>(view, name);
        }

        private void search()
        {
            control<Button>("btnSearch").PerformClick();
            // Checked right after the click: the window is disabled while the search runs.
            Assert.False(view.Enabled);
            Assert.True(WaitFor(() => view.Enabled && control<ListView>("lvTxDevices").Items.Count == 2
                && control<ListView>("lvRxDevices").Items.Count == 2));
        }

        [Fact]
        public void SearchButtonListsTransmittersAndReceiversWithCounts()
        {
            search();

            Assert.Equal("TX Devices 2", control<Label>("lbTxDevices").Text);
            Assert.Equal("RX Devices 2", control<Label>("lbRxDevices").Text);
            // The receiver list holds RX1 and RX2, in that order.
            Assert.Equal(new[] { DeviceTests.RX1, DeviceTests.RX2 }, control<ListView>("lvRxDevices").Items.Cast<ListViewItem>().Select(i => i.Text));

            control<ListView>("lvRxDevices").Items[1].Selected = true;
            Assert.Equal("QMS-3303R", control<TextBox>("txtDeviceID").Text);
            Assert.Equal("127.0.0.14", control<TextBox>("txtIp").Text);
            Assert.Equal("1.0.0.0", control<TextBox>("txtFirmware").Text);
        }

        [Fact]
        public void SaveRefusesBadValuesThenSendsTheSettingAndTheNextSearchShowsIt()
        {
            search();
            control<ListView>("lvTxDevices").Items[0].Selected = true;

            control<TextBox>("txtQP").Text = "52";
            control<Button>("btnSetting").PerformClick();
            control<TextBox>("txtQP").Text = "51";
            control<TextBox>("txtGwIp").Text = "127.0.1";
            control<Button>("btnSetting").PerformClick();
            control<TextBox>("txtGwIp").Text = "127..0.0.1";
            control<Button>("btnSetting").PerformClick();
            control<TextBox>("txtGwIp").Text = "127.0.0.1";
            foreach (string box in new[] { "txtSPort", "txtDPort", "txtQP", "txtGOP" })
            {
                string text = control<TextBox>(box).Text;
                control<TextBox>(box).Text = "";
                control<Button>("btnSetting").PerformClick();
                control<TextBox>(box).Text = text;
            }
            // Seven refusals: QP 52, two malformed gateway addresses, then one each for the four
            // emptied boxes. None of them sends a request.
            Assert.Equal(7, notices.Count);
            Assert.Equal(0, standIn.Requests(MSGCONSTANTS.SETTING_MC_REQ));

            control<TextBox>("txtDeviceName").Text = "Renamed";
            control<Button>("btnSetting").PerformClick();
            Assert.True(WaitFor(() => notices.Count == 8 && view.Enabled));
            // The valid save sends seven setting fragments and raises one result notice, the
            // eighth.
            Assert.Equal(7, standIn.Requests(MSGCONSTANTS.SETTING_MC_REQ));

            search();
            // The renamed device's name field is trimmed of NUL padding before it is compared.
            Assert.Equal("Renamed", control<ListView>("lvTxDevices").Items[0].SubItems[1].Text.TrimEnd('\0'));
        }

        [Fact]
        public void GroupConnectRefusesDevicesInAutoMode()
        {
            search();
            control<ListView>("lvTxDevices").Items[1].Selected = true;
            control<Button>("btnSessionGrpTxAdd").PerformClick();
            ListView group = control<ListView>("lvSessionTxGroup");
            Assert.Equal(DeviceTests.TX2, group.Items[0].Text);
            group.Items[0].Checked = true;

            // The refusal must come as a single notice, with no group request sent.
            control<Button>("btnSessionGrpConnect").PerformClick();

            Assert.Single(notices);
            Assert.Equal(0, standIn.Requests(MSGCONSTANTS.GROUP_CONN_MC_REQ));
        }
    }
}
