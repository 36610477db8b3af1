/*
 * Runs the main window of a device manager. It lists the TX and RX devices held by the model,
 * shows and edits one device's settings in a shared detail panel, and builds 1:1 and group
 * sessions that it hands to the controller. The model calls updateDevices and updateGroups to
 * redraw the lists. Odd deviceID values go to the TX side and even ones to the RX side. Request
 * handlers check the form, disable the window, start viewTimer and call a MainController method.
 * The matching *ResultNotify call then sets view_enable, and the next timer tick re-enables the
 * window.
 */
using System;
using System.Net.NetworkInformation;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using MangoMVC.Controller;
using MangoMVC.View;
using MangoMVC.Model;
using Mango.Properties;

namespace Mango
{
    public partial class MainView : Form, IMainView
    {
        /// <summary>
        /// Set by setController. Handlers cast it with "as MainController", so any other
        /// IMangoController implementation turns those calls into null-reference exceptions.
        /// </summary>
        private IMangoController controller;
        /// <summary>
        /// Set by setModel. It is read as MangoModel for device, session and group lookups, and
        /// passed to the login, status and user dialogs.
        /// </summary>
        private IMangoModel mangoModel;
        /// <summary>
        /// Status window opened by btnStatus_Click. When it is null or hidden, the next click opens
        /// a new one.
        /// </summary>
        private StatusView statusView;

        /// <summary>
        /// Maps device type constants to display names. updateDeviceInfo looks up by key, while
        /// getDeviceInfo and btnReboot_Click search by value, so every display name must stay
        /// distinct.
        /// </summary>
        private Hashtable devNameList;
        /// <summary>
        /// Created anew on every search click. Its single tick ends the 3000 ms lockout.
        /// </summary>
        private Timer btnSearchTimer;
        /// <summary>
        /// Polls every 100 ms while a setting, reboot or session request is pending. It re-enables
        /// the form once view_enable turns true.
        /// </summary>
        private Timer viewTimer;
        /// <summary>
        /// False from the moment a request is sent until a *ResultNotify call reports its outcome.
        /// </summary>
        private bool view_enable = true;

        /// <summary>
        /// The 1:1 connect button's text also serves as slot state. CONNECT means the slots hold a
        /// new pair; DISCONNECT means they show a session the model already has.
        /// </summary>
        private const string CONNECT = "Connect";
        private const string DISCONNECT = "Disconnect";

        public MainView()
        {
            // Controls must exist before the lists and timer are set up. It also runs before Text
            // is replaced below, since InitializeComponent assigns its own title.
            InitializeComponent();
            devNameList = new Hashtable();
            devNameList[DEVCONSTANTS.DEV_QMS3300_TX] = "QMS-3300T";
            devNameList[DEVCONSTANTS.DEV_QMS3300_RX] = "QMS-3300R";
            devNameList[DEVCONSTANTS.DEV_QMS3303_TX] = "QMS-3303T";
            devNameList[DEVCONSTANTS.DEV_QMS3303_RX] = "QMS-3303R";
            devNameList[DEVCONSTANTS.DEV_QMS3305_TX] = "QMS-3305T";
            devNameList[DEVCONSTANTS.DEV_QMS3305_RX] = "QMS-3305R";
            devNameList[DEVCONSTANTS.DEV_QMS3107_TX] = "QMS-3107T";
            devNameList[DEVCONSTANTS.DEV_QMS3107_RX] = "QMS-3107R";
            devNameList[DEVCONSTANTS.DEV_QMS3108_TX] = "QMS-3108T";
            devNameList[DEVCONSTANTS.DEV_QMS3108_RX] = "QMS-3108R";
            devNameList[DEVCONSTANTS.DEV_QMS3110_TX] = "QMS-3110T";
            devNameList[DEVCONSTANTS.DEV_QMS3110_RX] = "QMS-3110R";
            devNameList[DEVCONSTANTS.DEV_QMS3129_TX] = "QMS-3129T";
            devNameList[DEVCONSTANTS.DEV_QMS3129_RX] = "QMS-3129R";
            devNameList[DEVCONSTANTS.DEV_SFC1200_TX] = "SFC1200T-HDT";
            devNameList[DEVCONSTANTS.DEV_SFC1200_RX] = "SFC1200R-HDT";
            // Gives the none type constant a name, so unknown hardware still shows something in
            // the product field.
            devNameList[DEVCONSTANTS.DEV_TYPE_NONE] = "unknown device";

            // Not started here. btnSetting_Click, btnReboot_Click and btnSessionConnect_Click
            // start it after disabling the form.
            viewTimer = new Timer();
            viewTimer.Interval = 100;
            viewTimer.Tick += new EventHandler(timer_view);

            // The title gets the full four-part assembly version appended, for example 1.2.0.0.
            Version ver = Assembly.GetExecutingAssembly().GetName().Version;
            Text = "LORRARIA MANGO " + ver.ToString();
        }

        public void setController(IMangoController con)
        {
            controller = con;
        }

        public void setModel(IMangoModel model)
        {
            mangoModel = model;
        }

        /// <summary>
        /// Redraws both device lists from the model's device list. Each item shows the MAC as its
        /// text and the name as a subitem, and uses deviceStatus as its image index, so status 0
        /// draws the first image added in MainView_Load.
        /// </summary>
        public void updateDevices(IMangoModel sender, ModelEventArgs e)
        {
            List<Device> devs = ((MangoModel)sender).devices;

            // When called from a non-UI thread, the same call is posted to the UI thread through
            // Invoke with the same arguments.
            if (lvTxDevices.InvokeRequired)
            {
                ModelHandler<IMangoModel> hnd = updateDevices;
                Invoke(hnd, new object[] { sender, e });
            }
            else
            {
                lvTxDevices.Items.Clear();
            }
            if (lvRxDevices.InvokeRequired)
            {
                ModelHandler<IMangoModel> hnd = updateDevices;
                Invoke(hnd, new object[] { sender, e });
            }
            else
            {
                lvRxDevices.Items.Clear();
            }

            // Odd deviceID values are TX devices and even ones are RX; for example, ID 3 lands in
            // the TX list and ID 4 in the RX list. The query is deferred, so each Count() further
            // down runs it again over devs.
            var txTmp = devs.Where(device => (device.deviceID % 2 != 0)).Select(device => new { name = device.deviceName, mac = device.mac, status = device.deviceStatus });
            // An InvalidOperationException during this enumeration ends the fill quietly, keeping
            // the items already added.
            try
            {
                foreach (var tx in txTmp)
                {
                    // The second constructor argument is the image index, taken straight from
                    // deviceStatus.
                    ListViewItem lvw = new ListViewItem(tx.mac.ToString(), tx.status);
                    lvw.SubItems.Add(tx.name);

                    if (lvTxDevices.InvokeRequired)
                    {
                        ModelHandler<IMangoModel> hnd = updateDevices;
                        Invoke(hnd, new object[] { sender, e });
                    }
                    else
                    {
                        lvTxDevices.Items.Add(lvw);
                    }
                }
            }
            catch (InvalidOperationException)
            {
            }

            var rxTmp = devs.Where(device => (device.deviceID % 2 == 0)).Select(device => new { name = device.deviceName, mac = device.mac, status = device.deviceStatus });
            try
            {
                foreach (var rx in rxTmp)
                {
                    ListViewItem lvw = new ListViewItem(rx.mac.ToString(), rx.status);
                    lvw.SubItems.Add(rx.name);

                    if (lvRxDevices.InvokeRequired)
                    {
                        ModelHandler<IMangoModel> hnd = updateDevices;
                        Invoke(hnd, new object[] { sender, e });
                    }
                    else
                    {
                        lvRxDevices.Items.Add(lvw);
                    }
                }
            }
            catch (InvalidOperationException)
            {
            }

            // The label gets the count appended, for example "TX Devices 3". With no devices the
            // text keeps only the trailing space.
            if (lbTxDevices.InvokeRequired)
            {
                ModelHandler<IMangoModel> hnd = updateDevices;
                Invoke(hnd, new object[] { sender, e });
            }
            else
            {
                lbTxDevices.Text = "TX Devices ";
                if (txTmp.Count() != 0)
                    lbTxDevices.Text += txTmp.Count();
            }
            if (lbRxDevices.InvokeRequired)
            {
                ModelHandler<IMangoModel> hnd = updateDevices;
                Invoke(hnd, new object[] { sender, e });
            }
            else
            {
                lbRxDevices.Text = "RX Devices ";
                if (rxTmp.Count() != 0)
                    lbRxDevices.Text += rxTmp.Count();
            }
        }

        /// <summary>
        /// Refills both group lists from the group chosen in cbGroups. The combo index is the group
        /// number passed to getGroup.
        /// </summary>
        public void updateGroups(IMangoModel sender, ModelEventArgs e)
        {
            int grpidx = 0;

            if (cbGroups.InvokeRequired)
            {
                ModelHandler<IMangoModel> hnd = updateGroups;
                Invoke(hnd, new object[] { sender, e });
            }
            else
            {
                grpidx = cbGroups.SelectedIndex;
            }

            // With no group selected (index -1), both lists keep their current items.
            if (grpidx < 0)
                return;

            if (lvSessionTxGroup.InvokeRequired)
            {
                ModelHandler<IMangoModel> hnd = updateGroups;
                Invoke(hnd, new object[] { sender, e });
            }
            else
            {
                lvSessionTxGroup.Items.Clear();
            }

            if (lvSessionRxGroup.InvokeRequired)
            {
                ModelHandler<IMangoModel> hnd = updateGroups;
                Invoke(hnd, new object[] { sender, e });
            }
            else
            {
                lvSessionRxGroup.Items.Clear();
            }

            // A null group leaves both lists empty after the clears above.
            Group grp = (mangoModel as MangoModel).getGroup(grpidx);
            if (grp == null)
                return;

            try
            {
                // Items use deviceStatus as their image index, as in updateDevices. The group
                // buttons later read that index back to tell running devices apart.
                foreach (Device txdev in grp.txGroups)
                {
                    ListViewItem lvw = new ListViewItem(txdev.mac.ToString(), txdev.deviceStatus);
                    lvw.SubItems.Add(txdev.deviceName);

                    if (lvSessionTxGroup.InvokeRequired)
                    {
                        ModelHandler<IMangoModel> hnd = updateGroups;
                        Invoke(hnd, new object[] { sender, e });
                    }
                    else
                    {
                        lvSessionTxGroup.Items.Add(lvw);
                    }
                }

                foreach (Device rxdev in grp.rxGroups)
                {
                    ListViewItem lvw = new ListViewItem(rxdev.mac.ToString(), rxdev.deviceStatus);
                    lvw.SubItems.Add(rxdev.deviceName);

                    if (lvSessionRxGroup.InvokeRequired)
                    {
                        ModelHandler<IMangoModel> hnd = updateGroups;
                        Invoke(hnd, new object[] { sender, e });
                    }
                    else
                    {
                        lvSessionRxGroup.Items.Add(lvw);
                    }
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        public void updateSessions(IMangoModel sender, ModelEventArgs e)
        {
        }

        public void updateDevIpList(IMangoModel sender, ModelEventArgs e)
        {
        }

        /// <summary>
        /// Copies one device into the detail panel. A deviceID not in devNameList leaves the
        /// product field empty, and getDeviceInfo and btnReboot_Click then refuse the device.
        /// </summary>
        private void updateDeviceInfo(Device dev)
        {
            txtDeviceID.Text = devNameList[dev.deviceID] as String;
            txtDeviceName.Text = dev.deviceName;
            // QP and GOP are shown as plain numbers. getDeviceInfo bounds them again, to 51 and
            // 60, when saving.
            txtQP.Text = dev.QP.ToString();
            txtGOP.Text = dev.GOP.ToString();
            // Selects the combo entry whose table value equals dev.shaping. With no match, the
            // previous selection stays.
            for(int i=0; i<DEVCONSTANTS.SHAPING_TABLE.Length; i++)
            {
                if(dev.shaping == DEVCONSTANTS.SHAPING_TABLE[i])
                {
                    cbShaping.SelectedIndex = i;
                    break;
                }
            }

            // A device in use gets its network fields, group address and group mode locked; any
            // other status unlocks them. The op mode radios are enabled in both branches.
            if (dev.deviceStatus == DEVCONSTANTS.DEV_STATUS_USE)
            {
                rbDevStatusOn.Checked = true;
                rbOpModeAuto.Enabled = true;
                rbOpModeManual.Enabled = true;
                rbIGMPModeOn.Enabled = false;
                rbIGMPModeOff.Enabled = false;
                txtIp.ReadOnly = true;
                txtDIp.ReadOnly = true;
                txtGwIp.ReadOnly = true;
                txtSPort.ReadOnly = true;
                txtDPort.ReadOnly = true;
                cbGroupsSetting.Enabled = false;
            }
            else
            {
                rbDevStatusOff.Checked = true;
                rbOpModeAuto.Enabled = true;
                rbOpModeManual.Enabled = true;
                rbIGMPModeOn.Enabled = true;
                rbIGMPModeOff.Enabled = true;
                txtIp.ReadOnly = false;
                txtDIp.ReadOnly = false;
                txtGwIp.ReadOnly = false;
                txtSPort.ReadOnly = false;
                txtDPort.ReadOnly = false;
                cbGroupsSetting.Enabled = true;
            }

            // Any mode other than DEV_OP_AUTO shows as Manual. Likewise, any group mode other than
            // IGMP_MODE_ON shows as OFF.
            if (dev.deviceMode == DEVCONSTANTS.DEV_OP_AUTO)
                rbOpModeAuto.Checked = true;
            else
                rbOpModeManual.Checked = true;

            if (dev.igmpMode == DEVCONSTANTS.IGMP_MODE_ON)
                rbIGMPModeOn.Checked = true;
            else
                rbIGMPModeOff.Checked = true;

            if (dev.audio_flag == DEVCONSTANTS.DEV_AUDIO_USE)
                chkAudio.Checked = true;
            else
                chkAudio.Checked = false;

            if (dev.dvi_flag == DEVCONSTANTS.DEV_DVI_USE)
                chkDvi.Checked = true;
            else
                chkDvi.Checked = false;

            if (dev.usb_flag == DEVCONSTANTS.DEV_USB_USE)
                chkUsb.Checked = true;
            else
                chkUsb.Checked = false;

            // The MAC text comes from PhysicalAddress.ToString, which getDeviceInfo and
            // btnReboot_Click split back into byte pairs.
            txtMac.Text = dev.mac.ToString();
            txtIp.Text = dev.srcIP.ToString();
            txtDIp.Text = dev.dstIP.ToString();
            txtGwIp.Text = dev.gwIP.ToString();

            // Matches the device's group address text against the group address table. The index
            // found is also the group number the combo shows. With no match, the previous
            // selection stays.
            for (int i = 0; i < GRPCONSTANT.IGMP_ADDR.Length; i++)
            {
                if (dev.igmpIP.ToString().Equals(GRPCONSTANT.IGMP_ADDR[i]))
                {
                    cbGroupsSetting.SelectedIndex = i;
                    break;
                }
            }
            txtSPort.Text = dev.srcPort.ToString();
            txtDPort.Text = dev.dstPort.ToString();
            txtFirmware.Text = dev.firmVersion;
        }

        /// <summary>
        /// Empties the detail panel and locks the network fields and mode radios until a device is
        /// picked again. It runs on load, on search, and whenever none of the four lists has a
        /// selection.
        /// </summary>
        private void clearDeviceInfo()
        {
            // The count suffix written by updateDevices stays while a list still has items.
            if (lvTxDevices.Items.Count == 0)
            {
                lbTxDevices.Text = "TX Devices";
            }

            if (lvRxDevices.Items.Count == 0)
            {
                lbRxDevices.Text = "RX Devices";
            }

            txtDeviceID.Text = null;
            txtDeviceName.Text = null;
            txtQP.Text = null;
            txtGOP.Text = null;
            // Falls back to the last shaping entry, the same default MainView_Load selects.
            cbShaping.SelectedIndex = DEVCONSTANTS.SHAPING_TABLE.Length - 1;
            rbDevStatusOn.Checked = false;
            rbDevStatusOff.Checked = false;
            rbOpModeAuto.Checked = false;
            rbOpModeManual.Checked = false;
            rbIGMPModeOn.Checked = false;
            rbIGMPModeOff.Checked = false;
            chkAudio.Checked = false;
            chkDvi.Checked = false;
            chkUsb.Checked = false;
            txtMac.Text = null;
            txtIp.Text = null;
            txtDIp.Text = null;
            txtGwIp.Text = null;
            cbGroupsSetting.SelectedIndex = 0;
            txtSPort.Text = null;
            txtDPort.Text = null;
            txtFirmware.Text = null;
            rbOpModeAuto.Enabled = false;
            rbOpModeManual.Enabled = false;
            rbIGMPModeOn.Enabled = false;
            rbIGMPModeOff.Enabled = false;
            txtIp.ReadOnly = true;
            txtDIp.ReadOnly = true;
            txtGwIp.ReadOnly = true;
            txtSPort.ReadOnly = true;
            txtDPort.ReadOnly = true;
            cbGroupsSetting.Enabled = false;
            // USB and DVI boxes are left enabled here. The TX selection handlers disable them.
            chkUsb.Enabled = true;
            chkDvi.Enabled = true;
        }

        /// <summary>
        /// Waits MS milliseconds while pumping window messages through DoEvents, so the window
        /// keeps painting and other handlers can run during the wait. The loop exits once the clock
        /// passes the target; for example, Delay(5000) returns about five seconds after the call.
        /// </summary>
        static DateTime Delay(int MS)
        {
            DateTime ThisMoment = DateTime.Now;
            TimeSpan duration = new TimeSpan(0, 0, 0, 0, MS);
            DateTime AfterWards = ThisMoment.Add(duration);

            while (AfterWards >= ThisMoment)
            {
                System.Windows.Forms.Application.DoEvents();
                ThisMoment = DateTime.Now;
            }
            return DateTime.Now;
        }

        private void messageNotice(string msg)
        {
            MessageBox.Show(msg, "Notice", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reports the result of a setting request. The box appears while the form is still
        /// disabled, and view_enable flips only after it is dismissed, so viewTimer re-enables the
        /// form on its next tick.
        /// </summary>
        public void settingResultNotify(bool result)
        {
            if (result)
            {
                messageNotice("Device Setting Success");
            }
            else
            {
                messageNotice("Device Setting Fail");
            }

            view_enable = true;
        }

        /// <summary>
        /// Same pattern as settingResultNotify, for reboot requests sent by btnReboot_Click.
        /// </summary>
        public void rebootResultNotify(bool result)
        {
            if (result)
            {
                messageNotice("Device Reboot Success");
            }
            else
            {
                messageNotice("Device Reboot Fail");
            }

            view_enable = true;
        }

        /// <summary>
        /// Same pattern again, for 1:1 session requests sent by btnSessionConnect_Click.
        /// </summary>
        public void sessionResultNotify(bool result)
        {
            if (result)
            {
                messageNotice("Session Request Success");
            }
            else
            {
                messageNotice("Session Request Fail");
            }

            view_enable = true;
        }

        bool isIPFormat(string ip)
        {
            string[] IP = ip.Split(new char[] { '.' }, System.StringSplitOptions.None);

            if (IP.Length != 4)
            {
                return false;
            }

            foreach (String ipp in IP)
            {
                int ipn;

                if (!int.TryParse(ipp, out ipn) || ipn < 0 || ipn > 255)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a Device from the detail panel. On success it returns null and sets device.
        /// Otherwise it returns the first error met, in the order of the checks below, and leaves
        /// device null.
        /// </summary>
        private string getDeviceInfo(out Device device)
        {
            Device dev = new Device();
            device = null;

            // The product field holds a display name from devNameList. An empty or unknown text
            // stops here, before any parsing.
            if (!devNameList.ContainsValue(txtDeviceID.Text))
            {
                return "Unkown Device";
            }

            // Reverse lookup from display name to type constant. The key is unboxed as a byte.
            foreach (DictionaryEntry id in devNameList)
            {
                if (txtDeviceID.Text == id.Value as String)
                {
                    dev.deviceID = (byte)id.Key;
                    break;
                }
            }

            dev.deviceName = txtDeviceName.Text;

            // The status radios are disabled in MainView_Load, so this reads the state
            // updateDeviceInfo set.
            if (rbDevStatusOn.Checked)
                dev.deviceStatus = DEVCONSTANTS.DEV_STATUS_USE;
            else
                dev.deviceStatus = DEVCONSTANTS.DEV_STATUS_NOUSE;

            if (rbIGMPModeOn.Checked)
                dev.igmpMode = DEVCONSTANTS.IGMP_MODE_ON;
            else
                dev.igmpMode = DEVCONSTANTS.IGMP_MODE_OFF;

            if (rbOpModeAuto.Checked)
                dev.deviceMode = DEVCONSTANTS.DEV_OP_AUTO;
            else
                dev.deviceMode = DEVCONSTANTS.DEV_OP_MANUAL;

            // txtMac holds twelve hex digits with no separators. Pairs are joined with '-' for
            // Parse, so 001122AABBCC becomes 00-11-22-AA-BB-CC.
            string macTmp = string.Join("-", Enumerable
                                    .Range(0, 6)
                                    .Select(i => txtMac.Text.Substring(i * 2, 2)));
            dev.mac = PhysicalAddress.Parse(macTmp);

            // Checking isIPFormat first means IPAddress.Parse only sees dotted four-part text, not
            // shorter forms it would also accept, such as a single number.
            if (isIPFormat(txtIp.Text))
                dev.srcIP = IPAddress.Parse(txtIp.Text);
            else
                return "Invalid IP Address";

            if (isIPFormat(txtDIp.Text))
                dev.dstIP = IPAddress.Parse(txtDIp.Text);
            else
                return "Invalid Destination IP Address";

            if (isIPFormat(txtGwIp.Text))
                dev.gwIP = IPAddress.Parse(txtGwIp.Text);
            else
                return "Invalid Gateway IP Address";

            // cbGroupsSetting holds ten entries. An index above 9 is pulled back to 0 before the
            // group address table is indexed.
            if (cbGroupsSetting.SelectedIndex > 9)
                cbGroupsSetting.SelectedIndex = 0;

            dev.igmpIP = IPAddress.Parse(GRPCONSTANT.IGMP_ADDR[cbGroupsSetting.SelectedIndex]);

            // MaxLength 5 and the digit-only KeyPress filter keep this within uint. At most 99999
            // can be typed, so the ushort check catches 65536..99999; an empty box fails the parse.
            uint port_num;

            if (uint.TryParse(txtSPort.Text, out port_num) && port_num <= ushort.MaxValue)
                dev.srcPort = (ushort)port_num;
            else
                return string.Format("Sport range : 0 ~ {0}", ushort.MaxValue);

            if (uint.TryParse(txtDPort.Text, out port_num) && port_num <= ushort.MaxValue)
                dev.dstPort = (ushort)port_num;
            else
                return string.Format("Dport range : 0 ~ {0}", ushort.MaxValue);

            // MaxLength 2 limits QP to at most 99, so the byte parse cannot overflow; an empty box
            // fails it. The 51 limit is checked below.
            byte qp;

            if (byte.TryParse(txtQP.Text, out qp) && qp <= 51)
                dev.QP = qp;
            else
                return "QP valule range : 0 ~ 51";

            // Same bounds pattern as QP, with an upper limit of 60. "45" is accepted, "75" is
            // rejected, and an empty box fails the parse.
            byte gop;

            if (byte.TryParse(txtGOP.Text, out gop) && gop <= 60)
                dev.GOP = gop;
            else
                return "GOP value range : 0 ~ 60";

            // The combo index is also the table index, since MainView_Load filled the combo from
            // SHAPING_TABLE in order.
            dev.shaping = DEVCONSTANTS.SHAPING_TABLE[cbShaping.SelectedIndex];

            dev.firmVersion = txtFirmware.Text;

            if (chkAudio.Checked)
                dev.audio_flag = DEVCONSTANTS.DEV_AUDIO_USE;
            else
                dev.audio_flag = DEVCONSTANTS.DEV_AUDIO_NOUSE;

            if (chkDvi.Checked)
                dev.dvi_flag = DEVCONSTANTS.DEV_DVI_USE;
            else
                dev.dvi_flag = DEVCONSTANTS.DEV_DVI_NOUSE;

            if (chkUsb.Checked)
                dev.usb_flag = DEVCONSTANTS.DEV_USB_USE;
            else
                dev.usb_flag = DEVCONSTANTS.DEV_USB_NOUSE;

            // Netmask and both reserved bytes are fixed on every save rather than taken from the
            // form.
            dev.netmask = IPAddress.Parse("255.255.255.0");
            dev.reserved0 = 0xff;
            dev.reserved1 = 0xff;

            device = dev;

            return null;
        }

        /*** event handlers ***/
        private void MainView_Load(object sender, EventArgs e)
        {
            // The order of images sets the meaning of ImageIndex across the form. Index 0 is op_on
            // and index 1 is op_off, and list items take deviceStatus as their index.
            ImageList myimgLst = new ImageList();
            myimgLst.Images.Add(Resources.op_on);
            myimgLst.Images.Add(Resources.op_off);

            lvTxDevices.View = View.Details;
            lvTxDevices.Columns.Add("Mac", 120, HorizontalAlignment.Left);
            lvTxDevices.Columns.Add("Name", 90, HorizontalAlignment.Left);
            lvTxDevices.SmallImageList = myimgLst;

            lvRxDevices.View = View.Details;
            lvRxDevices.Columns.Add("Mac", 120, HorizontalAlignment.Left);
            lvRxDevices.Columns.Add("Name", 90, HorizontalAlignment.Left);
            lvRxDevices.SmallImageList = myimgLst;

            // The 1:1 slots use tile view and have no image list.
            lvSessionTx.View = View.Tile;
            lvSessionTx.Columns.Add("Mac", 120, HorizontalAlignment.Left);
            lvSessionTx.Columns.Add("Name", 90, HorizontalAlignment.Left);

            lvSessionRx.View = View.Tile;
            lvSessionRx.Columns.Add("Mac", 120, HorizontalAlignment.Left);
            lvSessionRx.Columns.Add("Name", 90, HorizontalAlignment.Left);

            lvSessionTxGroup.View = View.Details;
            // Group lists show check boxes. The checks mark which devices a group connect or
            // disconnect acts on.
            lvSessionTxGroup.CheckBoxes = true;
            lvSessionTxGroup.Columns.Add("Mac", 120, HorizontalAlignment.Left);
            lvSessionTxGroup.Columns.Add("Name", 90, HorizontalAlignment.Left);
            lvSessionTxGroup.SmallImageList = myimgLst;

            lvSessionRxGroup.View = View.Details;
            lvSessionRxGroup.CheckBoxes = true;
            lvSessionRxGroup.Columns.Add("Mac", 120, HorizontalAlignment.Left);
            lvSessionRxGroup.Columns.Add("Name", 90, HorizontalAlignment.Left);
            lvSessionRxGroup.SmallImageList = myimgLst;

            // Each table value becomes one entry, in the same order. 0xff shows as "none" and any
            // other value as its number in Mbps; for example, 20 gives "20 Mbps".
            foreach (byte sfac in DEVCONSTANTS.SHAPING_TABLE)
            {
                if (sfac == 0xff)
                    cbShaping.Items.Add("none");
                else
                    cbShaping.Items.Add(sfac.ToString() + " Mbps");
            }

            cbShaping.SelectedIndex = DEVCONSTANTS.SHAPING_TABLE.Length - 1;


            // Both group combos get ten entries, so each index equals the group number it shows.
            cbGroups.Items.AddRange(new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" });
            cbGroups.SelectedIndex = 0;
            cbGroupsSetting.Items.AddRange(new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" });
            cbGroupsSetting.SelectedIndex = 0;

            // Device status is for display only. getDeviceInfo still reads these radios as
            // updateDeviceInfo set them.
            rbDevStatusOn.Enabled = false;
            rbDevStatusOff.Enabled = false;


            clearDeviceInfo();

            // The login dialog is modal, so this load handler returns only after it closes.
            LoginView lgView = new LoginView(controller, mangoModel);

            lgView.ShowDialog();
        }

        /// <summary>
        /// Ticks every 100 ms after a request. Once a *ResultNotify call has set view_enable, it
        /// stops itself, re-enables the form and brings it to the front.
        /// </summary>
        private void timer_view(object sender, EventArgs e)
        {
            if (view_enable)
            {
                viewTimer.Stop();
                Enabled = view_enable;
                this.Activate();
            }
        }

        /// <summary>
        /// Ends the 3000 ms lockout started by btnSearch_Click, whether or not search results have
        /// arrived.
        /// </summary>
        private void timer_search(object sender, System.EventArgs e)
        {
            btnSearchTimer.Stop();
            Enabled = true;
        }

        private void MainView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the result poll before the controller is told to exit, so no tick runs during
            // shutdown.
            viewTimer.Stop();
            (controller as MainController).applicationExit();
        }

        /// <summary>
        /// Clears the panel and disables the window for three seconds while the controller
        /// searches. Results come back through updateDevices.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            clearDeviceInfo();
            this.Enabled = false;
            btnSearchTimer = new System.Windows.Forms.Timer();
            btnSearchTimer.Interval = 3000;
            btnSearchTimer.Tick += new EventHandler(timer_search);
            btnSearchTimer.Start();

            (controller as MainController).btnSearchHandler();
        }

        /// <summary>
        /// Validates the panel first; on any error the message is shown and nothing is sent.
        /// Otherwise the window stays disabled until settingResultNotify.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            Device dev;
            string err = getDeviceInfo(out dev);

            if (err != null)
            {
                messageNotice(err);
                return;
            }

            Enabled = false;
            // view_enable must be false before the timer starts. Otherwise a tick could re-enable
            // the form before the result arrives.
            view_enable = false;
            viewTimer.Start();

            (controller as MainController).btnSettingHandler(dev);
        }

        /// <summary>
        /// A device counts as selected only when the product field holds a known name. The MAC text
        /// is then turned back into a PhysicalAddress the same way getDeviceInfo does it.
        /// </summary>
        private void btnReboot_Click(object sender, EventArgs e)
        {
            if (!devNameList.ContainsValue(txtDeviceID.Text))
            {
                messageNotice("Please Select Device");
                return;
            }

            string macStr = string.Join("-", Enumerable
                                .Range(0, 6)
                                .Select(i => txtMac.Text.Substring(i * 2, 2)));
            PhysicalAddress pa = PhysicalAddress.Parse(macStr);

            Enabled = false;
            view_enable = false;
            viewTimer.Start();

            (controller as MainController).btnRebootHandler(pa);
        }

        private void btnAllReboot_Click(object sender, EventArgs e)
        {
            // Asks for confirmation. Unlike a single reboot, this path neither disables the window
            // nor waits for a result.
            DialogResult dr = MessageBox.Show("All Reboot??", "Question", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            if (dr == DialogResult.OK)
                (controller as MainController).btnAllRebootHandler();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            (controller as MainController).applicationExit();

            Application.Exit();
        }

        /// <summary>
        /// Shows the first selected item. Its MAC text is matched against mac.ToString() of the
        /// controller's device list, and the first match fills the panel. With no match the panel
        /// is left as it was.
        /// </summary>
        private void listViewItemSelectHandler(ListView.SelectedListViewItemCollection selDev)
        {
            string devMac = null;

            if (selDev.Count <= 0)
                return;

            foreach (ListViewItem item in selDev)
            {
                devMac = item.SubItems[0].Text;
                break;
            }

            List<Device> devices = (controller as MainController).getDevices();

            IEnumerable<Device> select = devices.Where(device => devMac == device.mac.ToString());
            foreach (Device device in select)
            {
                updateDeviceInfo(device);
                break;
            }
        }

        /// <summary>
        /// The four lists share the detail panel, so a pick in one deselects the others. Those
        /// deselections fire the other handlers with an empty selection, but the panel is cleared
        /// only when no list holds a selection, which is false while this list has one.
        /// </summary>
        private void lvTxDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection sel = lvTxDevices.SelectedItems;

            if (sel.Count == 0)
            {
                if (lvRxDevices.SelectedItems.Count == 0 && lvSessionTxGroup.SelectedItems.Count == 0
                    && lvSessionRxGroup.SelectedItems.Count == 0)
                {
                    clearDeviceInfo();
                }
                return;
            }

            if (lvSessionTxGroup.SelectedItems.Count != 0)
            {
                lvSessionTxGroup.SelectedItems[0].Selected = false;
            }
            if (lvSessionRxGroup.SelectedItems.Count != 0)
            {
                lvSessionRxGroup.SelectedItems[0].Selected = false;
            }

            if (lvRxDevices.SelectedItems.Count != 0)
            {
                lvRxDevices.SelectedItems[0].Selected = false;
            }

            // TX devices take QP, GOP and shaping edits but not USB or DVI. The RX handlers do the
            // reverse.
            txtQP.ReadOnly = false;
            txtGOP.ReadOnly = false;
            cbShaping.Enabled = true;
            chkUsb.Enabled = false;
            chkDvi.Enabled = false;

            listViewItemSelectHandler(sel);
        }

        /// <summary>
        /// Mirror of lvTxDevices_SelectedIndexChanged for the RX list.
        /// </summary>
        private void lvRxDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection sel = lvRxDevices.SelectedItems;

            if (sel.Count == 0)
            {
                if (lvTxDevices.SelectedItems.Count == 0 && lvSessionTxGroup.SelectedItems.Count == 0 && 
                    lvSessionRxGroup.SelectedItems.Count == 0)
                {
                    clearDeviceInfo();
                }
                return;
            }

            if (lvSessionTxGroup.SelectedItems.Count != 0)
            {
                lvSessionTxGroup.SelectedItems[0].Selected = false;
            }

            if (lvSessionRxGroup.SelectedItems.Count != 0)
            {
                lvSessionRxGroup.SelectedItems[0].Selected = false;
            }

            if (lvTxDevices.SelectedItems.Count != 0)
            {
                lvTxDevices.SelectedItems[0].Selected = false;
            }

            // RX devices: encoder fields locked, USB and DVI editable.
            txtQP.ReadOnly = true;
            txtGOP.ReadOnly = true;
            cbShaping.Enabled = false;
            chkUsb.Enabled = true;
            chkDvi.Enabled = true;

            listViewItemSelectHandler(sel);
        }

        /// <summary>
        /// Allows only digits and Backspace. Any other key is marked handled and never reaches the
        /// box. The same filter guards GOP and both ports.
        /// </summary>
        private void txtQP_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsDigit(e.KeyChar) || e.KeyChar == Convert.ToChar(Keys.Back))
            {
                return;
            }

            e.Handled = true;
        }

        private void txtGOP_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsDigit(e.KeyChar) || e.KeyChar == Convert.ToChar(Keys.Back))
            {
                return;
            }

            e.Handled = true;
        }

        private void txtSPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsDigit(e.KeyChar) || e.KeyChar == Convert.ToChar(Keys.Back))
            {
                return;
            }

            e.Handled = true;
        }

        private void txtDPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsDigit(e.KeyChar) || e.KeyChar == Convert.ToChar(Keys.Back))
                return;

            e.Handled = true;
        }

        /// <summary>
        /// Drags the ListViewItem itself. Drop targets check its ListView to tell which list it
        /// came from.
        /// </summary>
        private void lvTxDevices_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Copy);
        }

        private void lvRxDevices_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Copy);
        }

        /// <summary>
        /// Shows a copy effect only for items dragged from the TX device list. RX items and any
        /// other data get no effect.
        /// </summary>
        private void lvSessionTx_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem item = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;
                if (item.ListView == lvTxDevices)
                    e.Effect = DragDropEffects.Copy;
                else
                    e.Effect = DragDropEffects.None;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Puts the dropped TX device into the 1:1 slot. If the slots were showing a stored
        /// session, the RX slot is cleared too. When the model already has a session for this TX,
        /// its RX partner is filled in and the button switches to DISCONNECT.
        /// </summary>
        private void lvSessionTx_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem item = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;
                if (item.ListView == lvTxDevices)
                {
                    // A MAC not found in the model skips the check below and is still added.
                    Device dev = (mangoModel as MangoModel).getDevice(item.SubItems[0].Text);

                    if(dev !=null)
                    {
                        // Refused only when the device is both in use and in IGMP mode.
                        if(dev.deviceStatus==DEVCONSTANTS.DEV_STATUS_USE && dev.igmpMode == DEVCONSTANTS.IGMP_MODE_ON)
                        {
                            messageNotice("Device is running : IGMP Mode");
                            return;
                        }
                    }

                    lvSessionTx.Items.Clear();

                    if (btnSessionConnect.Text == DISCONNECT)
                    {
                        lvSessionRx.Items.Clear();
                        btnSessionConnect.Text = CONNECT;
                    }

                    // A clone is added so the item stays in the device list, since a ListViewItem
                    // can belong to only one ListView at a time.
                    lvSessionTx.Items.Add(item.Clone() as ListViewItem);

                    Session sess = (mangoModel as MangoModel).getSession(item.SubItems[0].Text);

                    if (sess != null)
                    {
                        lvSessionRx.Items.Clear();
                        ListViewItem lvw = new ListViewItem(sess.rxDevice.mac.ToString());
                        lvw.SubItems.Add(sess.rxDevice.deviceName);
                        lvSessionRx.Items.Add(lvw);
                        btnSessionConnect.Text = DISCONNECT;
                    }
                }
            }
        }

        private void lvSessionRx_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem item = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;
                if (item.ListView == lvRxDevices)
                    e.Effect = DragDropEffects.Copy;
                else
                    e.Effect = DragDropEffects.None;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Mirror of lvSessionTx_DragDrop for the RX slot; an existing session fills in the TX
        /// partner.
        /// </summary>
        private void lvSessionRx_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem item = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;
                if (item.ListView == lvRxDevices)
                {
                    Device dev = (mangoModel as MangoModel).getDevice(item.SubItems[0].Text);
                    if (dev != null)
                    {
                        if (dev.deviceStatus == DEVCONSTANTS.DEV_STATUS_USE && dev.igmpMode == DEVCONSTANTS.IGMP_MODE_ON)
                        {
                            messageNotice("Device is running : IGMP Mode");
                            return;
                        }
                    }

                    lvSessionRx.Items.Clear();

                    if (btnSessionConnect.Text == DISCONNECT)
                    {
                        lvSessionTx.Items.Clear();
                        btnSessionConnect.Text = CONNECT;
                    }

                    lvSessionRx.Items.Add(item.Clone() as ListViewItem);
                    Session sess = (mangoModel as MangoModel).getSession(item.SubItems[0].Text);

                    if (sess != null)
                    {
                        lvSessionTx.Items.Clear();
                        ListViewItem lvw = new ListViewItem(sess.txDevice.mac.ToString());
                        lvw.SubItems.Add(sess.txDevice.deviceName);
                        lvSessionTx.Items.Add(lvw);
                        btnSessionConnect.Text = DISCONNECT;
                    }
                }
            }
        }

        /// <summary>
        /// Acts on the button text. CONNECT asks the controller to join the two slot devices, and
        /// DISCONNECT asks it to end the session found by TX MAC. Either way the slots are cleared
        /// and the window waits for sessionResultNotify.
        /// </summary>
        private void btnSessionConnect_Click(object sender, EventArgs e)
        {
            // Both slots must be filled; if either is empty, the button is reset to CONNECT.
            if (lvSessionTx.Items.Count == 0 || lvSessionRx.Items.Count == 0)
            {
                messageNotice("Please Select Device");
                btnSessionConnect.Text = CONNECT;
                return;
            }

            string txMac = lvSessionTx.Items[0].SubItems[0].Text;
            string rxMac = lvSessionRx.Items[0].SubItems[0].Text;
            
            if (btnSessionConnect.Text == CONNECT)
            {
                // Both MACs must still resolve in the model. If either does not, the slots are
                // reset and nothing is sent.
                Device dev1 = (mangoModel as MangoModel).getDevice(txMac);
                Device dev2 = (mangoModel as MangoModel).getDevice(rxMac);

                if (dev1 == null || dev2 == null)
                {
                    MessageBox.Show("Device Information Fault", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    lvSessionTx.Items.Clear();
                    lvSessionRx.Items.Clear();
                    btnSessionConnect.Text = CONNECT;
                    return;
                }

                lvSessionTx.Items.Clear();
                lvSessionRx.Items.Clear();
                btnSessionConnect.Text = CONNECT;
                // Same lockout as btnSetting_Click; sessionResultNotify ends it.
                Enabled = false;
                view_enable = false;
                viewTimer.Start();
                (controller as MainController).btnSessionConnHandler(new Session(dev1, dev2), true);
            }
            else
            {
                // The session is looked up by TX MAC only; the RX slot text is not compared.
                Session sess = (mangoModel as MangoModel).getSession(txMac);

                if (sess == null)
                {
                    MessageBox.Show("Session Information Fault", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    lvSessionTx.Items.Clear();
                    lvSessionRx.Items.Clear();
                    btnSessionConnect.Text = CONNECT;
                    return;
                }

                lvSessionTx.Items.Clear();
                lvSessionRx.Items.Clear();
                btnSessionConnect.Text = CONNECT;
                Enabled = false;
                view_enable = false;
                viewTimer.Start();
                (controller as MainController).btnSessionConnHandler(sess, false);
            }
        }

        /// <summary>
        /// Fills the TX slot from the TX list selection, with the same replacement and session
        /// lookup as the drop handler.
        /// </summary>
        private void btnSessionTxAdd_Click(object sender, EventArgs e)
        {
            if (lvTxDevices.SelectedItems.Count == 0)
            {
                messageNotice("Please Select Tx Device");
                return;
            }

            ListViewItem item = lvTxDevices.SelectedItems[0];

            lvSessionTx.Items.Clear();

            if (btnSessionConnect.Text == DISCONNECT)
            {
                lvSessionRx.Items.Clear();
                btnSessionConnect.Text = CONNECT;
            }

            lvSessionTx.Items.Add(item.Clone() as ListViewItem);

            Session sess = (mangoModel as MangoModel).getSession(item.SubItems[0].Text);

            if (sess != null)
            {
                lvSessionRx.Items.Clear();
                ListViewItem lvw = new ListViewItem(sess.rxDevice.mac.ToString());
                lvw.SubItems.Add(sess.rxDevice.deviceName);
                lvSessionRx.Items.Add(lvw);
                btnSessionConnect.Text = DISCONNECT;
            }
        }

        /// <summary>
        /// RX counterpart of btnSessionTxAdd_Click.
        /// </summary>
        private void btnSessionRxAdd_Click(object sender, EventArgs e)
        {
            if (lvRxDevices.SelectedItems.Count == 0)
            {
                messageNotice("Please Select Rx Device");
                return;
            }

            ListViewItem item = lvRxDevices.SelectedItems[0];

            lvSessionRx.Items.Clear();

            if (btnSessionConnect.Text == DISCONNECT)
            {
                lvSessionTx.Items.Clear();
                btnSessionConnect.Text = CONNECT;
            }

            lvSessionRx.Items.Add(item.Clone() as ListViewItem);

            Session sess = (mangoModel as MangoModel).getSession(item.SubItems[0].Text);

            if (sess != null)
            {
                lvSessionTx.Items.Clear();
                ListViewItem lvw = new ListViewItem(sess.txDevice.mac.ToString());
                lvw.SubItems.Add(sess.txDevice.deviceName);
                lvSessionTx.Items.Add(lvw);
                btnSessionConnect.Text = DISCONNECT;
            }
        }

        /// <summary>
        /// Removing one side of a shown session also clears the other, since the pair no longer
        /// matches a stored session.
        /// </summary>
        private void btnSessionTxDel_Click(object sender, EventArgs e)
        {
            if (lvSessionTx.Items.Count == 0)
                return;

            lvSessionTx.Items.Clear();

            if (btnSessionConnect.Text == DISCONNECT)
            {
                lvSessionRx.Items.Clear();
                btnSessionConnect.Text = CONNECT;
            }
        }

        private void btnSessionRxDel_Click(object sender, EventArgs e)
        {
            if (lvSessionRx.Items.Count == 0)
                return;

            lvSessionRx.Items.Clear();

            if (btnSessionConnect.Text == DISCONNECT)
            {
                lvSessionTx.Items.Clear();
                btnSessionConnect.Text = CONNECT;
            }
        }

        /// <summary>
        /// Redraws the group lists for the newly chosen group.
        /// </summary>
        private void cbGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateGroups(mangoModel, new ModelEventArgs());
        }

        private void lvSessionTxGroup_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem item = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;
                if (item.ListView == lvTxDevices)
                    e.Effect = DragDropEffects.Copy;
                else
                    e.Effect = DragDropEffects.None;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Adds a dragged TX device to the group list unless its MAC text is already there or its
        /// image index is 0, the running state.
        /// </summary>
        private void lvSessionTxGroup_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem item = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;
                if (item.ListView == lvTxDevices)
                {
                    foreach (ListViewItem lvw in lvSessionTxGroup.Items)
                    {
                        if (lvw.SubItems[0].Text == item.SubItems[0].Text)
                        {
                            messageNotice("The Deivce already exists");
                            return;
                        }
                    }

                    if (item.ImageIndex == 0)
                    {
                        messageNotice("Device is running.");
                        return;
                    }

                    lvSessionTxGroup.Items.Add(item.Clone() as ListViewItem);
                }
            }
        }

        private void lvSessionRxGroup_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem item = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;
                if (item.ListView == lvRxDevices)
                    e.Effect = DragDropEffects.Copy;
                else
                    e.Effect = DragDropEffects.None;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// RX counterpart of lvSessionTxGroup_DragDrop, accepting only items from the RX device
        /// list.
        /// </summary>
        private void lvSessionRxGroup_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem item = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;
                if (item.ListView == lvRxDevices)
                {
                    foreach (ListViewItem lvw in lvSessionRxGroup.Items)
                    {
                        if (lvw.SubItems[0].Text == item.SubItems[0].Text)
                        {
                            messageNotice("The Deivce already exists");
                            return;
                        }
                    }

                    if (item.ImageIndex == 0)
                    {
                        messageNotice("Device is running.");
                        return;
                    }

                    lvSessionRxGroup.Items.Add(item.Clone() as ListViewItem);
                }
            }
        }

        /// <summary>
        /// Keeps at most one TX item checked: when a second box is ticked, every other checked item
        /// is unchecked. Each uncheck raises this event again, which returns at once because the
        /// count is then 1.
        /// </summary>
        private void lvSessionTxGroup_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ListView.CheckedListViewItemCollection checkItems = this.lvSessionTxGroup.CheckedItems;

            if (checkItems.Count == 1)
                return;

            foreach (ListViewItem lvi in checkItems)
            {
                if (!lvi.Equals(e.Item))
                    lvi.Checked = false;
            }
        }

        /// <summary>
        /// Button form of the TX group drop. It runs the same duplicate and running checks on the
        /// TX list selection.
        /// </summary>
        private void btnSessionGrpTxAdd_Click(object sender, EventArgs e)
        {
            if (lvTxDevices.SelectedItems.Count == 0)
            {
                messageNotice("Please Select Tx Device");
                return;
            }

            ListViewItem item = lvTxDevices.SelectedItems[0];

            foreach (ListViewItem lvw in lvSessionTxGroup.Items)
            {
                if (lvw.SubItems[0].Text == item.SubItems[0].Text)
                {
                    messageNotice("The Deivce already exists");
                    return;
                }
            }

            if (item.ImageIndex == 0)
            {
                messageNotice("Device is running");
                return;
            }

            lvSessionTxGroup.Items.Add(item.Clone() as ListViewItem);
        }

        /// <summary>
        /// Removes the selected items except running ones (image index 0), which stay in the list.
        /// </summary>
        private void btnSessionGrpTxDel_Click(object sender, EventArgs e)
        {
            if (lvSessionTxGroup.SelectedItems.Count == 0)
            {
                messageNotice("Please Select Device to be deleted");
                return;
            }

            foreach (ListViewItem item in lvSessionTxGroup.SelectedItems)
            {
                if (item.ImageIndex != 0)
                    lvSessionTxGroup.Items.Remove(item);
            }
        }

        /// <summary>
        /// RX counterpart of btnSessionGrpTxAdd_Click, using the RX list selection.
        /// </summary>
        private void btnSessionGrpRxAdd_Click(object sender, EventArgs e)
        {
            if (lvRxDevices.SelectedItems.Count == 0)
            {
                messageNotice("Please Select Tx Device");
                return;
            }

            ListViewItem item = lvRxDevices.SelectedItems[0];
            foreach (ListViewItem lvw in lvSessionRxGroup.Items)
            {
                if (lvw.SubItems[0].Text == item.SubItems[0].Text)
                {
                    messageNotice("The Deivce already exists");
                    return;
                }
            }

            if (item.ImageIndex == 0)
            {
                messageNotice("Device is running");
                return;
            }

            lvSessionRxGroup.Items.Add(item.Clone() as ListViewItem);
        }

        /// <summary>
        /// RX counterpart of btnSessionGrpTxDel_Click.
        /// </summary>
        private void btnSessionGrpRxDel_Click(object sender, EventArgs e)
        {
            if (lvSessionRxGroup.SelectedItems.Count == 0)
            {
                messageNotice("Please Select Device to be deleted");
                return;
            }

            foreach (ListViewItem item in lvSessionRxGroup.SelectedItems)
            {
                if (item.ImageIndex != 0)
                    lvSessionRxGroup.Items.Remove(item);
            }
        }

        /// <summary>
        /// The notice for the first running or checked device of the group list that is missing from
        /// the model or not in Manual mode (deviceMode 0); null when every such device is ready.
        /// </summary>
        private string groupModeFault(ListView groupList)
        {
            foreach (ListViewItem item in groupList.Items)
            {
                if (item.ImageIndex == 0 || item.Checked)
                {
                    Device dev = (mangoModel as MangoModel).getDevice(item.SubItems[0].Text);
                    if (dev == null)
                        return "Device Information Fault. Please Search";
                    // Only DEV_OP_AUTO is rejected; any other mode value passes.
                    if (dev.deviceMode == DEVCONSTANTS.DEV_OP_AUTO)
                        return "Please Setting Devices Operation Mode \"Manual\"";
                }
            }
            return null;
        }

        /// <summary>
        /// Connects the checked devices to group grp_no. The TX master is the first running TX
        /// item, and a checked idle TX replaces it. In that case the old master is disconnected
        /// alone. Then the new master and every running RX item are disconnected, messages are
        /// pumped for five seconds, and the same list plus the checked idle RX items goes out as
        /// one connect with the master's source IP. Example: TX A running, B checked idle, RX C
        /// running, D checked idle gives disconnect [A], disconnect [B, C], wait, then connect [B,
        /// C, D] with B's IP.
        /// </summary>
        private void btnSessionGrpConnect_Click(object sender, EventArgs e)
        {
            int grp_no = cbGroups.SelectedIndex;

            // grp_no is the combo index, which equals the group number.
            if (grp_no < 0 || grp_no >= GRPCONSTANT.MAX_GROUP_NUM)
            {
                MessageBox.Show("Group Index Fault", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (lvSessionTxGroup.CheckedItems.Count == 0 && lvSessionRxGroup.CheckedItems.Count == 0)
            {
                messageNotice("Please Select Device");
                return;
            }

            string fault = groupModeFault(lvSessionTxGroup) ?? groupModeFault(lvSessionRxGroup);
            if (fault != null)
            {
                messageNotice(fault);
                return;
            }

            // Stays disabled for the whole request, so while Delay pumps messages a second click
            // cannot start another request.
            btnSessionGrpConnect.Enabled = false;

            List<string> devMac_list = new List<string>();
            string txMaster = null;
            bool txOnOff = false;

            foreach (ListViewItem item in lvSessionTxGroup.Items)
            {
                if (item.ImageIndex == 0)
                {
                    txMaster = item.SubItems[0].Text;
                    break;
                }
            }

            // Only the first checked item counts, and only if it is idle (image 1). A checked
            // running item is skipped.
            foreach (ListViewItem item in lvSessionTxGroup.CheckedItems)
            {
                if (item.ImageIndex == 1)
                {
                    devMac_list.Add(item.SubItems[0].Text);
                    if (txMaster != null)
                    {
                        List<string> tmpDisTx = new List<string>();
                        tmpDisTx.Add(txMaster);
                        // Marks the master change, which triggers the second disconnect and the
                        // wait below.
                        txOnOff = true;
                        (controller as MainController).btnSessionGrpDisHandler(tmpDisTx);
                    }

                    // The checked idle TX becomes the master whose IP goes with the connect.
                    txMaster = item.SubItems[0].Text;
                    break;
                }
            }

            // With no running master and no checked idle TX there is nothing to connect to, so the
            // button is re-enabled and nothing is sent.
            if (txMaster == null)
            {
                messageNotice("Please Select Tx Device");
                btnSessionGrpConnect.Enabled = true;
                return;
            }

            // The master's srcIP is passed along with the connect request.
            Device txDev = (mangoModel as MangoModel).getDevice(txMaster);
            if (txDev == null)
            {
                MessageBox.Show("Device Information Fault. Please Search", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                btnSessionGrpConnect.Enabled = true;
                return;
            }

            // Only checked idle RX items are collected here. Running RX items are added only when
            // the master changes.
            List<string> rxMac_list = new List<string>();
            foreach (ListViewItem item in lvSessionRxGroup.CheckedItems)
            {
                if (item.ImageIndex == 1)
                {
                    rxMac_list.Add(item.SubItems[0].Text);
                }
            }

            if (txOnOff == true)
            {
                foreach (ListViewItem item in lvSessionRxGroup.Items)
                {
                    if (item.ImageIndex == 0)
                    {
                        // Running RX items are sent again together with the new master, so they
                        // move over to it.
                        devMac_list.Add(item.SubItems[0].Text);
                    }
                }

                if (devMac_list.Count > 0)
                {
                    (controller as MainController).btnSessionGrpDisHandler(devMac_list);
                    // Pause between the disconnect and the new connect; Delay keeps the window
                    // responsive meanwhile.
                    Delay(5000);
                }
            }

            //rx start
            foreach (string rx in rxMac_list)
            {
                devMac_list.Add(rx);
            }

            // Without a master change the list holds only the checked idle RX items. For example,
            // RX D checked under running master A sends connect [D] with A's IP. An empty list
            // sends nothing.
            if (devMac_list.Count > 0)
            {
                (controller as MainController).btnSessionGrpConnHandler(devMac_list, txDev.srcIP, grp_no);
                messageNotice("Group Session Request Complete");
            }
            else
            {
                messageNotice("No Devices to Request");
            }

            btnSessionGrpConnect.Enabled = true;
        }

        /// <summary>
        /// If a checked TX item is running, it is disconnected together with every running RX item,
        /// checked or not, and the handler stops. Otherwise only the checked running RX items are
        /// disconnected. Example: TX A running and checked, RX C running and unchecked gives [A,
        /// C]; with A unchecked and C checked, [C]. The completion notice shows even when nothing
        /// was sent.
        /// </summary>
        private void btnSessionGrpDisconnect_Click(object sender, EventArgs e)
        {
            if (lvSessionTxGroup.CheckedItems.Count == 0 && lvSessionRxGroup.CheckedItems.Count == 0)
            {
                messageNotice("Please Select Device");
                return;
            }

            string fault = groupModeFault(lvSessionTxGroup) ?? groupModeFault(lvSessionRxGroup);
            if (fault != null)
            {
                messageNotice(fault);
                return;
            }

            List<string> devMac_list = new List<string>();
            foreach (ListViewItem item in lvSessionTxGroup.CheckedItems)
            {
                if (item.ImageIndex == 0)
                {
                    devMac_list.Add(item.SubItems[0].Text);
                    // Every running RX item in the group list joins, checked or not.
                    foreach (ListViewItem item2 in lvSessionRxGroup.Items)
                    {
                        if (item2.ImageIndex == 0)
                        {
                            devMac_list.Add(item2.SubItems[0].Text);
                        }
                    }

                    (controller as MainController).btnSessionGrpDisHandler(devMac_list);
                    messageNotice("Group Session Request Complete");
                    return;
                }
            }

            // Reached only when no checked TX item is running.
            foreach (ListViewItem item in lvSessionRxGroup.CheckedItems)
            {
                if (item.ImageIndex == 0)
                {
                    devMac_list.Add(item.SubItems[0].Text);
                }
            }

            if (devMac_list.Count > 0)
            {
                (controller as MainController).btnSessionGrpDisHandler(devMac_list);
            }

            messageNotice("Group Session Request Complete");
        }

        /// <summary>
        /// Toggles the status window. Each new window gets its updateSessions handler attached to
        /// the model before it is shown.
        /// </summary>
        private void btnStatus_Click(object sender, EventArgs e)
        {
            if (statusView == null || statusView.Visible == false)
            {
                statusView = new StatusView();
                statusView.setController(controller);
                statusView.setModel(mangoModel);
                mangoModel.attachSessionHandler(statusView.updateSessions);

                statusView.Show();
            }
            else
            {
                statusView.Close();
                statusView = null;
            }
        }

        /// <summary>
        /// Modal user dialog. Its handler is attached before ShowDialog so that model updates reach
        /// it while it is open.
        /// </summary>
        private void btnUsers_Click(object sender, EventArgs e)
        {
            UserManageView uv = new UserManageView(controller, mangoModel);
            mangoModel.attachUserHandler(uv.updateUsers);
            uv.ShowDialog();
        }

        /// <summary>
        /// Same shared-panel rules as lvTxDevices_SelectedIndexChanged. A TX group item also
        /// unlocks the encoder fields and locks USB and DVI.
        /// </summary>
        private void lvSessionTxGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection sel = lvSessionTxGroup.SelectedItems;
            if (sel.Count == 0)
            {
                if (lvSessionRxGroup.SelectedItems.Count == 0 && lvTxDevices.SelectedItems.Count == 0 && 
                    lvRxDevices.SelectedItems.Count == 0)
                {
                    clearDeviceInfo();
                }
                return;
            }

            if (lvTxDevices.SelectedItems.Count != 0)
            {
                lvTxDevices.SelectedItems[0].Selected = false;
            }
            if (lvRxDevices.SelectedItems.Count != 0)
            {
                lvRxDevices.SelectedItems[0].Selected = false;
            }
            if (lvSessionRxGroup.SelectedItems.Count != 0)
            {
                lvSessionRxGroup.SelectedItems[0].Selected = false;
            }

            txtQP.ReadOnly = false;
            txtGOP.ReadOnly = false;
            cbShaping.Enabled = true;
            chkUsb.Enabled = false;
            chkDvi.Enabled = false;

            listViewItemSelectHandler(sel);
        }

        /// <summary>
        /// RX group version: it locks the encoder fields and unlocks USB and DVI, under the same
        /// shared-panel rules.
        /// </summary>
        private void lvSessionRxGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection sel = lvSessionRxGroup.SelectedItems;

            if (sel.Count == 0)
            {
                if (lvSessionTxGroup.SelectedItems.Count == 0 && lvTxDevices.SelectedItems.Count == 0 && 
                    lvRxDevices.SelectedItems.Count == 0)
                {
                    clearDeviceInfo();
                }
                return;
            }

            if (lvTxDevices.SelectedItems.Count != 0)
            {
                lvTxDevices.SelectedItems[0].Selected = false;
            }

            if (lvRxDevices.SelectedItems.Count != 0)
            {
                lvRxDevices.SelectedItems[0].Selected = false;
            }

            if (lvSessionTxGroup.SelectedItems.Count != 0)
            {
                lvSessionTxGroup.SelectedItems[0].Selected = false;
            }

            txtQP.ReadOnly = true;
            txtGOP.ReadOnly = true;
            cbShaping.Enabled = false;
            chkUsb.Enabled = true;
            chkDvi.Enabled = true;

            listViewItemSelectHandler(sel);
        }
    }
}
