/*
 * Parses the command-line arguments into a launch mode and runs one job. The job can show an
 * information window, initialise or test the configuration, create directories, send files from
 * the outgoing directory, or run mail, ping or reservation-conversion exchanges through
 * CommunicationService. The configuration-dependent modes call ReadConfiguration first; it loads
 * the shared LinkITConfig singleton, whose directories the later steps read. SendFile moves a file
 * into the processing directory and converts it to an XML request with a template chosen by its
 * detected type. It then archives and sends the request and moves the file to the sent or error
 * directory. After any mode other than None, Purge deletes old files from the working directories.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using log4net;
using log4net.Config;
using SytaTro;
using PririNix.Welbelor.Win;
using System.Xml;
using PririNix.Welbelor.Models;
using System.Net;
using PririNix.Welbelor.Services;
using System.Windows.Forms;
using PririNix.Welbelor.Templates;

namespace PririNix
{
    class Program
    {
        /// <summary>
        /// Win32 value that tells AttachConsole to use the console of the parent process, such as
        /// the shell that started the program.
        /// </summary>
        private const int ATTACH_PARENT_PROCESS = -1;

        /// <summary>
        /// Attaching lets console output appear in the shell that launched this process; the call
        /// returns false when the parent has no console.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern bool AttachConsole(int dwProcessId);

        /// <summary>
        /// Releases the process's console before the window is shown.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern bool FreeConsole();

        private static readonly ILog log = LogManager.GetLogger(typeof(Program));

        /// <summary>
        /// Checks that the configuration file named by LinkITConfig exists and loads it into the
        /// singleton, reporting on both the console and the log. The result only says whether the
        /// file exists. A file that exists but fails to load is reported and still gives true, so
        /// callers go on with whatever the singleton then holds.
        /// </summary>
        private static bool ReadConfiguration()
        {
            FileInfo fi = LinkITConfig.Instance.Fi; 
            Console.WriteLine(fi.FullName);
            if (fi.Exists)
            {
                Console.WriteLine("Configuration: {0}", fi.Name);
                log.DebugFormat("Configuration: {0}", fi.Name);
                try
                {
                    LinkITConfig.Instance.Load();
                }
                catch (Exception e)
                {
                    log.ErrorFormat("Fichier de configuration Xml invalide: {0}", e.Message);
                    Console.WriteLine("Fichier de configuration Xml invalide: {0}", e.Message);
                }
            }
            else
            {
                Console.WriteLine("ERREUR: Configuration: {0} non trouvée !", fi.Name);
                log.ErrorFormat("Configuration: {0} non trouvée !", fi.Name);
            }

            return fi.Exists;
        }

        [STAThread]
        public static void Main(string[] args)
        {
            // Kept for the whole run: it decides below whether the window is shown and whether an
            // Enter keystroke is sent at the end.
            bool consoleAttached = AttachConsole(ATTACH_PARENT_PROCESS);

            // Sets TLS 1.2 as the protocol for connections made through the .NET networking stack,
            // before any communication service is created.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // The log4net file is named after the running process and looked up in the current
            // directory, not necessarily the executable's: a process named PririNix reads
            // PririNix-log.xml.
            string baseName = Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().ProcessName);
            string logconfig = string.Format("{0}-log.xml", baseName);

            FileInfo log4netConfigFile = new FileInfo(Path.Combine(Directory.GetCurrentDirectory(), logconfig));

            if (!log4netConfigFile.Exists)
            {
                Console.WriteLine(string.Format("Configuration introuvable ! {0}", logconfig));
            }

            // Configure is called even when the file is missing, after the warning above, so the
            // run goes on with whatever logging that leaves.
            XmlConfigurator.Configure(log4netConfigFile);

            log.Info("Démarrage de l'application.");
            log.Info(string.Format("args: {0}", string.Join(" ", args)));

            CommandLineHelper parser = new CommandLineHelper(args);
            parser.echoProductName();

            // Exactly one mode runs; each configuration-dependent mode does nothing further when
            // ReadConfiguration returns false.
            switch (parser.LaunchMode)
            {
                case CommandLineLaunchMode.None:
                    // The window opens only when no parent console was found. Application.Run
                    // blocks until the form closes, and the usage text is printed afterwards in
                    // either case.
                    if (!consoleAttached)
                    {
                        // The form will be shown, so free the console and process Window messages
                        FreeConsole();
                        // Use default settings for Application class
                        Application.EnableVisualStyles();
                        // GDI+ will draw on each control (this is the default behavior).
                        Application.SetCompatibleTextRenderingDefault(false);
                        // Run the application with the main form
                        Application.Run(new MainForm());
                    }

                    parser.echoUsage();
                    break;

                case CommandLineLaunchMode.Init:
                    // Init calls LinkITConfig directly, without ReadConfiguration.
                    LinkITConfig.Instance.Init();
                    break;

                case CommandLineLaunchMode.Test:
                    if (ReadConfiguration())
                    {
                        LinkITConfig.Instance.echoTestConfig();
                    }
                    break;

                case CommandLineLaunchMode.Directories:
                    if (ReadConfiguration())
                    {
                        LinkITConfig.Instance.CreateDirectories();
                    }
                    break;

                case CommandLineLaunchMode.Send:
                    if (ReadConfiguration())
                    {
                        // The file name given on the command line is resolved against the
                        // configured outgoing directory, so it is a name relative to ToSendDir.
                        SendFile(new FileInfo(Path.Combine(LinkITConfig.Instance.LinkIT.ToSendDir, parser.fica)));
                    }
                    break;

                case CommandLineLaunchMode.SendAll:
                    if (ReadConfiguration())
                    {
                        // SendFile catches and logs its own errors, so one failing file does not
                        // stop the loop over the others.
                        IEnumerable<KeyValuePair<FileInfo, string>> fics = DirectoryScanner.Instance.FetchFilesToSend(false);
                        foreach (KeyValuePair<FileInfo, string> fic in fics)
                        {
                            SendFile(fic.Key);
                        }
                    }
                    break;

                case CommandLineLaunchMode.Mail:
                    if (ReadConfiguration())
                    {
                        try
                        {
                            CommunicationService svc = new CommunicationService();
                            // GetAwaiter().GetResult() blocks on the async call and rethrows the
                            // original exception rather than an AggregateException, so the catch
                            // logs the real error. The true argument here and false in MailNoAck
                            // are the only difference between the two modes.
                            svc.MailAsync(true).GetAwaiter().GetResult();
                        }
                        catch (Exception exp)
                        {
                            LogHelper.LogError(log, exp);
                        }
                    }
                    break;

                case CommandLineLaunchMode.MailNoAck:
                    if (ReadConfiguration())
                    {
                        try
                        {
                            CommunicationService svc = new CommunicationService();
                            svc.MailAsync(false).GetAwaiter().GetResult();
                        }
                        catch (Exception exp)
                        {
                            LogHelper.LogError(log, exp);
                        }
                    }
                    break;

                case CommandLineLaunchMode.Ping:
                    if (ReadConfiguration())
                    {
                        try
                        {
                            CommunicationService svc = new CommunicationService();
                            svc.PingAsync().GetAwaiter().GetResult();
                        }
                        catch (Exception exp)
                        {
                            LogHelper.LogError(log, exp);
                        }
                    }
                    break;

                case CommandLineLaunchMode.TestConvResa:
                    if (ReadConfiguration())
                    {
                        try
                        {
                            // Reads a saved reservation response from the outgoing directory,
                            // converts each reservation and moves each result into the incoming
                            // directory. An exception on one reservation ends the loop for the
                            // rest.
                            FileInfo fileInfo = new FileInfo(Path.Combine(LinkITConfig.Instance.LinkIT.ToSendDir, parser.fica));
                   
                            CommunicationService svc = new CommunicationService();

                            XmlDocument response = new XmlDocument();
                            response.Load(fileInfo.FullName);
                            LogHelper.LogInfo(log, "Lecture des résas ...");
                            MResRetrieveRS ota = new MResRetrieveRS(response);
                            LogHelper.LogInfoFormat(log, "{0} résa(s) trouvée(s)", ota.HotelReservations.Count);
                            foreach (MHotelReservation resa in ota.HotelReservations)
                            {
                                FileInfo converted = svc.ProcessResa(resa);
                                DirectoryScanner.Instance.MoveFileToIncomingDir(converted);
                            }
                        }
                        catch (Exception exp)
                        {
                            LogHelper.LogError(log, exp);
                        }
                    }
                    break;
                    default:
                    Console.WriteLine("Non implémenté !");
                    break;
            }

            // Purge runs after every command-line mode, including Init and modes whose
            // configuration failed, and it reads the configuration again itself.
            if (parser.LaunchMode != CommandLineLaunchMode.None)
            {
                Purge();
            }

            // The parent shell printed its prompt before this output appeared, so an Enter
            // keystroke is sent to bring up a fresh prompt.
            if (consoleAttached)
            {
                SendKeys.SendWait("{ENTER}");
            }
        }

        /// <summary>
        /// Converts one outgoing file into an XML request, archives the request in the sent folder,
        /// sends it with retries, and then files the source as sent or as an error.
        /// </summary>
        private static void SendFile(FileInfo fileInfo)
        {
            LogHelper.LogInfoFormat(log, "Traitement du fichier: {0}", fileInfo.Name);

            // Stays null when the file cannot be moved, so it is then left where it is.
            FileInfo procFile = null;

            try
            {
                // Copie dans répertoire en cours
                procFile = DirectoryScanner.Instance.MoveFileToProcessingDir(fileInfo);
                // ElratecService reads the file in the processing directory; Load returns a model
                // and sets objectType, which picks the template below.
                ElratecService svc = new ElratecService(procFile.FullName);
                
                // Conversion fichier propriétaire vers Zalvaren
                object model = svc.Load();

                // Conversion
                string content = string.Empty;

                if (svc.objectType == ZalvarenObjectType.Rate)
                {
                    LogHelper.LogInfo(log, "Conversion [Rate] ...");
                    TplHotelRateAmountNotifRQ tpl = new TplHotelRateAmountNotifRQ();
                    tpl.Model = model as MHotelRateAmountNotifRQ;
                    content = tpl.GenerateString();
                }
                else if (svc.objectType == ZalvarenObjectType.Inventory)
                {
                    LogHelper.LogInfo(log, "Conversion [Inventory] ...");
                    TplHotelInvCountNotifRQ tpl = new TplHotelInvCountNotifRQ();
                    tpl.Model = model as MHotelInvCountNotifRQ;
                    content = tpl.GenerateString();
                }
                else
                {
                    LogHelper.LogInfo(log, "Pas de conversion, envoi brut.");
                    content = File.ReadAllText(procFile.FullName, Encoding.UTF8);
                }

                CommunicationService comm = new CommunicationService();

                // For Inventory, a second request with booking rules is built from the same model
                // and sent before the inventory request itself.
                if (svc.objectType == ZalvarenObjectType.Inventory)
                {
                    LogHelper.LogInfo(log, "Génération des règles et restrictions ...");
                    TplHotelBookingRuleNotifRQ tplrule = new TplHotelBookingRuleNotifRQ();
                    tplrule.Model = model as MHotelInvCountNotifRQ;
                    string ruleconv = tplrule.GenerateString();
                    // Only the text before the first dot is kept: stock.v2.xml gives
                    // stock_rule.xml, which is saved to the sent folder as req_stock_rule.xml.
                    string rulefile = procFile.Name.Split(new char[] { '.' })[0] + "_rule" + procFile.Extension;
                    XmlDocument ruleDoc = new XmlDocument();
                    // Parsing the generated text checks that it is well-formed XML; a parse error
                    // throws and sends the file to the error directory.
                    ruleDoc.LoadXml(ruleconv);
                    ruleDoc.Save(DirectoryScanner.Instance.FileInSentFolder(string.Format("req_{0}", rulefile)));
                       
                    LogHelper.LogInfo(log, "Envoi des règles & restrictions...");
                    comm.SendDocumentWithRetryAsync(ruleDoc).GetAwaiter().GetResult();
                }

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(content);
                // The archived copy is named after the original file, for example
                // req_stock.v2.xml. It is written before sending, so it exists even if the send
                // fails.
                doc.Save(DirectoryScanner.Instance.FileInSentFolder(string.Format("req_{0}", fileInfo.Name)));

                LogHelper.LogInfo(log, "Envoi ...");
                comm.SendDocumentWithRetryAsync(doc).GetAwaiter().GetResult();

                // The processing file is moved to the sent directory only after every send has
                // succeeded.
                if (procFile.Exists)
                {
                    DirectoryScanner.Instance.MoveFileToSentDir(procFile);
                }
            }
            catch (Exception exp)
            {
                LogHelper.LogError(log, exp);

                // erreur copie dans État_Erreur 
                if (procFile?.Exists == true)
                {
                    DirectoryScanner.Instance.MoveFileToErrorDir(procFile);
                }
            }
        }

        /// <summary>
        /// Deletes files older than seven days from the sent, response, error and processing
        /// directories, limited to the extensions listed for each directory.
        /// </summary>
        private static void Purge()
        {
            if (ReadConfiguration())
            {
                int days = 7;
                FileHelper.RemoveFilesOlderThan(new DirectoryInfo(LinkITConfig.Instance.LinkIT.SentDir), days, new List<string> { ".xml" } );
                FileHelper.RemoveFilesOlderThan(new DirectoryInfo(LinkITConfig.Instance.LinkIT.ResponseDir), days, new List<string> { ".xml", ".log" });
                FileHelper.RemoveFilesOlderThan(new DirectoryInfo(LinkITConfig.Instance.LinkIT.ErrorDir), days, new List<string> { ".xml", ".log" });
                FileHelper.RemoveFilesOlderThan(new DirectoryInfo(LinkITConfig.Instance.LinkIT.ProcessingDir), days, new List<string> { ".xml" });
            }
        }
    }
}
