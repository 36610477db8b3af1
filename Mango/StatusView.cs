/*
 * Lists each session's transmit and receive devices in two side-by-side list views, one row per
 * device showing its MAC, its name and a status icon. The form is handed its controller and model
 * through setter calls, and the model must be set before the window loads, because the Load
 * handler fills both lists from it. updateSessions rebuilds both lists from the model's sessions.
 * It runs once on load and can also be called from other threads, in which case it goes through
 * Invoke to reach the UI thread.
 */
namespace Mango
{
    using MangoMVC.Controller;
    using MangoMVC.Model;
    using MangoMVC.View;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class StatusView : Form, IStatusView, IMangoView
    {
        private IContainer components;
        private IMangoController controller;
        private IMangoModel mangoModel;
        private ListView lvStatusTxDevices;
        private ListView lvStatusRxDevices;
        private Label lbStatusTx;
        private Label lbStatusRx;
        private GroupBox groupBox1;

        public StatusView()
        {
            this.InitializeComponent();
        }
        
        public void setController(IMangoController cont)
        {
            this.controller = cont;
        }
        
        /// <summary>
        /// Stores the model that updateSessions reads from. It must be called before the form's
        /// Load event fires.
        /// </summary>
        public void setModel(IMangoModel model)
        {
            this.mangoModel = model;
        }
        
        public void updateSessions(IMangoModel sender, ModelEventArgs e)
        {
            // A closed window stays attached to the model, which has no detach; it has no handle
            // left to Invoke on, so it takes no more updates.
            if (this.IsDisposed)
                return;

            // Reads sessions from the stored model, not from sender, and the cast only succeeds
            // when that model is a MangoModel.
            var data = (mangoModel as MangoModel).sessions;

            if (this.lvStatusTxDevices.InvokeRequired)
            {
                ModelHandler<IMangoModel> actions = new ModelHandler<IMangoModel>(updateSessions);
                // Invoke is synchronous, so the whole method runs again on the UI thread before
                // this call returns.
                Invoke(actions, new object[] { sender, e });
            }
            else
            {
                lvStatusTxDevices.Items.Clear();
            }

            if (this.lvStatusRxDevices.InvokeRequired)
            {
                ModelHandler<IMangoModel> actions = new ModelHandler<IMangoModel>(updateSessions);
                Invoke(actions, new object[] { sender, e });
            }
            else
            {
                lvStatusRxDevices.Items.Clear();
            }

            // Each session adds one row to each list, so in a pass on the UI thread, row i of both
            // lists comes from the same session.
            foreach (Session item in data)
            {
                Device txDevice = item.txDevice;
                Device rxDevice = item.rxDevice;
                // deviceStatus picks the row's icon from the image list set on load, where op_on
                // is added before op_off.
                ListViewItem device = new ListViewItem(txDevice.mac.ToString(), txDevice.deviceStatus);
                device.SubItems.Add(txDevice.deviceName);

                if (this.lvStatusTxDevices.InvokeRequired)
                {
                    ModelHandler<IMangoModel> actions = new ModelHandler<IMangoModel>(updateSessions);
                    Invoke(actions, new object[] { sender, e });
                }
                else
                {
                    lvStatusTxDevices.Items.Add(device);
                }
                
                device = new ListViewItem(rxDevice.mac.ToString(), rxDevice.deviceStatus);
                device.SubItems.Add(rxDevice.deviceName);

                if (this.lvStatusRxDevices.InvokeRequired)
                {
                    ModelHandler<IMangoModel> actions = new ModelHandler<IMangoModel>(updateSessions);
                    Invoke(actions, new object[] { sender, e });
                }
                else
                {
                    lvStatusRxDevices.Items.Add(device);
                }
            }
        }
        
        /// <summary>
        /// Builds the columns and the icons before the first fill, so the rows added by
        /// updateSessions get their MAC and Name columns and their icons.
        /// </summary>
        private void StatusView_Load(object sender, EventArgs e)
        {
            // One image list is shared by both views, so the status icons match in each.
            ImageList imgList = new ImageList();
            imgList.Images.Add(Mango.Properties.Resources.op_on);
            imgList.Images.Add(Mango.Properties.Resources.op_off);
            lvStatusTxDevices.View = System.Windows.Forms.View.Details;
            lvStatusTxDevices.Columns.Add("MAC", 110, HorizontalAlignment.Center);
            lvStatusTxDevices.Columns.Add("Name", 140, HorizontalAlignment.Center);
            lvStatusTxDevices.SmallImageList = imgList;

            lvStatusRxDevices.View = System.Windows.Forms.View.Details;
            lvStatusRxDevices.Columns.Add("MAC", 110, HorizontalAlignment.Center);
            lvStatusRxDevices.Columns.Add("Name", 140, HorizontalAlignment.Center);
            lvStatusRxDevices.SmallImageList = imgList;

            // Fills both lists once with the current sessions, passing empty event args.
            updateSessions(this.mangoModel, new ModelEventArgs());
        }
        
        /// <summary>
        /// Disposes the designer component container on explicit disposal, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Lays out two 250-pixel-wide lists side by side in a group box on a fixed-size,
        /// non-maximizable window, and wires the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StatusView));
            this.lvStatusTxDevices = new ListView();
            this.lvStatusRxDevices = new ListView();
            this.lbStatusTx = new Label();
            this.lbStatusRx = new Label();
            this.groupBox1 = new GroupBox();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.lvStatusTxDevices.Location = new Point(6, 36);
            this.lvStatusTxDevices.Name = "lvStatusTxDevices";
            this.lvStatusTxDevices.Size = new Size(250, 460);
            this.lvStatusTxDevices.TabIndex = 0;
            this.lvStatusTxDevices.UseCompatibleStateImageBehavior = false;
            this.lvStatusRxDevices.Location = new Point(262, 36);
            this.lvStatusRxDevices.Name = "lvStatusRxDevices";
            this.lvStatusRxDevices.Size = new Size(250, 460);
            this.lvStatusRxDevices.TabIndex = 1;
            this.lvStatusRxDevices.UseCompatibleStateImageBehavior = false;
            this.lbStatusTx.AutoSize = true;
            this.lbStatusTx.Location = new Point(7, 18);
            this.lbStatusTx.Name = "lbStatusTx";
            this.lbStatusTx.Size = new Size(69, 12);
            this.lbStatusTx.TabIndex = 2;
            this.lbStatusTx.Text = "Tx Devices";
            this.lbStatusRx.AutoSize = true;
            this.lbStatusRx.Location = new Point(260, 17);
            this.lbStatusRx.Name = "lbStatusRx";
            this.lbStatusRx.Size = new Size(69, 12);
            this.lbStatusRx.TabIndex = 3;
            this.lbStatusRx.Text = "Rx Devices";
            this.groupBox1.Controls.Add(this.lvStatusTxDevices);
            this.groupBox1.Controls.Add(this.lbStatusRx);
            this.groupBox1.Controls.Add(this.lvStatusRxDevices);
            this.groupBox1.Controls.Add(this.lbStatusTx);
            this.groupBox1.Location = new Point(6, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(518, 502);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "1:1 Session";
            base.AutoScaleDimensions = new SizeF(7f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(531, 521);
            base.Controls.Add(this.groupBox1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = resources.GetObject("$this.Icon") as Icon;
            base.MaximizeBox = false;
            base.Name = "StatusView";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Session Status";
            base.Load += new EventHandler(this.StatusView_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
