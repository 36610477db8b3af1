/*
 * Tests for the login dialog and the user file. ShowLoggedIn fills in and clicks the LoginView
 * that opens when a MainView is shown; the other tests check what a wrong password, closing the
 * dialog, saving users and an unreadable file do to the model and to the file. Every fresh model
 * is expected to accept the default user mango with the password changeme. MainViewTests reuses
 * ShowLoggedIn to get past the dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MangoMVC.Controller;
using MangoMVC.Model;
using Xunit;

namespace Mango.Tests
{
    public class LoginTests : TestBase
    {
        /// <summary>
        /// Shows the main window as Program.Main joins it; the login dialog opens over it and is
        /// answered with each password in turn, closing each notice it raises.
        /// </summary>
        public static int ShowLoggedIn(MainView view, params string[] passwords)
        {
            // waiting stops the dialog from being filled again while an attempt is pending. A
            // notice from a wrong password clears it, so the next password is tried.
            int attempt = 0, notices = 0;
            bool waiting = false;
            using (WhenShown(f => f.Text == "Notice" || f is LoginView, f =>
            {
                if (f.Text == "Notice")
                {
                    notices++;
                    waiting = false;
                    f.Close();
                }
                else if (!waiting && attempt < passwords.Length)
                {
                    waiting = true;
                    Find<TextBox>(f, "txtID").Text = "mango";
                    Find<TextBox>(f, "txtPassword").Text = passwords[attempt++];
                    Button login = Find<Button>(f, "btnLogin");
                    // BeginInvoke runs the click after this callback returns rather than inside
                    // it.
                    f.BeginInvoke(new Action(login.PerformClick));
                }
            }))
            {
                // Show raises Load, which opens the login dialog. The using block keeps the
                // callback registered for that whole time.
                view.Show();
            }
            return notices;
        }

        [Fact]
        public void LoginDialogRefusesAWrongPasswordThenLetsTheDefaultUserIn()
        {
            MainView view = new MainView();
            new MainController(view, new MangoModel());

            int notices = ShowLoggedIn(view, "wrong", "changeme");

            // Exactly one notice: the one from the "wrong" attempt.
            Assert.Equal(1, notices);
            Assert.DoesNotContain(Application.OpenForms.OfType<LoginView>(), f => f.Visible);
            Assert.True(view.Visible);
            view.Close();
        }

        [Fact]
        public void ClosingTheLoginDialogEndsTheControllerAndSavesTheUsers()
        {
            MainView view = new MainView();
            MainController controller = new MainController(view, new MangoModel());
            LoginView login = new LoginView(controller, new MangoModel());
            login.Show();

            // Closing the dialog must end the controller. The test checks this by the saved user
            // file and by being able to bind the program's port below.
            login.Close();

            Assert.True(login.IsDisposed);
            Assert.True(File.Exists(MangoModel.USER_FILE));
            new System.Net.Sockets.UdpClient(MSGCONSTANTS.SERVERPORT).Close();
        }

        [Fact]
        public void SavedUsersAreEncryptedAndLogInWithANewModel()
        {
            MangoModel model = new MangoModel();
            model.attachUserHandler((s, e) => { });
            model.addUser("alice", "pw1");
            model.saveUsersInfo();

            // The saved file must not hold the user name as readable ASCII.
            Assert.DoesNotContain("alice", Encoding.ASCII.GetString(File.ReadAllBytes(MangoModel.USER_FILE)));
            MangoModel next = new MangoModel();
            Assert.True(next.isLogin("alice", "pw1"));
            Assert.True(next.isLogin("mango", "changeme"));
        }

        [Fact]
        public void AnUnreadableUserFileFallsBackToTheDefaultUser()
        {
            // Sixteen bytes that the model cannot read as its user file.
            File.WriteAllBytes(MangoModel.USER_FILE, Encoding.ASCII.GetBytes("not a DES file!!"));

            MangoModel model = new MangoModel();

            Assert.Single(model.users);
            Assert.True(model.isLogin("mango", "changeme"));
        }
    }
}
