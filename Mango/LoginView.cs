/*
 * Shows a login form that checks the entered ID and password against the model, then either lets
 * the program go on or shuts it down. A successful login sets exitFlag and closes the form, so the
 * FormClosing handler leaves the application running. The close button, and any other close, first
 * calls the controller's applicationExit when its runtime type is exactly MainController or
 * MangoUController, and then calls Application.Exit. exitFlag is the only state these handlers
 * share, and it keeps that shutdown from running twice.
 */
namespace Mango
{
    using MangoMVC.Controller;
    using MangoMVC.Model;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Closing this form without a successful login ends the whole application.
    /// </summary>
    public class LoginView : Form
    {
        private IContainer components;
        private IMangoController controller;
        private IMangoModel mangoModel;
        /// <summary>
        /// True once a close is intended, so FormClosing skips its own shutdown.
        /// </summary>
        private bool exitFlag;
        private Label lbID;
        private Label lbPassword;
        private Button btnLogin;
        private Button btnClose;
        private TextBox txtID;
        private TextBox txtPassword;
        
        /// <summary>
        /// Neither argument is checked for null; a null controller makes both exit paths throw when
        /// they call GetType.
        /// </summary>
        public LoginView(IMangoController con, IMangoModel model)
        {
            this.InitializeComponent();
            this.controller = con;
            this.mangoModel = model;
        }

        private void LoginView_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(!exitFlag)
            {
                // Set first, because Application.Exit raises FormClosing on this form again.
                exitFlag = true;
                // This is an exact type match, so a subclass of either controller skips its
                // applicationExit.
                if(this.controller.GetType() == typeof(MainController))
                {
                    (this.controller as MainController).applicationExit();
                }
                // Only one of these two checks can match, because a runtime type equals just one
                // of them; any other controller type skips straight to Application.Exit.
                if(this.controller.GetType() == typeof(MangoUController))
                {
                    (this.controller as MangoUController).applicationExit();
                }
                
                Application.Exit();
            }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // The model must be a MangoModel, or the cast is null and this line throws.
            if((this.mangoModel as MangoModel).isLogin(txtID.Text, txtPassword.Text))
            {
                // Set before Close so FormClosing leaves the app running.
                exitFlag = true;
                this.Close();
            }
            else
            {
                // On failure the form stays open and both fields keep their text, so the user can
                // try again.
                MessageBox.Show("Login Failed", "Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Set first, because Application.Exit closes this form and raises FormClosing again.
            exitFlag = true;
            if(this.controller.GetType() == typeof(MainController))
            {
                (this.controller as MainController).applicationExit();
            }
            if(this.controller.GetType() == typeof(MangoUController))
            {
                (this.controller as MangoUController).applicationExit();
            }
            
            Application.Exit();
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both text boxes accept at most 25 characters, and the password box shows '*' for each
        /// one.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LoginView));
            this.lbID = new Label();
            this.lbPassword = new Label();
            this.txtID = new TextBox();
            this.txtPassword = new TextBox();
            this.btnLogin = new Button();
            this.btnClose = new Button();
            base.SuspendLayout();
            this.lbID.AutoSize = true;
            this.lbID.Location = new Point(22, 28);
            this.lbID.Name = "lbID";
            this.lbID.Size = new Size(53, 12);
            this.lbID.TabIndex = 0;
            this.lbID.Text = "아이디 : ";
            this.lbPassword.AutoSize = true;
            this.lbPassword.Location = new Point(22, 67);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new Size(65, 12);
            this.lbPassword.TabIndex = 1;
            this.lbPassword.Text = "비밀번호 : ";
            this.txtID.Location = new Point(92, 25);
            this.txtID.MaxLength = 25;
            this.txtID.Name = "txtID";
            this.txtID.Size = new Size(204, 21);
            this.txtID.TabIndex = 2;
            this.txtPassword.Location = new Point(92, 64);
            this.txtPassword.MaxLength = 25;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(204, 21);
            this.txtPassword.TabIndex = 3;
            this.btnLogin.Location = new Point(24, 114);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new Size(119, 23);
            this.btnLogin.TabIndex = 4;
            this.btnLogin.Text = "로그인";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            this.btnClose.Location = new Point(177, 114);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(119, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "닫기";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            base.AutoScaleDimensions = new SizeF(7f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            base.ClientSize = new Size(318, 148);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.btnLogin);
            base.Controls.Add(this.txtPassword);
            base.Controls.Add(this.txtID);
            base.Controls.Add(this.lbPassword);
            base.Controls.Add(this.lbID);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = resources.GetObject("$this.Icon") as Icon;
            base.MaximizeBox = false;
            base.Name = "LoginView";
            this.Text = "Login In";
            base.FormClosing += new FormClosingEventHandler(this.LoginView_FormClosing);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
