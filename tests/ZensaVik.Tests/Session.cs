using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Xunit;
using ZensaVik.Host;
using ZensaVik.Server;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZensaVik.Tests
{
    /// <summary>
    /// The school server's stand-in on a free loopback port with data.json fresh, and the app started
    /// against it on the phone stand-in.
    /// </summary>
    public sealed class Session : IDisposable
    {
        readonly WebApplication server;
        public Phone Phone { get; }

        public Session()
        {
            server = SchoolServer.Start("http://127.0.0.1:0");
            Phone = Phone.Start(server.Urls.First() + "/");
        }

        /// <summary>A session signed in as a demo user of data.json (password: the name and "@123"), on the menu.</summary>
        public static Session As(string user)
        {
            var app = new Session();
            app.SignIn(user, user + "@123");
            app.Phone.WaitFor("LogOut");
            return app;
        }

        /// <summary>A day counted from today, as the date pickers take it.</summary>
        public static string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");

        public string Do(string command) => Phone.Do(command);

        /// <summary>Does the command and waits until the screen holds the text; gives the screen.</summary>
        public string Step(string command, string text)
        {
            Do(command);
            return Sees(text);
        }

        /// <summary>Waits until the screen holds the text; gives the screen.</summary>
        public string Sees(string text)
        {
            var screen = Phone.WaitFor(text).Replace("\r", "");
            Assert.Contains(text, screen);
            return screen;
        }

        /// <summary>Signs in on LogIn as a user of data.json, with the year LogIn picks.</summary>
        public string SignIn(string user, string password)
        {
            Do("type User_Name " + user);
            Do("type Password " + password);
            return Do("tap LogOn");
        }

        public void Dispose()
        {
            Phone.Dispose();
            server.StopAsync().GetAwaiter().GetResult();
        }
    }
}
