/*
 * Send starts an HttpListener on a free loopback port that gives the listed answers in turn, and
 * points a TestConfig at it with the given NbRetry. It then pushes one minimal document through
 * SendDocumentWithRetryAsync and returns how many requests arrived and what was thrown. The tests
 * judge the retry rule and the error reports by that count and by the exception type and message.
 * The class shares the LinkITConfig collection, so it never runs alongside the other tests that
 * change the configuration.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using PririNix.Welbelor.Models;
using PririNix.Welbelor.Services;
using Xunit;

namespace PririNix.Tests
{
    /// <summary>
    /// CommunicationService against the test's own loopback listener: the retry rule of every send
    /// (job 12) and the error paths the channel jobs rest on.
    /// </summary>
    [Collection("LinkITConfig")]
    public class CommunicationServiceTests
    {
        /// <summary>Sends one document to a listener that gives these answers in turn.</summary>
        static (int requests, Exception error) Send(int nbRetry, params (HttpStatusCode status, string body)[] answers)
        {
            // FreePort releases the port again before this listener binds it.
            int port = AppFolder.FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            int requests = 0;
            // The task serves at most answers.Length requests. Later requests wait unanswered.
            Task.Run(() =>
            {
                foreach (var answer in answers)
                {
                    var context = listener.GetContext();
                    requests++;
                    context.Response.StatusCode = (int)answer.status;
                    byte[] body = Encoding.UTF8.GetBytes(answer.body);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            using (new TestConfig($"http://127.0.0.1:{port}/", nbRetry))
            {
                var doc = new XmlDocument();
                doc.LoadXml("<OTA_HotelRateAmountNotifRQ/>");
                // GetResult rethrows the task's own exception, not an AggregateException, so
                // IsType can match the exact type.
                var error = Record.Exception(() => new CommunicationService().SendDocumentWithRetryAsync(doc).GetAwaiter().GetResult());
                // Stop also releases a GetContext still waiting when fewer requests came than
                // there were answers, as in the 500 case.
                listener.Stop();
                return (requests, error);
            }
        }

        static readonly (HttpStatusCode, string) Timeout = (HttpStatusCode.GatewayTimeout, "timeout"), Ok = (HttpStatusCode.OK, "<OK/>");

        [Fact]
        public void A504IsRetriedNbRetryTimesAndAnyOtherFailureStopsAtOnce()
        {
            // One 504 and then OK: two requests and no error.
            Assert.Equal((2, (Exception)null), Send(3, Timeout, Ok));

            // Three 504s with NbRetry 3 make three requests. The fourth answer is never asked for,
            // and the send ends in TimeoutException.
            var (requests, error) = Send(3, Timeout, Timeout, Timeout, Ok);
            Assert.Equal(3, requests);
            Assert.IsType<TimeoutException>(error);

            (requests, error) = Send(3, (HttpStatusCode.InternalServerError, "boom"), Ok);
            // A 500 is not retried: one request, and exactly System.Exception, not a subtype.
            Assert.Equal(1, requests);
            Assert.IsType<Exception>(error);
        }

        [Fact]
        public void EveryErrorOfAResponseIsReportedTogether()
        {
            // Both Error elements of the single response must appear in the one exception message.
            var (_, error) = Send(1, (HttpStatusCode.OK, "<Errors><Error Code=\"1\">first</Error><Error Code=\"2\">second</Error></Errors>"));
            Assert.Contains("Code 1 - first", error.Message);
            Assert.Contains("Code 2 - second", error.Message);
        }

        [Fact]
        public void AckResaWithoutAnAcknowledgementIdThrowsBeforeWritingAFile()
        {
            using (var config = new TestConfig())
            {
                // With no ResGlobalInfo the reservation has no AckReservationID (see ModelTests).
                // AckResa must throw before anything reaches ProcessingDir.
                var resa = new MHotelReservation(ModelTests.Element("<HotelReservation ResStatus=\"Book\"><UniqueID ID=\"R9\"/></HotelReservation>"));
                var error = Record.Exception(() => new CommunicationService().AckResa(resa).GetAwaiter().GetResult());
                Assert.Equal("ID résa non détecté !", error.Message);
                Assert.Empty(Directory.GetFiles(config.PathOf("ProcessingDir")));
            }
        }
    }
}
