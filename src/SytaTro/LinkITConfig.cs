/*
 * Holds the application settings in one shared instance, split into mail, folder and ebXML
 * sections. Each section sets defaults in its constructor, reads from an XML node in Load and
 * writes back in WriteToX. Load reads a file named after the running process in the application
 * base directory, fills the sections in turn and records the outcome in loadingInfo. Save writes
 * the current values in the same layout, so element names in Load and WriteToX must stay in step.
 * DirectoryScanner reads its folder paths from Instance.LinkIT.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Xml.Linq;
using System.Xml;
using log4net;

namespace SytaTro
{
    public class LinkITConfig
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(LinkITConfig));
        /// <summary>
        /// Created once and reached through Instance; the private constructor keeps this as the
        /// only instance.
        /// </summary>
        private static readonly LinkITConfig instance = new LinkITConfig();
       
        static LinkITConfig()
        {
        }

        private LinkITConfig()
        {
        }

        #region Sections

        /// <summary>
        /// The constructor values are placeholders that Save writes when Init creates a first
        /// configuration.
        /// </summary>
        public class MailSection
        {
            public string Protocol { get; private set; }
            public string Host { get; private set; }
            public int Port { get; private set; }
            public string Folder { get; private set; }
            public string User { get; private set; }
            public string Password { get; private set; }
            public string UrlAcknowledgement { get; private set; }


            public MailSection()
            {
                Protocol = "pop3";
                Host = "-";
                Port = 0;
                Folder = "-";
                User = "-";
                Password = "-";
                UrlAcknowledgement = "-";
            }

            /// <summary>
            /// Every field is overwritten from the child element of the same name, so constructor
            /// defaults only last until Load runs. Port passes 0 as its fallback, and the
            /// acknowledgement URL comes from the hyphenated Url-acknowledgement element.
            /// </summary>
            internal void Load(XmlNode node)
            {
                Protocol = XmlHelper.SelectSingleTextNode(node, "Protocol");
                Host = XmlHelper.SelectSingleTextNode(node, "Host");
                Port = XmlHelper.SelectSingleIntNode(node, "Port", 0);
                Folder = XmlHelper.SelectSingleTextNode(node, "Folder");
                User = XmlHelper.SelectSingleTextNode(node, "User");
                Password = XmlHelper.SelectSingleTextNode(node, "Password");
                UrlAcknowledgement = XmlHelper.SelectSingleTextNode(node, "Url-acknowledgement");
            }

            /// <summary>
            /// Element names match those Load reads. A null becomes empty text so that each element
            /// is still written.
            /// </summary>
            internal object[] WriteToX()
            {
                return new object[]
                {
                    new XElement("Protocol", Protocol ?? ""),
                    new XElement("Host", Host ?? ""),
                    new XElement("Port", Port),
                    new XElement("Folder", Folder ?? ""),
                    new XElement("User", User ?? ""),
                    new XElement("Password", Password ?? ""),
                    new XElement("Url-acknowledgement", UrlAcknowledgement ?? "")
                };
            }
        }

        /// <summary>
        /// The default paths are relative, so they resolve against the current working directory
        /// rather than the application folder.
        /// </summary>
        public class LinkITSection
        {
            public string ToSendDir { get; private set; }
            public string SentDir { get; private set; }
            public string ResponseDir { get; private set; }
            public string IncomingDir { get; private set; }
            /// <summary>
            /// Derived, not stored or saved: a folder named "resavega" beside IncomingDir in the
            /// same parent. For example, an existing IncomingDir "data/resas" gives the full path
            /// of "data/resavega". It returns "" while IncomingDir does not exist.
            /// </summary>
            public string ResaZalvaren
            {
                get {
                    DirectoryInfo di = new DirectoryInfo(IncomingDir);
                    if (di.Exists)
                    {
                        return System.IO.Path.Combine(di.Parent.FullName, "resavega");
                    }
                    return "";
                }
            }
            public string ErrorDir { get; private set; }
            public string ProcessingDir { get; private set; }

            public LinkITSection()
            {
                ToSendDir = System.IO.Path.Combine("vegalinktravelclick", "aenvoyer");
                SentDir = System.IO.Path.Combine("vegalinktravelclick", "envoye");
                ResponseDir = System.IO.Path.Combine("vegalinktravelclick", "reponse");
                IncomingDir = System.IO.Path.Combine("vegalinktravelclick", "resas");
                ErrorDir = System.IO.Path.Combine("vegalinktravelclick", "erreur");
                ProcessingDir = System.IO.Path.Combine("vegalinktravelclick", "transit");
            }

            /// <summary>
            /// Each path is replaced from the child element of the same name, mirroring WriteToX
            /// below.
            /// </summary>
            internal void Load(XmlNode node)
            {
                ToSendDir = XmlHelper.SelectSingleTextNode(node, "ToSendDir");
                SentDir = XmlHelper.SelectSingleTextNode(node, "SentDir");
                ResponseDir = XmlHelper.SelectSingleTextNode(node, "ResponseDir");
                IncomingDir = XmlHelper.SelectSingleTextNode(node, "IncomingDir");
                ErrorDir = XmlHelper.SelectSingleTextNode(node, "ErrorDir");
                ProcessingDir = XmlHelper.SelectSingleTextNode(node, "ProcessingDir");
            }

            internal object[] WriteToX()
            {
                return new object[]
                {
                    new XElement("ToSendDir", ToSendDir ?? ""),
                    new XElement("SentDir", SentDir ?? ""),
                    new XElement("ResponseDir", ResponseDir ?? ""),
                    new XElement("IncomingDir", IncomingDir ?? ""),
                    new XElement("ErrorDir", ErrorDir ?? ""),
                    new XElement("ProcessingDir", ProcessingDir ?? "")
                };
            }
        }

        /// <summary>
        /// Messaging identifiers, retry settings, credentials and the endpoint URL; the constructor
        /// values are what a freshly generated file contains.
        /// </summary>
        public class EbXMLSection
        {
            public string FromPartyid { get; private set; }
            public string ToPartyid { get; private set; }
            public string CPAID { get; private set; }
            public int NbRetry { get; private set; }
            public int RetryInterval { get; private set; }
            public string Elratec_Login { get; private set; }
            public string Elratec_Password { get; private set; }
            public string Url { get; private set; }

            public EbXMLSection()
            {
                FromPartyid = "PartnerID";
                ToPartyid = "HotelId";
                CPAID = "-";
                NbRetry = 1;
                RetryInterval = 1000;
                Elratec_Login = "user";
                Elratec_Password = "pass";
                Url = "http://192.168.0.20:6080/";
            }

            /// <summary>
            /// NbRetry and RetryInterval pass their constructor defaults to SelectSingleIntNode as
            /// fallbacks.
            /// </summary>
            internal void Load(XmlNode node)
            {
                FromPartyid = XmlHelper.SelectSingleTextNode(node, "FromPartyid");
                ToPartyid = XmlHelper.SelectSingleTextNode(node, "ToPartyid");
                CPAID = XmlHelper.SelectSingleTextNode(node, "CPAID");
                NbRetry = XmlHelper.SelectSingleIntNode(node, "NbRetry", 1);
                RetryInterval = XmlHelper.SelectSingleIntNode(node, "RetryInterval", 1000);
                // Login and password are read from a nested Elratec element, matching the layout
                // WriteToX produces.
                Elratec_Login = XmlHelper.SelectSingleTextNode(node, "Elratec/Login");
                Elratec_Password = XmlHelper.SelectSingleTextNode(node, "Elratec/Password");
                Url = XmlHelper.SelectSingleTextNode(node, "Url");
            }

            /// <summary>
            /// The XComment nodes exist only as hints in the saved file; Load selects by element
            /// name and does not read them.
            /// </summary>
            internal object[] WriteToX()
            {
                return new object[]
                {
                    new XComment("partner identifier: PartnerID"),
                    new XElement("FromPartyid", FromPartyid ?? ""),
                    new XComment("hotel identifier: HotelId"),
                    new XElement("ToPartyid", ToPartyid ?? ""),
                    new XElement("CPAID", CPAID ?? ""),
                    new XElement("NbRetry", NbRetry),
                    new XElement("RetryInterval", RetryInterval),
                    new XElement("Elratec",
                        new XElement("Login", Elratec_Login ?? ""),
                        new XElement("Password", Elratec_Password ?? "")
                    ),
                     new XElement("Url", Url ?? "")
                };
            }
        }

        #endregion
        
        #region properties

        public static LinkITConfig Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Recomputed on each access as "&lt;process name&gt;-config.xml" in the application base
        /// directory. For example, a process named SytaTro gives SytaTro-config.xml there.
        /// </summary>
        public FileInfo Fi
        {
            get
            {
                string currentAssemblyDirectoryName = AppDomain.CurrentDomain.BaseDirectory;
                string currentFilename = System.IO.Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().ProcessName);
                string configFilename = string.Format("{0}-config.xml", currentFilename);
                return new FileInfo(System.IO.Path.Combine(currentAssemblyDirectoryName, configFilename));
            }
        }

        #endregion

        #region Loading

        /// <summary>
        /// Reused across calls; each XmlDocument.Load replaces its previous content.
        /// </summary>
        XmlDocument xmlDoc = new XmlDocument();

        /// <summary>
        /// These sections start with their defaults and are updated in place by Load, so they still
        /// hold defaults if Load is never called.
        /// </summary>
        public MailSection Mail = new MailSection();
        public LinkITSection LinkIT = new LinkITSection();
        public EbXMLSection EbXML = new EbXMLSection();

        public struct LoadingInfo
        {
            public FileInfo fileInfo { get; set; }
            public bool success { get; set; }
            public string message { get; set; }
        }

        /// <summary>
        /// Null until Load runs; echoTestConfig prints it only when it has a value.
        /// </summary>
        public LoadingInfo? loadingInfo = null;

        /// <summary>
        /// A failure at any step is recorded in loadingInfo with its message and then rethrown.
        /// Sections loaded before the failure keep their new values.
        /// </summary>
        public void Load()
        {
            LoadingInfo li = new LoadingInfo();
            li.fileInfo = Fi;
            li.success = false;

            try
            {
                xmlDoc.Load(li.fileInfo.FullName);

                XmlNode mailNode = xmlDoc.SelectSingleNode("Config/Mail");
                Mail.Load(mailNode);

                XmlNode linkITNode = xmlDoc.SelectSingleNode("Config/LinkIT");
                LinkIT.Load(linkITNode);

                XmlNode ebxmlNode = xmlDoc.SelectSingleNode("Config/EbXML");
                EbXML.Load(ebxmlNode);

                // Runs after LinkIT is loaded because ResaZalvaren depends on IncomingDir; if
                // IncomingDir is missing, the path is "" and CreateDirectories makes it later.
                if (LinkIT.ResaZalvaren != "")
                {
                    CreateDirectory(LinkIT.ResaZalvaren);
                }

                li.success = true;
                loadingInfo = li;
            }
            catch(Exception e)
            {
                li.message = e.Message;
                loadingInfo = li;
                throw e;
            }
        }

        /// <summary>
        /// Writes a default file only when none exists, so an existing configuration is never
        /// overwritten.
        /// </summary>
        public void Init()
        {
            var fi = Fi;
            if (fi.Exists)
            {
                Console.WriteLine(string.Format("La configuration <{0}> existe déjà !", fi.Name));
                return;
            }
            Save();
        }

        /// <summary>
        /// The header comment records the process name and file version. The section order in the
        /// file does not matter to Load, which looks each section up by path.
        /// </summary>
        public void Save()
        {
            var currentExeFilename = Process.GetCurrentProcess().ProcessName;
            var fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
            string cmdVersion = fileVersionInfo.FileVersion;
            var xDocument = new XDocument(
                new XDeclaration("1.0", "utf-8", "true"),
                    new XComment(string.Format("Generated by {0} - {1}", currentExeFilename, cmdVersion)),
                        new XElement("Config",
                            new XElement("Mail", Mail.WriteToX()),
                            new XElement("EbXML", EbXML.WriteToX()),
                            new XElement("LinkIT", LinkIT.WriteToX())
                        )
            );
            xDocument.Save(Fi.FullName);
        }
        #endregion

        /// <summary>
        /// Prints the load outcome when Load has run, then checks whether each configured folder
        /// exists and lists the pending files. A missing IncomingDir makes ResaZalvaren "", which
        /// is reported as ERROR.
        /// </summary>
        public void echoTestConfig()
        {
            Console.WriteLine();
            Console.WriteLine("Test de la configuration ...");

            if (LinkITConfig.Instance.loadingInfo is LoadingInfo li)
            {
                Console.WriteLine(string.Format("> {0}: {1}\r\n", li.success ? "OK" : "ERROR", li.fileInfo.Name));
                if (!li.success)
                {
                    Console.WriteLine(String.Format("    -> {0}\r\n", li.message));
                }
            }

            Console.WriteLine();
            Console.WriteLine("Répertoires");
            Console.WriteLine(string.Format("> {0}: ToSendDir <{1}>", Directory.Exists(LinkITConfig.Instance.LinkIT.ToSendDir) ? "OK" : "ERROR", LinkITConfig.Instance.LinkIT.ToSendDir));
            Console.WriteLine(string.Format("> {0}: SentDir <{1}>", Directory.Exists(LinkITConfig.Instance.LinkIT.SentDir) ? "OK" : "ERROR", LinkITConfig.Instance.LinkIT.SentDir));
            Console.WriteLine(string.Format("> {0}: ResponseDir <{1}>", Directory.Exists(LinkITConfig.Instance.LinkIT.ResponseDir) ? "OK" : "ERROR", LinkITConfig.Instance.LinkIT.ResponseDir));
            Console.WriteLine(string.Format("> {0}: IncomingDir <{1}>", Directory.Exists(LinkITConfig.Instance.LinkIT.IncomingDir) ? "OK" : "ERROR", LinkITConfig.Instance.LinkIT.IncomingDir));
            Console.WriteLine(string.Format("> {0}: ResasZalvaren <{1}>", Directory.Exists(LinkITConfig.Instance.LinkIT.ResaZalvaren) ? "OK" : "ERROR", LinkITConfig.Instance.LinkIT.ResaZalvaren));
            Console.WriteLine(string.Format("> {0}: ErrorDir <{1}>", Directory.Exists(LinkITConfig.Instance.LinkIT.ErrorDir) ? "OK" : "ERROR", LinkITConfig.Instance.LinkIT.ErrorDir));
            Console.WriteLine(string.Format("> {0}: ProcessingDir <{1}>", Directory.Exists(LinkITConfig.Instance.LinkIT.ProcessingDir) ? "OK" : "ERROR", LinkITConfig.Instance.LinkIT.ProcessingDir));
            Console.WriteLine();

            DirectoryScanner.Instance.EchoToSendDir();
        }

        #region Directories
        /// <summary>
        /// Does nothing if the folder exists. DirectoryInfo.Create also creates any missing parent
        /// folders.
        /// </summary>
        public void CreateDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                log.InfoFormat("Création du répertoire: {0}", path);
                Console.WriteLine(string.Format("Création du répertoire: {0}", path));
                DirectoryInfo di = new DirectoryInfo(path);
                di.Create();
            }
        }
        /// <summary>
        /// Folders are created in this order, each skipped if it already exists.
        /// </summary>
        public void CreateDirectories()
        {
            CreateDirectory(LinkIT.ToSendDir);
            CreateDirectory(LinkIT.SentDir);
            CreateDirectory(LinkIT.ResponseDir);
            CreateDirectory(LinkIT.IncomingDir);
            CreateDirectory(LinkIT.ErrorDir);
            CreateDirectory(LinkIT.ProcessingDir);
            // ResaZalvaren comes last because it only resolves after IncomingDir exists.
            CreateDirectory(LinkIT.ResaZalvaren);
        }

        #endregion

   }
}
