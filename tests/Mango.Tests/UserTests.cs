/*
 * Drives UserManageView as a person would: open builds the window on this test's model with its
 * updateUsers handler attached, enter fills txtID and txtPassword and clicks a named button, and
 * listed reads lbUsers. Each test checks both the model's users and the listed IDs. A new model
 * starts with the single user mango, and the last test checks the model's refusals directly.
 */
using System.Linq;
using System.Windows.Forms;
using MangoMVC.Model;
using Xunit;

namespace Mango.Tests
{
    public class UserTests : TestBase
    {
        private readonly MangoModel model = new MangoModel();

        /// <summary>
        /// Opens the Users window as MainView.btnUsers_Click does, without waiting on it.
        /// </summary>
        private UserManageView open()
        {
            // Show rather than ShowDialog, so the test keeps running while the window is open.
            UserManageView uv = new UserManageView(null, model);
            model.attachUserHandler(uv.updateUsers);
            uv.Show();
            return uv;
        }

        private static void enter(UserManageView uv, string id, string password, string button)
        {
            Find<TextBox>(uv, "txtID").Text = id;
            Find<TextBox>(uv, "txtPassword").Text = password;
            Find<Button>(uv, button).PerformClick();
        }

        private static string[] listed(UserManageView uv)
        {
            return Find<ListBox>(uv, "lbUsers").Items.Cast<string>().ToArray();
        }

        [Fact]
        public void AddModifyAndDeleteChangeTheUsersAndTheList()
        {
            UserManageView uv = open();
            ListBox list = Find<ListBox>(uv, "lbUsers");
            Assert.Equal(new[] { "mango" }, listed(uv));

            enter(uv, "alice", "pw1", "btnAdd");
            Assert.True(model.isLogin("alice", "pw1"));
            Assert.Equal(new[] { "mango", "alice" }, listed(uv));

            // Selecting an entry fills txtID, and btnModify then replaces the selected user, so
            // alice becomes bob with the new password.
            list.SelectedItem = "alice";
            Assert.Equal("alice", Find<TextBox>(uv, "txtID").Text);
            enter(uv, "bob", "pw2", "btnModify");
            Assert.True(model.isLogin("bob", "pw2"));
            Assert.False(model.isLogin("alice", "pw1"));
            Assert.Equal(new[] { "mango", "bob" }, listed(uv));

            list.SelectedItem = "bob";
            Find<Button>(uv, "btnDelete").PerformClick();
            Assert.Equal(new[] { "mango" }, model.users.Select(u => u.ID));
            Assert.Equal(new[] { "mango" }, listed(uv));
            uv.Close();
        }

        [Fact]
        public void AddingAnExistingIdOrModifyingWithNoUserPickedShowsANotice()
        {
            UserManageView uv = open();
            int notices = 0;
            // Every 100 ms, a timer closes any visible form titled Notice and counts it. The count
            // is already 1 when enter returns, so the notice was shown and closed within the
            // click.
            using (WhenShown(f => f.Text == "Notice", f => { notices++; f.Close(); }))
            {
                enter(uv, "mango", "other", "btnAdd");
                Assert.Equal(1, notices);
                // The refused add leaves the existing user's password and the user count
                // unchanged.
                Assert.True(model.isLogin("mango", "changeme"));
                Assert.Single(model.users);

                // No list entry is selected here, so the modify is refused with a notice and the
                // list stays as it was.
                enter(uv, "carol", "pw3", "btnModify");
                Assert.Equal(2, notices);
                Assert.Equal(new[] { "mango" }, listed(uv));
            }
            uv.Close();
        }

        [Fact]
        public void AddingAUserAfterUsersWasOpenedAndClosedTwiceDoesNotThrow()
        {
            // Each pass opens the window modally, attaching its updateUsers handler, and the timer
            // closes it. Adding a user on a third window must then neither throw nor miss the new
            // ID in its list.
            for (int i = 0; i < 2; i++)
            {
                UserManageView uv = new UserManageView(null, model);
                model.attachUserHandler(uv.updateUsers);
                using (WhenShown(f => f == uv, f => f.Close()))
                {
                    uv.ShowDialog();
                }
            }

            UserManageView last = open();
            enter(last, "dave", "pw4", "btnAdd");
            Assert.Contains("dave", listed(last));
            last.Close();
        }

        [Fact]
        public void ModelRefusesTakenAndUnknownIds()
        {
            model.attachUserHandler((s, e) => { });
            model.addUser("alice", "pw1");

            // Renaming to an ID that is already taken is refused, and unknown IDs are refused for
            // both modify and delete. The user order stays mango, alice.
            Assert.False(model.modifyUser("alice", "mango", "x"));
            Assert.True(model.isLogin("alice", "pw1"));
            Assert.False(model.modifyUser("nobody", "zed", "x"));
            Assert.False(model.delUser("nobody"));
            Assert.Equal(new[] { "mango", "alice" }, model.users.Select(u => u.ID));
        }
    }
}
