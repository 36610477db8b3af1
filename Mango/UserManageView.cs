/*
 * A WinForms dialog that lists the model's user IDs and turns the Add, Modify and Delete buttons
 * into calls on the model, showing a notice box when a call returns false. The list is filled by
 * updateUsers on Load and again each time updateUsers is called, moving to the UI thread through
 * Invoke when needed. Selecting an entry copies its ID into the ID box; Modify and Delete act on
 * the selected entry rather than on that box. All four model accesses cast the IMangoModel to
 * MangoModel, so the dialog expects a MangoModel.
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

    /// <summary>
    /// Lists the login users and adds, modifies and deletes them through the model.
    /// </summary>
    public class UserManageView : Form, IUserManageView
    {
        private IContainer components;
        private IMangoController controller;
        private IMangoModel mangoModel;
        private ListBox lbUsers;
        private Label lbID;
        private Label lbPassword;
        private TextBox txtID;
        private TextBox txtPassword;
        private Button btnAdd;
        private Button btnModify;
        private Button btnDelete;

        public UserManageView(IMangoController con, IMangoModel model)
        {
            this.InitializeComponent();
            this.controller = con;
            this.mangoModel = model;
        }

        public void setController(IMangoController cont)
        {
            this.controller = cont;
        }

        public void setModel(IMangoModel model)
        {
            this.mangoModel = model;
        }

        /// <summary>
        /// Rebuilds the user ID list from the model.
        /// </summary>
        public void updateUsers(IMangoModel sender, ModelEventArgs e)
        {
            // When called off the thread that owns the list box, this runs the same method again
            // on the UI thread with the same arguments; Invoke waits until it has run.
            if (this.lbUsers.InvokeRequired)
            {
                ModelHandler<IMangoModel> actions = new ModelHandler<IMangoModel>(updateUsers);
                Invoke(actions, new object[] { sender, e });
            }
            else
            {
                // The list is cleared and refilled from the model's users rather than from the
                // event arguments, so it follows the model's order; sender and e are not read.
                lbUsers.Items.Clear();
                foreach (User user in (this.mangoModel as MangoModel).users)
                {
                    lbUsers.Items.Add(user.ID);
                }
            }
        }

        private void messageNotice(string msg)
        {
            MessageBox.Show(msg, "Notice", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void UserManageView_Load(object sender, EventArgs e)
        {
            // Load fills the list once when the dialog opens, before any notification has arrived.
            updateUsers(this.mangoModel, new ModelEventArgs());
        }

        private void lbUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbUsers.SelectedItem != null)
            {
                // Only the ID is copied; the password box keeps whatever was typed last.
                txtID.Text = lbUsers.SelectedItem as string;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The list is not refreshed here; only updateUsers rebuilds it.
            if (!(this.mangoModel as MangoModel).addUser(txtID.Text, txtPassword.Text))
            {
                messageNotice("User Add Fail");
            }
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            if (lbUsers.SelectedItem == null)
            {
                messageNotice("Please Select User");
                return;
            }

            // The old ID comes from the selection and the new ID and password from the boxes, so a
            // rename is: select, edit the ID box, press Modify.
            if (!(this.mangoModel as MangoModel).modifyUser(lbUsers.SelectedItem as string, txtID.Text, txtPassword.Text))
            {
                messageNotice("User Modify Fail");
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lbUsers.SelectedItem == null)
            {
                messageNotice("Please Select User");
                return;
            }

            // The selected ID is deleted even if the ID box holds a different one.
            if (!(this.mangoModel as MangoModel).delUser(lbUsers.SelectedItem as string))
            {
                messageNotice("User Delete Fail");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbUsers = new ListBox();
            this.lbID = new Label();
            this.lbPassword = new Label();
            this.txtID = new TextBox();
            this.txtPassword = new TextBox();
            this.btnAdd = new Button();
            this.btnModify = new Button();
            this.btnDelete = new Button();
            base.SuspendLayout();
            this.lbUsers.ItemHeight = 12;
            this.lbUsers.Location = new Point(12, 12);
            this.lbUsers.Name = "lbUsers";
            this.lbUsers.Size = new Size(140, 148);
            this.lbUsers.TabIndex = 0;
            this.lbUsers.SelectedIndexChanged += new EventHandler(this.lbUsers_SelectedIndexChanged);
            this.lbID.AutoSize = true;
            this.lbID.Location = new Point(164, 16);
            this.lbID.Name = "lbID";
            this.lbID.Size = new Size(53, 12);
            this.lbID.TabIndex = 1;
            this.lbID.Text = "ID : ";
            this.txtID.Location = new Point(164, 32);
            this.txtID.MaxLength = 25;
            this.txtID.Name = "txtID";
            this.txtID.Size = new Size(160, 21);
            this.txtID.TabIndex = 2;
            this.lbPassword.AutoSize = true;
            this.lbPassword.Location = new Point(164, 62);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new Size(65, 12);
            this.lbPassword.TabIndex = 3;
            this.lbPassword.Text = "Password : ";
            this.txtPassword.Location = new Point(164, 78);
            this.txtPassword.MaxLength = 25;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(160, 21);
            this.txtPassword.TabIndex = 4;
            this.btnAdd.Location = new Point(164, 134);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(50, 23);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnModify.Location = new Point(219, 134);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new Size(50, 23);
            this.btnModify.TabIndex = 6;
            this.btnModify.Text = "Modify";
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new EventHandler(this.btnModify_Click);
            this.btnDelete.Location = new Point(274, 134);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(50, 23);
            this.btnDelete.TabIndex = 7;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            base.AutoScaleDimensions = new SizeF(7f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(336, 172);
            base.Controls.Add(this.btnDelete);
            base.Controls.Add(this.btnModify);
            base.Controls.Add(this.btnAdd);
            base.Controls.Add(this.txtPassword);
            base.Controls.Add(this.lbPassword);
            base.Controls.Add(this.txtID);
            base.Controls.Add(this.lbID);
            base.Controls.Add(this.lbUsers);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.Name = "UserManageView";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Users";
            base.Load += new EventHandler(this.UserManageView_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
