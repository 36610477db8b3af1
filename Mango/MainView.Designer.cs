namespace Mango
{
    partial class MainView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainView));
            this.lbTxDevices = new System.Windows.Forms.Label();
            this.lvTxDevices = new System.Windows.Forms.ListView();
            this.lbRxDevices = new System.Windows.Forms.Label();
            this.lvRxDevices = new System.Windows.Forms.ListView();
            this.gbDeviceInfo = new System.Windows.Forms.GroupBox();
            this.cbShaping = new System.Windows.Forms.ComboBox();
            this.pnIGMPMode = new System.Windows.Forms.Panel();
            this.rbIGMPModeOff = new System.Windows.Forms.RadioButton();
            this.rbIGMPModeOn = new System.Windows.Forms.RadioButton();
            this.lbShaping = new System.Windows.Forms.Label();
            this.lbIGMPMode = new System.Windows.Forms.Label();
            this.pnOpMode = new System.Windows.Forms.Panel();
            this.rbOpModeAuto = new System.Windows.Forms.RadioButton();
            this.rbOpModeManual = new System.Windows.Forms.RadioButton();
            this.pnDeviceStatus = new System.Windows.Forms.Panel();
            this.rbDevStatusOn = new System.Windows.Forms.RadioButton();
            this.rbDevStatusOff = new System.Windows.Forms.RadioButton();
            this.lbOPMode = new System.Windows.Forms.Label();
            this.txtGOP = new System.Windows.Forms.TextBox();
            this.lbGOP = new System.Windows.Forms.Label();
            this.txtQP = new System.Windows.Forms.TextBox();
            this.lbQP = new System.Windows.Forms.Label();
            this.lbDeviceStatus = new System.Windows.Forms.Label();
            this.txtDeviceName = new System.Windows.Forms.TextBox();
            this.lbDeviceName = new System.Windows.Forms.Label();
            this.txtDeviceID = new System.Windows.Forms.TextBox();
            this.lbDeviceID = new System.Windows.Forms.Label();
            this.lbUSBUse = new System.Windows.Forms.Label();
            this.chkUsb = new System.Windows.Forms.CheckBox();
            this.lbSessions = new System.Windows.Forms.Label();
            this.gbNetworkInfo = new System.Windows.Forms.GroupBox();
            this.cbGroupsSetting = new System.Windows.Forms.ComboBox();
            this.txtDPort = new System.Windows.Forms.TextBox();
            this.lbDPort = new System.Windows.Forms.Label();
            this.txtSPort = new System.Windows.Forms.TextBox();
            this.lbSPort = new System.Windows.Forms.Label();
            this.lbIgmpIp = new System.Windows.Forms.Label();
            this.txtGwIp = new System.Windows.Forms.TextBox();
            this.txtDIp = new System.Windows.Forms.TextBox();
            this.txtIp = new System.Windows.Forms.TextBox();
            this.lbGwIp = new System.Windows.Forms.Label();
            this.lbDestIp = new System.Windows.Forms.Label();
            this.lbIp = new System.Windows.Forms.Label();
            this.txtMac = new System.Windows.Forms.TextBox();
            this.lbMac = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnSetting = new System.Windows.Forms.Button();
            this.btnReboot = new System.Windows.Forms.Button();
            this.btnAllReboot = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.gbSession = new System.Windows.Forms.GroupBox();
            this.btnSessionConnect = new System.Windows.Forms.Button();
            this.btnSessionTxAdd = new System.Windows.Forms.Button();
            this.btnSessionTxDel = new System.Windows.Forms.Button();
            this.btnSessionRxDel = new System.Windows.Forms.Button();
            this.btnSessionRxAdd = new System.Windows.Forms.Button();
            this.lvSessionRx = new System.Windows.Forms.ListView();
            this.lvSessionTx = new System.Windows.Forms.ListView();
            this.gbSessionGroup = new System.Windows.Forms.GroupBox();
            this.btnSessionGrpDisconnect = new System.Windows.Forms.Button();
            this.btnSessionGrpConnect = new System.Windows.Forms.Button();
            this.btnSessionGrpTxAdd = new System.Windows.Forms.Button();
            this.btnSessionGrpTxDel = new System.Windows.Forms.Button();
            this.btnSessionGrpRxDel = new System.Windows.Forms.Button();
            this.btnSessionGrpRxAdd = new System.Windows.Forms.Button();
            this.lbGroup = new System.Windows.Forms.Label();
            this.cbGroups = new System.Windows.Forms.ComboBox();
            this.lvSessionRxGroup = new System.Windows.Forms.ListView();
            this.lvSessionTxGroup = new System.Windows.Forms.ListView();
            this.btnStatus = new System.Windows.Forms.Button();
            this.txtFirmware = new System.Windows.Forms.TextBox();
            this.lbFirmware = new System.Windows.Forms.Label();
            this.btnUsers = new System.Windows.Forms.Button();
            this.lbDVIMode = new System.Windows.Forms.Label();
            this.chkDvi = new System.Windows.Forms.CheckBox();
            this.gbETC = new System.Windows.Forms.GroupBox();
            this.chkAudio = new System.Windows.Forms.CheckBox();
            this.lbAudioUse = new System.Windows.Forms.Label();
            this.gbDeviceInfo.SuspendLayout();
            this.pnIGMPMode.SuspendLayout();
            this.pnOpMode.SuspendLayout();
            this.pnDeviceStatus.SuspendLayout();
            this.gbNetworkInfo.SuspendLayout();
            this.gbSession.SuspendLayout();
            this.gbSessionGroup.SuspendLayout();
            this.gbETC.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbTxDevices
            // 
            this.lbTxDevices.AutoSize = true;
            this.lbTxDevices.Font = new System.Drawing.Font("Gulim", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lbTxDevices.Location = new System.Drawing.Point(13, 13);
            this.lbTxDevices.Name = "lbTxDevices";
            this.lbTxDevices.Size = new System.Drawing.Size(80, 12);
            this.lbTxDevices.TabIndex = 0;
            this.lbTxDevices.Text = "TX Devices";
            // 
            // lvTxDevices
            // 
            this.lvTxDevices.AllowDrop = true;
            this.lvTxDevices.HideSelection = false;
            this.lvTxDevices.Location = new System.Drawing.Point(15, 28);
            this.lvTxDevices.MultiSelect = false;
            this.lvTxDevices.Name = "lvTxDevices";
            this.lvTxDevices.Size = new System.Drawing.Size(210, 450);
            this.lvTxDevices.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvTxDevices.TabIndex = 1;
            this.lvTxDevices.UseCompatibleStateImageBehavior = false;
            this.lvTxDevices.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvTxDevices_ItemDrag);
            this.lvTxDevices.SelectedIndexChanged += new System.EventHandler(this.lvTxDevices_SelectedIndexChanged);
            // 
            // lbRxDevices
            // 
            this.lbRxDevices.AutoSize = true;
            this.lbRxDevices.Font = new System.Drawing.Font("Gulim", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lbRxDevices.Location = new System.Drawing.Point(676, 13);
            this.lbRxDevices.Name = "lbRxDevices";
            this.lbRxDevices.Size = new System.Drawing.Size(80, 12);
            this.lbRxDevices.TabIndex = 2;
            this.lbRxDevices.Text = "RX Devices";
            // 
            // lvRxDevices
            // 
            this.lvRxDevices.HideSelection = false;
            this.lvRxDevices.Location = new System.Drawing.Point(678, 28);
            this.lvRxDevices.MultiSelect = false;
            this.lvRxDevices.Name = "lvRxDevices";
            this.lvRxDevices.Size = new System.Drawing.Size(210, 450);
            this.lvRxDevices.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvRxDevices.TabIndex = 3;
            this.lvRxDevices.UseCompatibleStateImageBehavior = false;
            this.lvRxDevices.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvRxDevices_ItemDrag);
            this.lvRxDevices.SelectedIndexChanged += new System.EventHandler(this.lvRxDevices_SelectedIndexChanged);
            // 
            // gbDeviceInfo
            // 
            this.gbDeviceInfo.Controls.Add(this.cbShaping);
            this.gbDeviceInfo.Controls.Add(this.pnIGMPMode);
            this.gbDeviceInfo.Controls.Add(this.lbShaping);
            this.gbDeviceInfo.Controls.Add(this.lbIGMPMode);
            this.gbDeviceInfo.Controls.Add(this.pnOpMode);
            this.gbDeviceInfo.Controls.Add(this.pnDeviceStatus);
            this.gbDeviceInfo.Controls.Add(this.lbOPMode);
            this.gbDeviceInfo.Controls.Add(this.txtGOP);
            this.gbDeviceInfo.Controls.Add(this.lbGOP);
            this.gbDeviceInfo.Controls.Add(this.txtQP);
            this.gbDeviceInfo.Controls.Add(this.lbQP);
            this.gbDeviceInfo.Controls.Add(this.lbDeviceStatus);
            this.gbDeviceInfo.Controls.Add(this.txtDeviceName);
            this.gbDeviceInfo.Controls.Add(this.lbDeviceName);
            this.gbDeviceInfo.Controls.Add(this.txtDeviceID);
            this.gbDeviceInfo.Controls.Add(this.lbDeviceID);
            this.gbDeviceInfo.Location = new System.Drawing.Point(15, 485);
            this.gbDeviceInfo.Name = "gbDeviceInfo";
            this.gbDeviceInfo.Size = new System.Drawing.Size(252, 221);
            this.gbDeviceInfo.TabIndex = 4;
            this.gbDeviceInfo.TabStop = false;
            this.gbDeviceInfo.Text = "Device Info";
            // 
            // cbShaping
            // 
            this.cbShaping.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbShaping.FormattingEnabled = true;
            this.cbShaping.Location = new System.Drawing.Point(106, 116);
            this.cbShaping.Name = "cbShaping";
            this.cbShaping.Size = new System.Drawing.Size(134, 20);
            this.cbShaping.TabIndex = 24;
            // 
            // pnIGMPMode
            // 
            this.pnIGMPMode.Controls.Add(this.rbIGMPModeOff);
            this.pnIGMPMode.Controls.Add(this.rbIGMPModeOn);
            this.pnIGMPMode.Location = new System.Drawing.Point(106, 192);
            this.pnIGMPMode.Name = "pnIGMPMode";
            this.pnIGMPMode.Size = new System.Drawing.Size(120, 23);
            this.pnIGMPMode.TabIndex = 20;
            // 
            // rbIGMPModeOff
            // 
            this.rbIGMPModeOff.AutoSize = true;
            this.rbIGMPModeOff.Location = new System.Drawing.Point(52, 4);
            this.rbIGMPModeOff.Name = "rbIGMPModeOff";
            this.rbIGMPModeOff.Size = new System.Drawing.Size(46, 16);
            this.rbIGMPModeOff.TabIndex = 1;
            this.rbIGMPModeOff.TabStop = true;
            this.rbIGMPModeOff.Text = "OFF";
            this.rbIGMPModeOff.UseVisualStyleBackColor = true;
            // 
            // rbIGMPModeOn
            // 
            this.rbIGMPModeOn.AutoSize = true;
            this.rbIGMPModeOn.Location = new System.Drawing.Point(6, 4);
            this.rbIGMPModeOn.Name = "rbIGMPModeOn";
            this.rbIGMPModeOn.Size = new System.Drawing.Size(41, 16);
            this.rbIGMPModeOn.TabIndex = 0;
            this.rbIGMPModeOn.TabStop = true;
            this.rbIGMPModeOn.Text = "ON";
            this.rbIGMPModeOn.UseVisualStyleBackColor = true;
            // 
            // lbShaping
            // 
            this.lbShaping.AutoSize = true;
            this.lbShaping.Location = new System.Drawing.Point(16, 122);
            this.lbShaping.Name = "lbShaping";
            this.lbShaping.Size = new System.Drawing.Size(51, 12);
            this.lbShaping.TabIndex = 23;
            this.lbShaping.Text = "Shaping";
            // 
            // lbIGMPMode
            // 
            this.lbIGMPMode.AutoSize = true;
            this.lbIGMPMode.Location = new System.Drawing.Point(16, 200);
            this.lbIGMPMode.Name = "lbIGMPMode";
            this.lbIGMPMode.Size = new System.Drawing.Size(75, 12);
            this.lbIGMPMode.TabIndex = 19;
            this.lbIGMPMode.Text = "Group Mode";
            // 
            // pnOpMode
            // 
            this.pnOpMode.Controls.Add(this.rbOpModeAuto);
            this.pnOpMode.Controls.Add(this.rbOpModeManual);
            this.pnOpMode.Location = new System.Drawing.Point(106, 169);
            this.pnOpMode.Name = "pnOpMode";
            this.pnOpMode.Size = new System.Drawing.Size(130, 23);
            this.pnOpMode.TabIndex = 19;
            // 
            // rbOpModeAuto
            // 
            this.rbOpModeAuto.AutoSize = true;
            this.rbOpModeAuto.Location = new System.Drawing.Point(7, 4);
            this.rbOpModeAuto.Name = "rbOpModeAuto";
            this.rbOpModeAuto.Size = new System.Drawing.Size(48, 16);
            this.rbOpModeAuto.TabIndex = 14;
            this.rbOpModeAuto.TabStop = true;
            this.rbOpModeAuto.Text = "Auto";
            this.rbOpModeAuto.UseVisualStyleBackColor = true;
            // 
            // rbOpModeManual
            // 
            this.rbOpModeManual.AutoSize = true;
            this.rbOpModeManual.Location = new System.Drawing.Point(61, 4);
            this.rbOpModeManual.Name = "rbOpModeManual";
            this.rbOpModeManual.Size = new System.Drawing.Size(65, 16);
            this.rbOpModeManual.TabIndex = 15;
            this.rbOpModeManual.TabStop = true;
            this.rbOpModeManual.Text = "Manual";
            this.rbOpModeManual.UseVisualStyleBackColor = true;
            // 
            // pnDeviceStatus
            // 
            this.pnDeviceStatus.Controls.Add(this.rbDevStatusOn);
            this.pnDeviceStatus.Controls.Add(this.rbDevStatusOff);
            this.pnDeviceStatus.Location = new System.Drawing.Point(106, 145);
            this.pnDeviceStatus.Name = "pnDeviceStatus";
            this.pnDeviceStatus.Size = new System.Drawing.Size(110, 23);
            this.pnDeviceStatus.TabIndex = 19;
            // 
            // rbDevStatusOn
            // 
            this.rbDevStatusOn.AutoSize = true;
            this.rbDevStatusOn.Location = new System.Drawing.Point(7, 3);
            this.rbDevStatusOn.Name = "rbDevStatusOn";
            this.rbDevStatusOn.Size = new System.Drawing.Size(41, 16);
            this.rbDevStatusOn.TabIndex = 5;
            this.rbDevStatusOn.TabStop = true;
            this.rbDevStatusOn.Text = "ON";
            this.rbDevStatusOn.UseVisualStyleBackColor = true;
            // 
            // rbDevStatusOff
            // 
            this.rbDevStatusOff.AutoSize = true;
            this.rbDevStatusOff.Location = new System.Drawing.Point(52, 3);
            this.rbDevStatusOff.Name = "rbDevStatusOff";
            this.rbDevStatusOff.Size = new System.Drawing.Size(46, 16);
            this.rbDevStatusOff.TabIndex = 6;
            this.rbDevStatusOff.TabStop = true;
            this.rbDevStatusOff.Text = "OFF";
            this.rbDevStatusOff.UseVisualStyleBackColor = true;
            // 
            // lbOPMode
            // 
            this.lbOPMode.AutoSize = true;
            this.lbOPMode.Location = new System.Drawing.Point(16, 177);
            this.lbOPMode.Name = "lbOPMode";
            this.lbOPMode.Size = new System.Drawing.Size(57, 12);
            this.lbOPMode.TabIndex = 11;
            this.lbOPMode.Text = "Op Mode";
            // 
            // txtGOP
            // 
            this.txtGOP.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtGOP.Location = new System.Drawing.Point(106, 93);
            this.txtGOP.MaxLength = 2;
            this.txtGOP.Name = "txtGOP";
            this.txtGOP.Size = new System.Drawing.Size(134, 21);
            this.txtGOP.TabIndex = 10;
            this.txtGOP.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGOP_KeyPress);
            // 
            // lbGOP
            // 
            this.lbGOP.AutoSize = true;
            this.lbGOP.Location = new System.Drawing.Point(16, 100);
            this.lbGOP.Name = "lbGOP";
            this.lbGOP.Size = new System.Drawing.Size(31, 12);
            this.lbGOP.TabIndex = 9;
            this.lbGOP.Text = "GOP";
            // 
            // txtQP
            // 
            this.txtQP.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtQP.Location = new System.Drawing.Point(106, 70);
            this.txtQP.MaxLength = 2;
            this.txtQP.Name = "txtQP";
            this.txtQP.Size = new System.Drawing.Size(134, 21);
            this.txtQP.TabIndex = 8;
            this.txtQP.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtQP_KeyPress);
            // 
            // lbQP
            // 
            this.lbQP.AutoSize = true;
            this.lbQP.Location = new System.Drawing.Point(16, 77);
            this.lbQP.Name = "lbQP";
            this.lbQP.Size = new System.Drawing.Size(22, 12);
            this.lbQP.TabIndex = 7;
            this.lbQP.Text = "QP";
            // 
            // lbDeviceStatus
            // 
            this.lbDeviceStatus.AutoSize = true;
            this.lbDeviceStatus.Location = new System.Drawing.Point(16, 152);
            this.lbDeviceStatus.Name = "lbDeviceStatus";
            this.lbDeviceStatus.Size = new System.Drawing.Size(82, 12);
            this.lbDeviceStatus.TabIndex = 4;
            this.lbDeviceStatus.Text = "Device Status";
            // 
            // txtDeviceName
            // 
            this.txtDeviceName.Location = new System.Drawing.Point(106, 47);
            this.txtDeviceName.MaxLength = 25;
            this.txtDeviceName.Name = "txtDeviceName";
            this.txtDeviceName.Size = new System.Drawing.Size(134, 21);
            this.txtDeviceName.TabIndex = 3;
            // 
            // lbDeviceName
            // 
            this.lbDeviceName.AutoSize = true;
            this.lbDeviceName.Location = new System.Drawing.Point(16, 52);
            this.lbDeviceName.Name = "lbDeviceName";
            this.lbDeviceName.Size = new System.Drawing.Size(81, 12);
            this.lbDeviceName.TabIndex = 2;
            this.lbDeviceName.Text = "Device Name";
            // 
            // txtDeviceID
            // 
            this.txtDeviceID.Location = new System.Drawing.Point(106, 20);
            this.txtDeviceID.Name = "txtDeviceID";
            this.txtDeviceID.ReadOnly = true;
            this.txtDeviceID.Size = new System.Drawing.Size(134, 21);
            this.txtDeviceID.TabIndex = 1;
            // 
            // lbDeviceID
            // 
            this.lbDeviceID.AutoSize = true;
            this.lbDeviceID.Location = new System.Drawing.Point(16, 25);
            this.lbDeviceID.Name = "lbDeviceID";
            this.lbDeviceID.Size = new System.Drawing.Size(87, 12);
            this.lbDeviceID.TabIndex = 0;
            this.lbDeviceID.Text = "Product Model";
            // 
            // lbUSBUse
            // 
            this.lbUSBUse.AutoSize = true;
            this.lbUSBUse.Location = new System.Drawing.Point(6, 80);
            this.lbUSBUse.Name = "lbUSBUse";
            this.lbUSBUse.Size = new System.Drawing.Size(55, 12);
            this.lbUSBUse.TabIndex = 13;
            this.lbUSBUse.Text = "USB Use";
            // 
            // chkUsb
            // 
            this.chkUsb.AutoSize = true;
            this.chkUsb.Location = new System.Drawing.Point(84, 79);
            this.chkUsb.Name = "chkUsb";
            this.chkUsb.Size = new System.Drawing.Size(46, 16);
            this.chkUsb.TabIndex = 12;
            this.chkUsb.Text = "Use";
            this.chkUsb.UseVisualStyleBackColor = true;
            // 
            // lbSessions
            // 
            this.lbSessions.AutoSize = true;
            this.lbSessions.Font = new System.Drawing.Font("Gulim", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lbSessions.Location = new System.Drawing.Point(230, 13);
            this.lbSessions.Name = "lbSessions";
            this.lbSessions.Size = new System.Drawing.Size(66, 12);
            this.lbSessions.TabIndex = 6;
            this.lbSessions.Text = "Sessions";
            // 
            // gbNetworkInfo
            // 
            this.gbNetworkInfo.Controls.Add(this.cbGroupsSetting);
            this.gbNetworkInfo.Controls.Add(this.txtDPort);
            this.gbNetworkInfo.Controls.Add(this.lbDPort);
            this.gbNetworkInfo.Controls.Add(this.txtSPort);
            this.gbNetworkInfo.Controls.Add(this.lbSPort);
            this.gbNetworkInfo.Controls.Add(this.lbIgmpIp);
            this.gbNetworkInfo.Controls.Add(this.txtGwIp);
            this.gbNetworkInfo.Controls.Add(this.txtDIp);
            this.gbNetworkInfo.Controls.Add(this.txtIp);
            this.gbNetworkInfo.Controls.Add(this.lbGwIp);
            this.gbNetworkInfo.Controls.Add(this.lbDestIp);
            this.gbNetworkInfo.Controls.Add(this.lbIp);
            this.gbNetworkInfo.Controls.Add(this.txtMac);
            this.gbNetworkInfo.Controls.Add(this.lbMac);
            this.gbNetworkInfo.Location = new System.Drawing.Point(273, 485);
            this.gbNetworkInfo.Name = "gbNetworkInfo";
            this.gbNetworkInfo.Size = new System.Drawing.Size(245, 221);
            this.gbNetworkInfo.TabIndex = 7;
            this.gbNetworkInfo.TabStop = false;
            this.gbNetworkInfo.Text = "Network Info";
            // 
            // cbGroupsSetting
            // 
            this.cbGroupsSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGroupsSetting.FormattingEnabled = true;
            this.cbGroupsSetting.Location = new System.Drawing.Point(102, 128);
            this.cbGroupsSetting.Name = "cbGroupsSetting";
            this.cbGroupsSetting.Size = new System.Drawing.Size(134, 20);
            this.cbGroupsSetting.TabIndex = 18;
            // 
            // txtDPort
            // 
            this.txtDPort.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtDPort.Location = new System.Drawing.Point(102, 181);
            this.txtDPort.MaxLength = 5;
            this.txtDPort.Name = "txtDPort";
            this.txtDPort.Size = new System.Drawing.Size(134, 21);
            this.txtDPort.TabIndex = 16;
            this.txtDPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDPort_KeyPress);
            // 
            // lbDPort
            // 
            this.lbDPort.AutoSize = true;
            this.lbDPort.Location = new System.Drawing.Point(7, 190);
            this.lbDPort.Name = "lbDPort";
            this.lbDPort.Size = new System.Drawing.Size(34, 12);
            this.lbDPort.TabIndex = 15;
            this.lbDPort.Text = "Dport";
            // 
            // txtSPort
            // 
            this.txtSPort.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtSPort.Location = new System.Drawing.Point(102, 154);
            this.txtSPort.MaxLength = 5;
            this.txtSPort.Name = "txtSPort";
            this.txtSPort.Size = new System.Drawing.Size(134, 21);
            this.txtSPort.TabIndex = 14;
            this.txtSPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSPort_KeyPress);
            // 
            // lbSPort
            // 
            this.lbSPort.AutoSize = true;
            this.lbSPort.Location = new System.Drawing.Point(7, 163);
            this.lbSPort.Name = "lbSPort";
            this.lbSPort.Size = new System.Drawing.Size(34, 12);
            this.lbSPort.TabIndex = 13;
            this.lbSPort.Text = "Sport";
            // 
            // lbIgmpIp
            // 
            this.lbIgmpIp.AutoSize = true;
            this.lbIgmpIp.Location = new System.Drawing.Point(7, 136);
            this.lbIgmpIp.Name = "lbIgmpIp";
            this.lbIgmpIp.Size = new System.Drawing.Size(49, 12);
            this.lbIgmpIp.TabIndex = 11;
            this.lbIgmpIp.Text = "Group #";
            // 
            // txtGwIp
            // 
            this.txtGwIp.Location = new System.Drawing.Point(102, 100);
            this.txtGwIp.MaxLength = 15;
            this.txtGwIp.Name = "txtGwIp";
            this.txtGwIp.Size = new System.Drawing.Size(134, 21);
            this.txtGwIp.TabIndex = 10;
            // 
            // txtDIp
            // 
            this.txtDIp.Location = new System.Drawing.Point(102, 73);
            this.txtDIp.MaxLength = 15;
            this.txtDIp.Name = "txtDIp";
            this.txtDIp.Size = new System.Drawing.Size(134, 21);
            this.txtDIp.TabIndex = 9;
            // 
            // txtIp
            // 
            this.txtIp.Location = new System.Drawing.Point(102, 46);
            this.txtIp.MaxLength = 15;
            this.txtIp.Name = "txtIp";
            this.txtIp.Size = new System.Drawing.Size(134, 21);
            this.txtIp.TabIndex = 8;
            // 
            // lbGwIp
            // 
            this.lbGwIp.AutoSize = true;
            this.lbGwIp.Location = new System.Drawing.Point(7, 110);
            this.lbGwIp.Name = "lbGwIp";
            this.lbGwIp.Size = new System.Drawing.Size(70, 12);
            this.lbGwIp.TabIndex = 7;
            this.lbGwIp.Text = "Gateway IP";
            // 
            // lbDestIp
            // 
            this.lbDestIp.AutoSize = true;
            this.lbDestIp.Location = new System.Drawing.Point(7, 83);
            this.lbDestIp.Name = "lbDestIp";
            this.lbDestIp.Size = new System.Drawing.Size(82, 12);
            this.lbDestIp.TabIndex = 6;
            this.lbDestIp.Text = "Destination IP";
            // 
            // lbIp
            // 
            this.lbIp.AutoSize = true;
            this.lbIp.Location = new System.Drawing.Point(7, 56);
            this.lbIp.Name = "lbIp";
            this.lbIp.Size = new System.Drawing.Size(16, 12);
            this.lbIp.TabIndex = 5;
            this.lbIp.Text = "IP";
            // 
            // txtMac
            // 
            this.txtMac.Location = new System.Drawing.Point(102, 19);
            this.txtMac.Name = "txtMac";
            this.txtMac.ReadOnly = true;
            this.txtMac.Size = new System.Drawing.Size(134, 21);
            this.txtMac.TabIndex = 4;
            // 
            // lbMac
            // 
            this.lbMac.AutoSize = true;
            this.lbMac.Location = new System.Drawing.Point(7, 28);
            this.lbMac.Name = "lbMac";
            this.lbMac.Size = new System.Drawing.Size(33, 12);
            this.lbMac.TabIndex = 0;
            this.lbMac.Text = "MAC";
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(784, 494);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(98, 23);
            this.btnSearch.TabIndex = 8;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(784, 561);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(98, 23);
            this.btnSetting.TabIndex = 9;
            this.btnSetting.Text = "Save";
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // btnReboot
            // 
            this.btnReboot.Location = new System.Drawing.Point(784, 594);
            this.btnReboot.Name = "btnReboot";
            this.btnReboot.Size = new System.Drawing.Size(98, 23);
            this.btnReboot.TabIndex = 10;
            this.btnReboot.Text = "Reboot";
            this.btnReboot.UseVisualStyleBackColor = true;
            this.btnReboot.Click += new System.EventHandler(this.btnReboot_Click);
            // 
            // btnAllReboot
            // 
            this.btnAllReboot.Location = new System.Drawing.Point(784, 627);
            this.btnAllReboot.Name = "btnAllReboot";
            this.btnAllReboot.Size = new System.Drawing.Size(98, 23);
            this.btnAllReboot.TabIndex = 11;
            this.btnAllReboot.Text = "All Reboot";
            this.btnAllReboot.UseVisualStyleBackColor = true;
            this.btnAllReboot.Click += new System.EventHandler(this.btnAllReboot_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(784, 669);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(98, 23);
            this.btnExit.TabIndex = 12;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // gbSession
            // 
            this.gbSession.Controls.Add(this.btnSessionConnect);
            this.gbSession.Controls.Add(this.btnSessionTxAdd);
            this.gbSession.Controls.Add(this.btnSessionTxDel);
            this.gbSession.Controls.Add(this.btnSessionRxDel);
            this.gbSession.Controls.Add(this.btnSessionRxAdd);
            this.gbSession.Controls.Add(this.lvSessionRx);
            this.gbSession.Controls.Add(this.lvSessionTx);
            this.gbSession.Location = new System.Drawing.Point(232, 29);
            this.gbSession.Name = "gbSession";
            this.gbSession.Size = new System.Drawing.Size(440, 134);
            this.gbSession.TabIndex = 13;
            this.gbSession.TabStop = false;
            this.gbSession.Text = "1:1 Session";
            // 
            // btnSessionConnect
            // 
            this.btnSessionConnect.Location = new System.Drawing.Point(177, 103);
            this.btnSessionConnect.Name = "btnSessionConnect";
            this.btnSessionConnect.Size = new System.Drawing.Size(80, 23);
            this.btnSessionConnect.TabIndex = 6;
            this.btnSessionConnect.Text = "Connect";
            this.btnSessionConnect.UseVisualStyleBackColor = true;
            this.btnSessionConnect.Click += new System.EventHandler(this.btnSessionConnect_Click);
            // 
            // btnSessionTxAdd
            // 
            this.btnSessionTxAdd.Location = new System.Drawing.Point(8, 103);
            this.btnSessionTxAdd.Name = "btnSessionTxAdd";
            this.btnSessionTxAdd.Size = new System.Drawing.Size(57, 23);
            this.btnSessionTxAdd.TabIndex = 5;
            this.btnSessionTxAdd.Text = "Add";
            this.btnSessionTxAdd.UseVisualStyleBackColor = true;
            this.btnSessionTxAdd.Click += new System.EventHandler(this.btnSessionTxAdd_Click);
            // 
            // btnSessionTxDel
            // 
            this.btnSessionTxDel.Location = new System.Drawing.Point(71, 103);
            this.btnSessionTxDel.Name = "btnSessionTxDel";
            this.btnSessionTxDel.Size = new System.Drawing.Size(57, 23);
            this.btnSessionTxDel.TabIndex = 4;
            this.btnSessionTxDel.Text = "Delete";
            this.btnSessionTxDel.UseVisualStyleBackColor = true;
            this.btnSessionTxDel.Click += new System.EventHandler(this.btnSessionTxDel_Click);
            // 
            // btnSessionRxDel
            // 
            this.btnSessionRxDel.Location = new System.Drawing.Point(376, 103);
            this.btnSessionRxDel.Name = "btnSessionRxDel";
            this.btnSessionRxDel.Size = new System.Drawing.Size(57, 23);
            this.btnSessionRxDel.TabIndex = 3;
            this.btnSessionRxDel.Text = "Delete";
            this.btnSessionRxDel.UseVisualStyleBackColor = true;
            this.btnSessionRxDel.Click += new System.EventHandler(this.btnSessionRxDel_Click);
            // 
            // btnSessionRxAdd
            // 
            this.btnSessionRxAdd.Location = new System.Drawing.Point(313, 105);
            this.btnSessionRxAdd.Name = "btnSessionRxAdd";
            this.btnSessionRxAdd.Size = new System.Drawing.Size(57, 23);
            this.btnSessionRxAdd.TabIndex = 2;
            this.btnSessionRxAdd.Text = "Add";
            this.btnSessionRxAdd.UseVisualStyleBackColor = true;
            this.btnSessionRxAdd.Click += new System.EventHandler(this.btnSessionRxAdd_Click);
            // 
            // lvSessionRx
            // 
            this.lvSessionRx.AllowDrop = true;
            this.lvSessionRx.Location = new System.Drawing.Point(223, 17);
            this.lvSessionRx.Name = "lvSessionRx";
            this.lvSessionRx.Size = new System.Drawing.Size(210, 80);
            this.lvSessionRx.TabIndex = 1;
            this.lvSessionRx.UseCompatibleStateImageBehavior = false;
            this.lvSessionRx.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvSessionRx_DragDrop);
            this.lvSessionRx.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvSessionRx_DragEnter);
            // 
            // lvSessionTx
            // 
            this.lvSessionTx.AllowDrop = true;
            this.lvSessionTx.Location = new System.Drawing.Point(7, 17);
            this.lvSessionTx.Name = "lvSessionTx";
            this.lvSessionTx.Size = new System.Drawing.Size(210, 80);
            this.lvSessionTx.TabIndex = 0;
            this.lvSessionTx.UseCompatibleStateImageBehavior = false;
            this.lvSessionTx.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvSessionTx_DragDrop);
            this.lvSessionTx.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvSessionTx_DragEnter);
            // 
            // gbSessionGroup
            // 
            this.gbSessionGroup.Controls.Add(this.btnSessionGrpDisconnect);
            this.gbSessionGroup.Controls.Add(this.btnSessionGrpConnect);
            this.gbSessionGroup.Controls.Add(this.btnSessionGrpTxAdd);
            this.gbSessionGroup.Controls.Add(this.btnSessionGrpTxDel);
            this.gbSessionGroup.Controls.Add(this.btnSessionGrpRxDel);
            this.gbSessionGroup.Controls.Add(this.btnSessionGrpRxAdd);
            this.gbSessionGroup.Controls.Add(this.lbGroup);
            this.gbSessionGroup.Controls.Add(this.cbGroups);
            this.gbSessionGroup.Controls.Add(this.lvSessionRxGroup);
            this.gbSessionGroup.Controls.Add(this.lvSessionTxGroup);
            this.gbSessionGroup.Location = new System.Drawing.Point(232, 181);
            this.gbSessionGroup.Name = "gbSessionGroup";
            this.gbSessionGroup.Size = new System.Drawing.Size(440, 297);
            this.gbSessionGroup.TabIndex = 14;
            this.gbSessionGroup.TabStop = false;
            this.gbSessionGroup.Text = "Group Sessions";
            // 
            // btnSessionGrpDisconnect
            // 
            this.btnSessionGrpDisconnect.Location = new System.Drawing.Point(223, 268);
            this.btnSessionGrpDisconnect.Name = "btnSessionGrpDisconnect";
            this.btnSessionGrpDisconnect.Size = new System.Drawing.Size(80, 23);
            this.btnSessionGrpDisconnect.TabIndex = 12;
            this.btnSessionGrpDisconnect.Text = "Disconnect";
            this.btnSessionGrpDisconnect.UseVisualStyleBackColor = true;
            this.btnSessionGrpDisconnect.Click += new System.EventHandler(this.btnSessionGrpDisconnect_Click);
            // 
            // btnSessionGrpConnect
            // 
            this.btnSessionGrpConnect.Location = new System.Drawing.Point(137, 268);
            this.btnSessionGrpConnect.Name = "btnSessionGrpConnect";
            this.btnSessionGrpConnect.Size = new System.Drawing.Size(80, 23);
            this.btnSessionGrpConnect.TabIndex = 11;
            this.btnSessionGrpConnect.Text = "Connect";
            this.btnSessionGrpConnect.UseVisualStyleBackColor = true;
            this.btnSessionGrpConnect.Click += new System.EventHandler(this.btnSessionGrpConnect_Click);
            // 
            // btnSessionGrpTxAdd
            // 
            this.btnSessionGrpTxAdd.Location = new System.Drawing.Point(9, 268);
            this.btnSessionGrpTxAdd.Name = "btnSessionGrpTxAdd";
            this.btnSessionGrpTxAdd.Size = new System.Drawing.Size(57, 23);
            this.btnSessionGrpTxAdd.TabIndex = 10;
            this.btnSessionGrpTxAdd.Text = "Add";
            this.btnSessionGrpTxAdd.UseVisualStyleBackColor = true;
            this.btnSessionGrpTxAdd.Click += new System.EventHandler(this.btnSessionGrpTxAdd_Click);
            // 
            // btnSessionGrpTxDel
            // 
            this.btnSessionGrpTxDel.Location = new System.Drawing.Point(72, 268);
            this.btnSessionGrpTxDel.Name = "btnSessionGrpTxDel";
            this.btnSessionGrpTxDel.Size = new System.Drawing.Size(57, 23);
            this.btnSessionGrpTxDel.TabIndex = 9;
            this.btnSessionGrpTxDel.Text = "Delete";
            this.btnSessionGrpTxDel.UseVisualStyleBackColor = true;
            this.btnSessionGrpTxDel.Click += new System.EventHandler(this.btnSessionGrpTxDel_Click);
            // 
            // btnSessionGrpRxDel
            // 
            this.btnSessionGrpRxDel.Location = new System.Drawing.Point(376, 268);
            this.btnSessionGrpRxDel.Name = "btnSessionGrpRxDel";
            this.btnSessionGrpRxDel.Size = new System.Drawing.Size(57, 23);
            this.btnSessionGrpRxDel.TabIndex = 8;
            this.btnSessionGrpRxDel.Text = "Delete";
            this.btnSessionGrpRxDel.UseVisualStyleBackColor = true;
            this.btnSessionGrpRxDel.Click += new System.EventHandler(this.btnSessionGrpRxDel_Click);
            // 
            // btnSessionGrpRxAdd
            // 
            this.btnSessionGrpRxAdd.Location = new System.Drawing.Point(313, 268);
            this.btnSessionGrpRxAdd.Name = "btnSessionGrpRxAdd";
            this.btnSessionGrpRxAdd.Size = new System.Drawing.Size(57, 23);
            this.btnSessionGrpRxAdd.TabIndex = 7;
            this.btnSessionGrpRxAdd.Text = "Add";
            this.btnSessionGrpRxAdd.UseVisualStyleBackColor = true;
            this.btnSessionGrpRxAdd.Click += new System.EventHandler(this.btnSessionGrpRxAdd_Click);
            // 
            // lbGroup
            // 
            this.lbGroup.AutoSize = true;
            this.lbGroup.Location = new System.Drawing.Point(16, 28);
            this.lbGroup.Name = "lbGroup";
            this.lbGroup.Size = new System.Drawing.Size(49, 12);
            this.lbGroup.TabIndex = 4;
            this.lbGroup.Text = "Group #";
            // 
            // cbGroups
            // 
            this.cbGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGroups.FormattingEnabled = true;
            this.cbGroups.Location = new System.Drawing.Point(71, 23);
            this.cbGroups.Name = "cbGroups";
            this.cbGroups.Size = new System.Drawing.Size(90, 20);
            this.cbGroups.TabIndex = 3;
            this.cbGroups.SelectedIndexChanged += new System.EventHandler(this.cbGroups_SelectedIndexChanged);
            // 
            // lvSessionRxGroup
            // 
            this.lvSessionRxGroup.AllowDrop = true;
            this.lvSessionRxGroup.Location = new System.Drawing.Point(223, 46);
            this.lvSessionRxGroup.Name = "lvSessionRxGroup";
            this.lvSessionRxGroup.Size = new System.Drawing.Size(210, 216);
            this.lvSessionRxGroup.TabIndex = 2;
            this.lvSessionRxGroup.UseCompatibleStateImageBehavior = false;
            this.lvSessionRxGroup.SelectedIndexChanged += new System.EventHandler(this.lvSessionRxGroup_SelectedIndexChanged);
            this.lvSessionRxGroup.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvSessionRxGroup_DragDrop);
            this.lvSessionRxGroup.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvSessionRxGroup_DragEnter);
            // 
            // lvSessionTxGroup
            // 
            this.lvSessionTxGroup.AllowDrop = true;
            this.lvSessionTxGroup.Location = new System.Drawing.Point(8, 46);
            this.lvSessionTxGroup.Name = "lvSessionTxGroup";
            this.lvSessionTxGroup.Size = new System.Drawing.Size(209, 216);
            this.lvSessionTxGroup.TabIndex = 1;
            this.lvSessionTxGroup.UseCompatibleStateImageBehavior = false;
            this.lvSessionTxGroup.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvSessionTxGroup_ItemChecked);
            this.lvSessionTxGroup.SelectedIndexChanged += new System.EventHandler(this.lvSessionTxGroup_SelectedIndexChanged);
            this.lvSessionTxGroup.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvSessionTxGroup_DragDrop);
            this.lvSessionTxGroup.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvSessionTxGroup_DragEnter);
            // 
            // btnStatus
            // 
            this.btnStatus.Location = new System.Drawing.Point(784, 527);
            this.btnStatus.Name = "btnStatus";
            this.btnStatus.Size = new System.Drawing.Size(98, 23);
            this.btnStatus.TabIndex = 16;
            this.btnStatus.Text = "Status";
            this.btnStatus.UseVisualStyleBackColor = true;
            this.btnStatus.Click += new System.EventHandler(this.btnStatus_Click);
            // 
            // txtFirmware
            // 
            this.txtFirmware.Location = new System.Drawing.Point(526, 673);
            this.txtFirmware.Name = "txtFirmware";
            this.txtFirmware.ReadOnly = true;
            this.txtFirmware.Size = new System.Drawing.Size(118, 21);
            this.txtFirmware.TabIndex = 18;
            // 
            // lbFirmware
            // 
            this.lbFirmware.AutoSize = true;
            this.lbFirmware.Location = new System.Drawing.Point(524, 658);
            this.lbFirmware.Name = "lbFirmware";
            this.lbFirmware.Size = new System.Drawing.Size(58, 12);
            this.lbFirmware.TabIndex = 17;
            this.lbFirmware.Text = "Firmware";
            // 
            // btnUsers
            // 
            this.btnUsers.Location = new System.Drawing.Point(678, 669);
            this.btnUsers.Name = "btnUsers";
            this.btnUsers.Size = new System.Drawing.Size(98, 23);
            this.btnUsers.TabIndex = 19;
            this.btnUsers.Text = "Users";
            this.btnUsers.UseVisualStyleBackColor = true;
            this.btnUsers.Click += new System.EventHandler(this.btnUsers_Click);
            // 
            // lbDVIMode
            // 
            this.lbDVIMode.AutoSize = true;
            this.lbDVIMode.Location = new System.Drawing.Point(6, 53);
            this.lbDVIMode.Name = "lbDVIMode";
            this.lbDVIMode.Size = new System.Drawing.Size(60, 12);
            this.lbDVIMode.TabIndex = 20;
            this.lbDVIMode.Text = "DVI Mode";
            // 
            // chkDvi
            // 
            this.chkDvi.AutoSize = true;
            this.chkDvi.Location = new System.Drawing.Point(84, 52);
            this.chkDvi.Name = "chkDvi";
            this.chkDvi.Size = new System.Drawing.Size(46, 16);
            this.chkDvi.TabIndex = 21;
            this.chkDvi.Text = "Use";
            this.chkDvi.UseVisualStyleBackColor = true;
            // 
            // gbETC
            // 
            this.gbETC.Controls.Add(this.chkAudio);
            this.gbETC.Controls.Add(this.lbAudioUse);
            this.gbETC.Controls.Add(this.lbDVIMode);
            this.gbETC.Controls.Add(this.chkDvi);
            this.gbETC.Controls.Add(this.chkUsb);
            this.gbETC.Controls.Add(this.lbUSBUse);
            this.gbETC.Location = new System.Drawing.Point(524, 485);
            this.gbETC.Name = "gbETC";
            this.gbETC.Size = new System.Drawing.Size(141, 100);
            this.gbETC.TabIndex = 22;
            this.gbETC.TabStop = false;
            this.gbETC.Text = "ETC";
            // 
            // chkAudio
            // 
            this.chkAudio.AutoSize = true;
            this.chkAudio.Location = new System.Drawing.Point(84, 24);
            this.chkAudio.Name = "chkAudio";
            this.chkAudio.Size = new System.Drawing.Size(46, 16);
            this.chkAudio.TabIndex = 23;
            this.chkAudio.Text = "Use";
            this.chkAudio.UseVisualStyleBackColor = true;
            // 
            // lbAudioUse
            // 
            this.lbAudioUse.AutoSize = true;
            this.lbAudioUse.Location = new System.Drawing.Point(6, 25);
            this.lbAudioUse.Name = "lbAudioUse";
            this.lbAudioUse.Size = new System.Drawing.Size(63, 12);
            this.lbAudioUse.TabIndex = 23;
            this.lbAudioUse.Text = "Audio Use";
            // 
            // MainView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(896, 715);
            this.Controls.Add(this.gbETC);
            this.Controls.Add(this.btnUsers);
            this.Controls.Add(this.txtFirmware);
            this.Controls.Add(this.lbFirmware);
            this.Controls.Add(this.btnStatus);
            this.Controls.Add(this.gbSessionGroup);
            this.Controls.Add(this.gbSession);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnAllReboot);
            this.Controls.Add(this.btnReboot);
            this.Controls.Add(this.btnSetting);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.gbNetworkInfo);
            this.Controls.Add(this.lbSessions);
            this.Controls.Add(this.gbDeviceInfo);
            this.Controls.Add(this.lvRxDevices);
            this.Controls.Add(this.lbRxDevices);
            this.Controls.Add(this.lvTxDevices);
            this.Controls.Add(this.lbTxDevices);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(912, 753);
            this.Name = "MainView";
            this.Text = "LORRARIA MANGO";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainView_FormClosing);
            this.Load += new System.EventHandler(this.MainView_Load);
            this.gbDeviceInfo.ResumeLayout(false);
            this.gbDeviceInfo.PerformLayout();
            this.pnIGMPMode.ResumeLayout(false);
            this.pnIGMPMode.PerformLayout();
            this.pnOpMode.ResumeLayout(false);
            this.pnOpMode.PerformLayout();
            this.pnDeviceStatus.ResumeLayout(false);
            this.pnDeviceStatus.PerformLayout();
            this.gbNetworkInfo.ResumeLayout(false);
            this.gbNetworkInfo.PerformLayout();
            this.gbSession.ResumeLayout(false);
            this.gbSessionGroup.ResumeLayout(false);
            this.gbSessionGroup.PerformLayout();
            this.gbETC.ResumeLayout(false);
            this.gbETC.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbTxDevices;
        private System.Windows.Forms.ListView lvTxDevices;
        private System.Windows.Forms.Label lbRxDevices;
        private System.Windows.Forms.ListView lvRxDevices;
        private System.Windows.Forms.GroupBox gbDeviceInfo;
        private System.Windows.Forms.RadioButton rbDevStatusOn;
        private System.Windows.Forms.Label lbDeviceStatus;
        private System.Windows.Forms.TextBox txtDeviceName;
        private System.Windows.Forms.Label lbDeviceName;
        private System.Windows.Forms.TextBox txtDeviceID;
        private System.Windows.Forms.Label lbDeviceID;
        private System.Windows.Forms.Label lbSessions;
        private System.Windows.Forms.RadioButton rbDevStatusOff;
        private System.Windows.Forms.Label lbQP;
        private System.Windows.Forms.Label lbUSBUse;
        private System.Windows.Forms.CheckBox chkUsb;
        private System.Windows.Forms.Label lbOPMode;
        private System.Windows.Forms.TextBox txtGOP;
        private System.Windows.Forms.Label lbGOP;
        private System.Windows.Forms.TextBox txtQP;
        private System.Windows.Forms.GroupBox gbNetworkInfo;
        private System.Windows.Forms.TextBox txtGwIp;
        private System.Windows.Forms.TextBox txtDIp;
        private System.Windows.Forms.TextBox txtIp;
        private System.Windows.Forms.Label lbGwIp;
        private System.Windows.Forms.Label lbDestIp;
        private System.Windows.Forms.Label lbIp;
        private System.Windows.Forms.TextBox txtMac;
        private System.Windows.Forms.Label lbMac;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.Button btnReboot;
        private System.Windows.Forms.Button btnAllReboot;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.GroupBox gbSession;
        private System.Windows.Forms.Button btnSessionRxDel;
        private System.Windows.Forms.Button btnSessionRxAdd;
        private System.Windows.Forms.ListView lvSessionRx;
        private System.Windows.Forms.ListView lvSessionTx;
        private System.Windows.Forms.Button btnSessionTxDel;
        private System.Windows.Forms.GroupBox gbSessionGroup;
        private System.Windows.Forms.Label lbGroup;
        private System.Windows.Forms.ComboBox cbGroups;
        private System.Windows.Forms.ListView lvSessionRxGroup;
        private System.Windows.Forms.ListView lvSessionTxGroup;
        private System.Windows.Forms.Button btnSessionConnect;
        private System.Windows.Forms.Button btnSessionTxAdd;
        private System.Windows.Forms.Button btnSessionGrpConnect;
        private System.Windows.Forms.Button btnSessionGrpTxAdd;
        private System.Windows.Forms.Button btnSessionGrpTxDel;
        private System.Windows.Forms.Button btnSessionGrpRxDel;
        private System.Windows.Forms.Button btnSessionGrpRxAdd;
        private System.Windows.Forms.Button btnStatus;
        private System.Windows.Forms.TextBox txtDPort;
        private System.Windows.Forms.Label lbDPort;
        private System.Windows.Forms.TextBox txtSPort;
        private System.Windows.Forms.Label lbSPort;
        private System.Windows.Forms.Label lbIgmpIp;
        private System.Windows.Forms.TextBox txtFirmware;
        private System.Windows.Forms.Label lbFirmware;
        private System.Windows.Forms.RadioButton rbOpModeManual;
        private System.Windows.Forms.RadioButton rbOpModeAuto;
        private System.Windows.Forms.Panel pnDeviceStatus;
        private System.Windows.Forms.Panel pnOpMode;
        private System.Windows.Forms.Panel pnIGMPMode;
        private System.Windows.Forms.RadioButton rbIGMPModeOff;
        private System.Windows.Forms.RadioButton rbIGMPModeOn;
        private System.Windows.Forms.Label lbIGMPMode;
        private System.Windows.Forms.Button btnSessionGrpDisconnect;
        private System.Windows.Forms.Button btnUsers;
        private System.Windows.Forms.ComboBox cbShaping;
        private System.Windows.Forms.Label lbShaping;
        private System.Windows.Forms.ComboBox cbGroupsSetting;
        private System.Windows.Forms.Label lbDVIMode;
        private System.Windows.Forms.CheckBox chkDvi;
        private System.Windows.Forms.GroupBox gbETC;
        private System.Windows.Forms.CheckBox chkAudio;
        private System.Windows.Forms.Label lbAudioUse;
    }
}
