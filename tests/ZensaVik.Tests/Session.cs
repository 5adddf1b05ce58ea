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

        public string Do(string command) => Phone.Do(command);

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
