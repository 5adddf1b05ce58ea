using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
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
        readonly string url;
        public Phone Phone { get; private set; }

        public Session()
        {
            server = SchoolServer.Start("http://127.0.0.1:0");
            url = server.Urls.First() + "/";
            Phone = Phone.Start(url);
        }

        /// <summary>The server stops answering, as for a phone gone offline.</summary>
        public void Offline() => server.StopAsync().GetAwaiter().GetResult();

        /// <summary>Starts the app anew, as a tap on its icon.</summary>
        public void Restart() => Phone = Phone.Start(url);

        /// <summary>Does the command, checks that an alert says the text, and answers OK to every alert; gives the screen.</summary>
        public string Alerts(string command, string text)
        {
            var screen = Do(command);
            Assert.Contains("alert: " + text, screen);
            while (screen.Contains("alert: "))
                screen = Do("answer OK");
            return screen;
        }

        /// <summary>No exception escaped the app's handlers: on a phone, one would have closed the app.</summary>
        public void NothingFailed() => Assert.DoesNotContain(Phone.Said, line => line.StartsWith("error: "));

        /// <summary>The URLs of the requests the app sends while the returned list is in use.</summary>
        public static Requests Watch() => new Requests();

        public sealed class Requests : List<string>, IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>, IDisposable
        {
            readonly List<IDisposable> subscriptions = new List<IDisposable>();

            public Requests() => subscriptions.Add(DiagnosticListener.AllListeners.Subscribe(this));

            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    subscriptions.Add(listener.Subscribe(this));
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                    lock (this)
                        Add(((HttpRequestMessage)e.Value.GetType().GetProperty("Request").GetValue(e.Value)).RequestUri.ToString());
            }

            public void OnCompleted() { }
            public void OnError(Exception error) { }
            public void Dispose() => subscriptions.ForEach(s => s.Dispose());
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
