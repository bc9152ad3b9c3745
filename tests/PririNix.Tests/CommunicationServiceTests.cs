using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using PririNix.Welbelor.Services;
using Xunit;

namespace PririNix.Tests
{
    /// <summary>The retry rule of every send (job 12), against the test's own loopback listener.</summary>
    [Collection("LinkITConfig")]
    public class RetryTests
    {
        /// <summary>Sends one document to a listener that answers with these statuses in turn.</summary>
        static (int requests, Exception error) Send(int nbRetry, params HttpStatusCode[] answers)
        {
            int port = AppFolder.FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            int requests = 0;
            Task.Run(() =>
            {
                foreach (var status in answers)
                {
                    var context = listener.GetContext();
                    requests++;
                    context.Response.StatusCode = (int)status;
                    byte[] body = Encoding.UTF8.GetBytes(status == HttpStatusCode.OK ? "<OK/>" : status.ToString());
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            using (new TestConfig($"http://127.0.0.1:{port}/", nbRetry))
            {
                var doc = new XmlDocument();
                doc.LoadXml("<OTA_HotelRateAmountNotifRQ/>");
                var error = Record.Exception(() => new CommunicationService().SendDocumentWithRetryAsync(doc).GetAwaiter().GetResult());
                listener.Stop();
                return (requests, error);
            }
        }

        [Fact]
        public void A504IsRetriedNbRetryTimesAndAnyOtherFailureStopsAtOnce()
        {
            Assert.Equal((2, (Exception)null), Send(3, HttpStatusCode.GatewayTimeout, HttpStatusCode.OK));

            var (requests, error) = Send(3, HttpStatusCode.GatewayTimeout, HttpStatusCode.GatewayTimeout, HttpStatusCode.GatewayTimeout, HttpStatusCode.OK);
            Assert.Equal(3, requests);
            Assert.IsType<TimeoutException>(error);

            (requests, error) = Send(3, HttpStatusCode.InternalServerError, HttpStatusCode.OK);
            Assert.Equal(1, requests);
            Assert.IsType<Exception>(error);
        }
    }
}
