/*
 * Checks log-in and per-user page rights through the shared App fixture, leaving it logged in as
 * admin for the tests after.
 */
using System.Linq;
using System.Windows.Forms;
using IniFile;
using Xunit;

namespace IPH400.Tests
{
    [Collection("app")]
    public class StartTests
    {
        readonly App app;

        public StartTests(App app)
        {
            this.app = app;
        }

        [Fact]
        public void LogInRefusesAWrongPasswordAndAShortEntry()
        {
            // A wrong password gives LoginForm3 and a three-letter user name LoginForm4; neither
            // returns OK nor replaces admin as the current user.
            var wrong = app.LogIn("admin", "admin2");
            Assert.NotEqual(DialogResult.OK, wrong.Result);
            Assert.Equal(new[] { App.Text("LoginForm3") }, wrong.Messages);
            var tooShort = app.LogIn("adm", "admin");
            Assert.NotEqual(DialogResult.OK, tooShort.Result);
            Assert.Equal(new[] { App.Text("LoginForm4") }, tooShort.Messages);
            Assert.Equal("admin", Program.Security.UserName);
        }

        /// <summary>
        /// A user with rights 2 (video view) and 6 (system logs) only.
        /// </summary>
        [Fact]
        public void AUserSeesOnlyThePagesOfTheirRights()
        {
            IniFileHelper users = new IniFileHelper(App.Dir + @"config\User.ini");
            // Each stored value passes the user name to GetEncryptValue.
            users.SetValue("viewer", "PSW", Program.GetEncryptValue("viewer", "view1"));
            users.SetValue("viewer", "LEVEL", Program.GetEncryptValue("viewer", "2"));
            // Characters 2 and 6 of the rights string are 1, matching the two pages expected
            // below.
            users.SetValue("viewer", "Right", Program.GetEncryptValue("viewer", "010001000000"));
            try
            {
                Assert.Equal(DialogResult.OK, app.LogIn("viewer", "view1").Result);
                Assert.Equal(2, Program.Security.level);
                Assert.Equal(new[] { "VIDEO VIEW", "SYSTEM LOGS" }, app.PagesOfANewMainWindow());
            }
            finally
            {
                // Logs back in as admin so later tests keep full rights.
                app.LogIn("admin", "admin");
            }
        }
    }
}
