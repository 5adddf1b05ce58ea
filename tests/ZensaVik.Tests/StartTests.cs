/*
 * Drives the app through a Session with text commands such as "show", "tap", "pick" and "back",
 * and checks the screen text each command returns, covering sign-in, the roles menu, About, LogOut
 * and leaving the app. Each test builds its own Session inside a using, so no state carries over
 * between tests. Besides the screen text, the tests read Phone.App.Properties for the values
 * stored at sign-in, and Phone.Said for what the phone was told to do, such as quit or open.
 */
using Xunit;

namespace ZensaVik.Tests
{
    /// <summary>The sign-in screen, signing in, the menu, About, LogOut and back.</summary>
    public class StartTests
    {
        [Fact]
        public void SignInScreenShowsTheYearsAndTextsOfTheServer()
        {
            using var app = new Session();
            var screen = app.Do("show");
            // A picker renders as its name, then the chosen item in angle brackets, then "of" and
            // its items joined by " | "; a button renders in parentheses as name and caption.
            Assert.Contains("AY_Picker: <2026-27> of 2026-27 | 2025-26", screen);
            Assert.Contains("Header_Text_One: ZensaVik Public School", screen);
            Assert.Contains("(LogOn: LOG IN)", screen);
        }

        [Fact]
        public void SigningInStoresTheSessionAndOpensTheRolesMenu()
        {
            using var app = new Session();
            // The older year is picked before signing in, so the welcome text must carry
            // "(2025-26)" and the stored AY_ID must follow it; the expected 1L means the id is
            // held as a long, and a boxed int 1 would not be equal.
            app.Do("pick AY_Picker 2025-26");
            var screen = app.SignIn("ravi", "ravi@123");
            Assert.Contains("Welcome: Welcome ravi!! (2025-26)", screen);
            Assert.Contains("Student's Diary", screen);
            // The student menu has Online Class Room, so its absence here shows the menu follows
            // the stored Parent role.
            Assert.DoesNotContain("Online Class Room", screen);
            Assert.Contains("Welcome, parent!", screen);
            Assert.Equal("Parent", app.Phone.App.Properties["Role_Name"]);
            Assert.Equal(1L, app.Phone.App.Properties["AY_ID"]);
        }

        [Fact]
        public void ThePasswordGoesInTheBodyNotInTheUrl()
        {
            using var app = new Session();
            // Watch is opened before the sign-in, so that call's URL must be among those checked
            // below.
            using var requests = Session.Watch();
            Assert.Contains("Welcome asha!!", app.SignIn("asha", "asha@123"));
            Assert.Contains(requests, url => url.Contains("GetUserDetails"));
            Assert.DoesNotContain(requests, url => url.Contains("Password="));
        }

        [Fact]
        public void OfflineTheSignInScreenSaysSoAndStays()
        {
            using var app = new Session();
            app.Offline();
            var screen = app.SignIn("asha", "asha@123");
            Assert.Contains("ErrorMessage: Dear User, please check your internet connection!", screen);
            app.NothingFailed();
            // After the restart the alert text ends in ".!", unlike the "!" checked above, so each
            // message has to match exactly.
            app.Restart();
            screen = app.Sees("alert: ERROR! | Dear User, please check your internet connection.!");
            Assert.Contains("LogOn: Connect to Internet First!", screen);
            app.NothingFailed();
        }

        [Fact]
        public void BackOnTheMenuAndYesClosesTheApp()
        {
            using var app = Session.As("asha");
            app.Step("back", "alert: Do you really want to exit the application?");
            app.Do("answer Yes");
            Assert.Contains("quit", app.Phone.Said);
        }

        [Fact]
        public void WrongPasswordOrNoYearKeepsTheUserOnSignIn()
        {
            using var app = new Session();
            var screen = app.SignIn("asha", "wrong");
            Assert.Contains("the User Name or Password provided is invalid", screen);
            // Index -1 clears the year; the next sign-in uses the right password, so the refusal
            // can only come from the missing year.
            app.Do("pick AY_Picker -1");
            screen = app.SignIn("asha", "asha@123");
            Assert.Contains("Please select an Academic Year", screen);
            Assert.DoesNotContain("== Menu ==", screen);
        }

        [Fact]
        public void AboutShowsTheVersionsAndUpdateOpensTheStore()
        {
            using var app = new Session();
            app.SignIn("neha", "neha@123");
            var screen = app.Do("tap About");
            Assert.Contains("Role_Name: Faculty", screen);
            Assert.Contains("Installed_Version: 1.0.0", screen);
            Assert.Contains("Play_Version_Name: 1.2.0", screen);
            app.Do("tap UPDATE");
            Assert.Contains("open https://play.google.com/store/apps/details?id=com.zensavik.app", app.Phone.Said);
            screen = app.Do("back");
            Assert.Contains("== Welcome! ==", screen);
            Assert.DoesNotContain("== About ==", screen);
        }

        [Fact]
        public void LogOutClearsTheSessionAndShowsSignIn()
        {
            using var app = new Session();
            app.SignIn("sunil", "sunil@123");
            // After LogOut the stored user id must read back as null.
            var screen = app.Do("tap LogOut");
            Assert.Contains("== LogIn ==", screen);
            Assert.DoesNotContain("== Menu ==", screen);
            Assert.Null(app.Phone.App.Properties["User_Id"]);
        }
    }
}
