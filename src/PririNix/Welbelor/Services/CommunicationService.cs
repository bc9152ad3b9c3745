/*
 * Exchanges OTA XML messages with the configured EbXML endpoint over HTTP POST and archives
 * requests and responses as files through DirectoryScanner. Each call builds its own HttpClient
 * with a five-minute timeout and a WhiteLabelID header taken from the configuration. Request files
 * are written before sending and then moved to the sent or error directory depending on the
 * outcome, while responses go to the response directory. MailAsync drives the reservation flow:
 * HttpSend posts an OTA_ReadRQ, MResRetrieveRS parses the answer, ProcessResa writes each
 * reservation and AckResa acknowledges it. SendDocumentWithRetryAsync repeats SendDocumentAsync on
 * timeouts only.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;
using System.Xml;
using SytaTro;
using System.IO;
using PririNix.Welbelor.Models;
using PririNix.Welbelor.Templates;
using PririNix.Welbelor.Helpers;
using log4net;
using System.Net;
using System.Threading;

namespace PririNix.Welbelor.Services
{
    public class CommunicationService
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(CommunicationService));

        public CommunicationService()
        {
            // Logs the endpoint once per service instance; nothing else is initialised, so every
            // call reads its settings from LinkITConfig again.
            LogHelper.LogInfoFormat(log, "SERVER: {0}", LinkITConfig.Instance.EbXML.Url);
        }

        /// <summary>
        /// Sends an OTA_HotelDescriptiveInfoRQ built from the default header and prints a summary
        /// of the answer; any error in the answer is raised as an exception.
        /// </summary>
        public async Task PingAsync()
        {
            using (var client = new HttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                var url = LinkITConfig.Instance.EbXML.Url;

                // The request below is posted to the absolute URL, so this base address is not
                // used to resolve it.
                client.BaseAddress = new Uri(LinkITConfig.Instance.EbXML.Url);
                client.DefaultRequestHeaders.Accept.Clear();



                LogHelper.LogInfo(log, "Ping API ...");

                var hotelDescriptiveInfoRQ = new TplHotelDescriptiveInfoRQ() { Model = new MHotelDescriptiveInfoRQ() };
                var contentReq = hotelDescriptiveInfoRQ.GenerateString();

                // sauver la requête dans dir to send
                var uniqueFilenameReq = DirectoryScanner.Instance.UniqueFileName(Path.Combine(LinkITConfig.Instance.LinkIT.ToSendDir, $"{WelbelorHelper.GenerateNamedId("OTA_HotelDescriptiveInfoRQ")}.xml"));
                // The request is written before sending so it can be moved to the sent or error
                // directory afterwards; if SendAsync itself throws, the file stays in the to-send
                // directory.
                File.WriteAllText(uniqueFilenameReq, contentReq);

                var request = new HttpRequestMessage(HttpMethod.Post, url);
                request.Content = new StringContent(contentReq);

                client.DefaultRequestHeaders.Add("Accept", "text/xml; charset=utf-8");
                client.DefaultRequestHeaders.Add("WhiteLabelID", LinkITConfig.Instance.EbXML.FromPartyid);

                HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);
                LogHelper.LogInfoFormat(log, "Response status code: {0}", response.StatusCode);

                if (response.IsSuccessStatusCode)
                {
                    Stream responseStream = await response.Content.ReadAsStreamAsync();

                    // sauver la réponse dans dir response
                    var uniqueFilename = DirectoryScanner.Instance.UniqueFileName(Path.Combine(LinkITConfig.Instance.LinkIT.ResponseDir, $"{WelbelorHelper.GenerateNamedId("OTA_HotelDescriptiveInfoRQ")}.xml"));
                    using (Stream output = File.Create(uniqueFilename))
                    using (var reader = new StreamReader(responseStream))
                    {
                        await responseStream.CopyToAsync(output);
                        output.Flush();

                    }


                    // Vérifier présence d'un erreur
                    XmlDocument doc = new XmlDocument();
                    // The response is parsed from the saved file, so the checked document matches
                    // what is on disk; a body that is not XML makes Load throw after the file has
                    // been kept.
                    doc.Load(uniqueFilename);
                    // SelectSingleNode returns the first Error anywhere in the answer, and only
                    // that error's text becomes the message.
                    var nodeError = doc.SelectSingleNode("//Errors/Error");
                    if (nodeError != null)
                    {
                        // déplacer la requête dans dir Errors
                        DirectoryScanner.Instance.MoveFileToErrorDir(new FileInfo(uniqueFilenameReq));

                        // erreur -> le lever
                        throw new Exception(nodeError.InnerText);
                    }
                    else
                    {
                        DirectoryScanner.Instance.MoveFileToSentDir(new FileInfo(uniqueFilenameReq));
                        // Echo success
                        EchoPing(doc);
                    }

                }
                else
                {
                    // déplacer la requête dans dir Errors
                    DirectoryScanner.Instance.MoveFileToErrorDir(new FileInfo(uniqueFilenameReq));

                    // erreur -> le lever
                    throw new Exception(await response.Content.ReadAsStringAsync());
                }
            }
        }

        /// <summary>
        /// Posts an already built document once and validates the answer; tryNumber is used only in
        /// the log. A 504 Gateway Timeout becomes a TimeoutException so the retry wrapper can
        /// repeat it, and any other failing status becomes a plain Exception with the body as its
        /// message.
        /// </summary>
        public async Task SendDocumentAsync(XmlDocument doc, int tryNumber)
        {
            var retryCount = LinkITConfig.Instance.EbXML.NbRetry;
            // The root element name labels the log lines and the response file name; a document
            // with no root element fails here with a NullReferenceException.
            var message = doc.DocumentElement.Name;

            using (var client = new HttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);

                client.BaseAddress = new Uri(LinkITConfig.Instance.EbXML.Url);

                if (retryCount > 1)
                {
                    LogHelper.LogInfoFormat(log, "Essai [{1}] envoi du message: {0}", message, tryNumber);
                }
                else
                {
                    LogHelper.LogInfoFormat(log, "Envoi du message: {0}", message);
                }

                client.DefaultRequestHeaders.Add("Accept", "text/xml; charset=utf-8");
                client.DefaultRequestHeaders.Add("WhiteLabelID", LinkITConfig.Instance.EbXML.FromPartyid);

                var request = new HttpRequestMessage(HttpMethod.Post, LinkITConfig.Instance.EbXML.Url);
                request.Content = new StringContent(doc.OuterXml);

                // HttpClient's own timeout surfaces as a TaskCanceledException, not a
                // TimeoutException, so the wrapper does not retry it.
                HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);
                LogHelper.LogInfoFormat(log, "Response status code: {0}", response.StatusCode);

                if (response.IsSuccessStatusCode)
                {
                    // sauver la réponse dans dir response
                    var txt = await response.Content.ReadAsStringAsync();
                    var uniqueFilename = DirectoryScanner.Instance.UniqueFileName(Path.Combine(LinkITConfig.Instance.LinkIT.ResponseDir, $"{WelbelorHelper.GenerateNamedId(message)}.xml"));
                    log.DebugFormat("Ecriture réponse <{0}>",uniqueFilename);
                    // The raw text is saved before parsing, so a response that is not XML or that
                    // lists errors is still kept on disk.
                    File.WriteAllText(uniqueFilename, txt);
                    XmlDocument suc = new XmlDocument();
                    suc.LoadXml(txt);
                    ValidateResponseContent(suc);
                }
                else
                {
                    string err = await response.Content.ReadAsStringAsync();
                    if (response.StatusCode == HttpStatusCode.GatewayTimeout)
                    {
                        throw new System.TimeoutException(err);
                    }
                    else
                    {
                        throw new Exception(err);
                    }
                }

            }
        }

        /// <summary>
        /// Repeats SendDocumentAsync until it succeeds, retrying only on TimeoutException; any
        /// other exception ends the loop at once. NbRetry counts the total attempts: with 3, the
        /// first two timeouts lower it to 2 and then 1 and sleep each time, and the third lowers it
        /// to 0 and rethrows.
        /// </summary>
        public async Task SendDocumentWithRetryAsync(XmlDocument doc)
        {
            var retryCount = LinkITConfig.Instance.EbXML.NbRetry;
            // The five-argument TimeSpan takes milliseconds last, so RetryInterval is in
            // milliseconds; a value of 2500 is logged as 2.5 seconds.
            var sleepPeriod = new TimeSpan(0, 0, 0, 0, LinkITConfig.Instance.EbXML.RetryInterval);
            int tryNumber = 0;

            while (true)
            {
                try
                {
                    await SendDocumentAsync(doc, ++tryNumber);
                }
                catch (TimeoutException ex)
                {
                    LogHelper.LogError(log, ex.Message);

                    retryCount--;
                    // With NbRetry at zero or below the first timeout is thrown at once.
                    if (retryCount <= 0)
                    {
                        throw ex;
                    }

                    LogHelper.LogErrorFormat(log, "Echec, nouvel essai dans {0} secondes", sleepPeriod.TotalSeconds);

                    // Thread.Sleep blocks the calling thread for the interval instead of yielding
                    // as an awaited delay would.
                    Thread.Sleep(sleepPeriod);

                    continue;
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                break;
            }

        }



        /// <summary>
        /// Collects every Errors/Error element anywhere in the answer into one exception, one line
        /// per error formatted as code, dash and text; with no match it returns without doing
        /// anything.
        /// </summary>
        void ValidateResponseContent(XmlDocument xmlResponse)
        {
            var nodeList = xmlResponse.SelectNodes("//Errors/Error");
            if (nodeList != null && nodeList.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (XmlNode node in nodeList)
                {
                    sb.AppendFormat("Code {0} - {1}{2}", node.AttributeValue("Code"), node.InnerText, Environment.NewLine);
                }
                throw new Exception(sb.ToString());
            }
        }

        /// <summary>
        /// Prints the hotel name, code and currency if a HotelDescriptiveContent element exists,
        /// then each room type's name and code. SelectNodes returns an empty list rather than null
        /// when nothing matches, so the GuestRooms header is printed even when there are no rooms.
        /// </summary>
        void EchoPing(XmlDocument xmlResponse)
        {
            var n = xmlResponse.SelectSingleNode("//HotelDescriptiveContent");
            if (n != null)
            {
                Console.WriteLine($"Hi {n.AttributeValue("HotelName")} ! [{n.AttributeValue("HotelCode")} - {n.AttributeValue("CurrencyCode")}]");
            }

            var nlRm = xmlResponse.SelectNodes("//GuestRooms/GuestRoom/TypeRoom");
            if (nlRm != null)
            {
                Console.WriteLine("GuestRooms:");
                foreach (XmlNode n1 in nlRm)
                {
                    Console.WriteLine($"  > {n1.AttributeValue("Name")}: {n1.AttributeValue("RoomTypeCode")}");
                }
            }
        }


        /// <summary>
        /// Posts raw content and returns the parsed answer without writing any file, so callers
        /// archive the request and response themselves. A non-success status throws with the body,
        /// and an answer containing an Error throws with the first error's text.
        /// </summary>
        public async Task<XmlDocument> HttpSend(string rawContent)
        {
            using (var client = new HttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                var url = LinkITConfig.Instance.EbXML.Url;

                client.BaseAddress = new Uri(LinkITConfig.Instance.EbXML.Url);
                client.DefaultRequestHeaders.Accept.Clear();


                var request = new HttpRequestMessage(HttpMethod.Post, url);
                request.Content = new StringContent(rawContent);

                client.DefaultRequestHeaders.Add("Accept", "text/xml; charset=utf-8");
                client.DefaultRequestHeaders.Add("WhiteLabelID", LinkITConfig.Instance.EbXML.FromPartyid);

                HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);
                LogHelper.LogInfoFormat(log, "Response status code: {0}", response.StatusCode);

                if (response.IsSuccessStatusCode)
                {
                    var responseTxt = await response.Content.ReadAsStringAsync();

                    XmlDocument responseXml = new XmlDocument();
                    responseXml.LoadXml(responseTxt);

                    // Vérifier présence d'un erreur
                    var nodeError = responseXml.SelectSingleNode("//Errors/Error");
                    if (nodeError != null)
                    {
                        throw new Exception(nodeError.InnerText);
                    }

                    return responseXml;
                }
                else
                {
                    throw new Exception(await response.Content.ReadAsStringAsync());
                }

            }
        }

        /// <summary>
        /// Fetches reservations with an OTA_ReadRQ, writes each one to a file in the PMS format
        /// and, when ack is true, acknowledges it before moving the file to the incoming directory.
        /// A reservation file reaches the incoming directory only after its acknowledgement has
        /// succeeded or been skipped.
        /// </summary>
        public async Task MailAsync(bool ack = true)
        {
            var rqModel = new MReadRQ();
            var rq = new TplReadRQ() { Model = rqModel };
            var rawContent = rq.GenerateString();

            LogHelper.LogInfo(log, "OTA_ReadRQ ...");

            // sauver la requête dans dir to send
            var uniqueFilenameReq = DirectoryScanner.Instance.UniqueFileName(Path.Combine(LinkITConfig.Instance.LinkIT.ProcessingDir, $"{WelbelorHelper.GenerateNamedId("req_OTA_ReadRQ")}.xml"));
            // The request stays in the processing directory while the exchange runs; it is moved
            // to sent after HttpSend returns, or to error by the outer catch.
            File.WriteAllText(uniqueFilenameReq, rawContent);


            try
            {
                // envoyer la requête
                var responseXml = await HttpSend(rawContent);
                DirectoryScanner.Instance.MoveFileToSentDir(new FileInfo(uniqueFilenameReq));

                // sauver la réponse dans dir response
                var uniqueFilename = DirectoryScanner.Instance.UniqueFileName(Path.Combine(LinkITConfig.Instance.LinkIT.ResponseDir, $"{WelbelorHelper.GenerateNamedId("resp_OTA_ReadRQ")}.xml"));
                responseXml.Save(uniqueFilename);

                // extraire les résa
                LogHelper.LogInfo(log, "Lecture des résas ...");
                var resRetrieveRS = new MResRetrieveRS(responseXml);
                LogHelper.LogInfoFormat(log, "{0} résa(s) trouvée(s)", resRetrieveRS.HotelReservations.Count);
                // The first failure stops the loop, so later reservations in the same answer are
                // neither written nor acknowledged in this call.
                foreach (var resa in resRetrieveRS.HotelReservations)
                {
                    // sauver la résa au format demandé par le PMS dans dir Incoming
                    FileInfo fiResaElratec = this.ProcessResa(resa);

                    try
                    {
                        // acquitter la résa
                        if (ack)
                        {
                            await this.AckResa(resa);
                        }

                        DirectoryScanner.Instance.MoveFileToIncomingDir(fiResaElratec);
                    }
                    catch (Exception ex)
                    {
                        // Only the reservation file is moved here; the rethrown exception then
                        // reaches the outer catch as well.
                        DirectoryScanner.Instance.MoveFileToErrorDir(fiResaElratec);
                        throw ex;
                    }
                }
            }
            catch (Exception ex)
            {
                DirectoryScanner.Instance.MoveFileToErrorDir(new FileInfo(uniqueFilenameReq));
                throw ex;
            }
        }

        /// <summary>
        /// Renders the reservation with TplHotelResNotifRQ, parses the text again and saves it
        /// prettified into the processing directory, then returns the file for the caller to move.
        /// LoadXml throws if the template output is not well-formed, before any file is written.
        /// </summary>
        public FileInfo ProcessResa(MHotelReservation resa)
        {
            var rs = new TplHotelResNotifRQ() { Model = resa };
            var xmlRs = rs.GenerateString();

            // sauver la résa au format demandé par le PMS dans dir Incoming
            var uniqueFilenameElratec = DirectoryScanner.Instance.UniqueFileName(Path.Combine(LinkITConfig.Instance.LinkIT.ProcessingDir, $"{WelbelorHelper.GenerateNamedId("resa_OTA_HotelResNotifRQ_" + resa.UniqueId)}.xml"));
            var docResa = new XmlDocument();
            docResa.LoadXml(xmlRs);
            docResa.SavePrettify(uniqueFilenameElratec);
            return new FileInfo(uniqueFilenameElratec);
        }

        /// <summary>
        /// Sends an OTA_HotelResModifyRQ carrying the reservation's acknowledgement id; a
        /// reservation without AckReservationID throws before any file is written or request sent.
        /// The request file takes the same processing, sent or error path as in MailAsync, and the
        /// answer is saved only on success.
        /// </summary>
        public async Task AckResa(MHotelReservation resa)
        {
            // acquitter la résa
            var ackResaId = resa.AckReservationID;
            if (ackResaId == null)
            {
                throw new Exception("ID résa non détecté !");
            }

            LogHelper.LogInfo(log, "Acquittement de la Résa "+ackResaId.ResIDValue);
            // The new model gets a fresh echo token and time from MBaseModel, not those of the
            // retrieved response.
            var ackRq = new MHotelResModifyRQ();
            ackRq.ResIDValue = ackResaId.ResIDValue;
            ackRq.ResIDType = ackResaId.ResIDType;


            var ackTplRq = new TplHotelResModifyRQ() { Model = ackRq };
            var ackRawContent = ackTplRq.GenerateString();

            // sauver la requête dans dir to send
            var fnReqAck = DirectoryScanner.Instance.UniqueFileName(Path.Combine(LinkITConfig.Instance.LinkIT.ProcessingDir, $"{WelbelorHelper.GenerateNamedId("req_OTA_HotelResModifyRQ_" + resa.UniqueId)}.xml"));
            File.WriteAllText(fnReqAck, ackRawContent);

            try
            {
                var responseXml = await HttpSend(ackRawContent);
                DirectoryScanner.Instance.MoveFileToSentDir(new FileInfo(fnReqAck));

                // sauver la réponse dans dir response
                var fnRespAck =DirectoryScanner.Instance.UniqueFileName( Path.Combine(LinkITConfig.Instance.LinkIT.ResponseDir, $"{WelbelorHelper.GenerateNamedId("resp_OTA_HotelResModifyRQ_" + resa.UniqueId)}.xml"));
                responseXml.Save(fnRespAck);
            }
            catch (Exception ex)
            {
                DirectoryScanner.Instance.MoveFileToErrorDir(new FileInfo(fnReqAck));
                throw ex;
            }
        }
    }
}
