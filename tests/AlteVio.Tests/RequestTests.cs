using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using WelteTix.Commands.Share;
using WelteTix.RequestHelpers;
using Xunit;

namespace AlteVio.Tests
{
    /// <summary>
    /// The program's requests against a listener of the test's own on 127.0.0.1.
    /// </summary>
    public class RequestTests
    {
        /// <summary>
        /// Shared by ToListener and Serve; each Serve call sets it before any request is sent.
        /// </summary>
        static int port;

        /// <summary>
        /// Sends https://twitter.com/ to the test's listener over plain HTTP.
        /// </summary>
        class ToListener : IWebRequestCreate
        {
            public WebRequest Create(Uri uri)
            {
                // Keeps the path and query but sends them over plain HTTP to the listener; no
                // proxy, so the request goes straight to loopback.
                WebRequest request = WebRequest.CreateDefault(new Uri("http://127.0.0.1:" + port + uri.PathAndQuery));
                request.Proxy = null;
                return request;
            }
        }

        static RequestTests()
        {
            // Registered once, in the static constructor, before any test of the class sends.
            WebRequest.RegisterPrefix("https://twitter.com/", new ToListener());
        }

        /// <summary>
        /// Runs send while a listener answers each request with status; returns the body of the
        /// last request.
        /// </summary>
        static string Serve(int status, Action send)
        {
            // Port 0 lets the system pick a free port; the TCP listener is stopped so HttpListener
            // can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                string body = null;
                Task.Run(() =>
                {
                    while (listener.IsListening)
                    {
                        HttpListenerContext context = listener.GetContext();
                        // Each request overwrites body, so the last one is returned.
                        body = new StreamReader(context.Request.InputStream).ReadToEnd();
                        context.Response.StatusCode = status;
                        context.Response.ContentType = "text/plain; charset=utf-8";
                        byte[] reply = Encoding.UTF8.GetBytes("1");
                        context.Response.OutputStream.Write(reply, 0, reply.Length);
                        context.Response.Close();
                    }
                });
                // The sends run on another task with a 20 s limit, so a hung request fails the
                // test instead of blocking it.
                Assert.True(Task.Run(send).Wait(20000), "the requests did not end");
                return body;
            }
        }

        [Fact]
        public void TwitterPostCarriesTheTextAsTyped()
        {
            string body = Serve(200, () => new oAuthTwitter().PostMessage("Tom & Jerry = 1+1, 100%"));

            // Each sign is encoded: space %20, & %26, = %3D, + %2B, comma %2C, % %25; the & on
            // both sides shows status is one field among others.
            Assert.Contains("&status=Tom%20%26%20Jerry%20%3D%201%2B1%2C%20100%25&", body);
        }

        [Fact]
        public void RepliesOtherThanOkLeaveNoConnectionHeld()
        {
            Serve(201, () =>
            {
                // A 201 reply gives null; if a reply kept its connection, later requests of the
                // four would wait for one and the 20 s limit would fail the test.
                for (int i = 0; i < 4; i++)
                {
                    Assert.Null(new HttpGetRequestHelper().SendRequest("http://127.0.0.1:" + port + "/version.txt", null));
                }
            });
        }
    }
}
