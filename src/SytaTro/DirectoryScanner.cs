/*
 * Works on the exchange folders named in LinkITConfig.Instance.LinkIT. It lists the files waiting
 * in the to-send folder with their XML root element name, and moves files between folders without
 * overwriting existing files. One shared instance is exposed through Instance. Every move goes
 * through MoveFileToFolder, which requires the destination to exist and picks a free name through
 * UniqueFileName. Folder paths are read from the configuration on each call, so the configuration
 * must be loaded first.
 */
using System;
using System.IO;
using System.Collections.Generic;
using log4net;

namespace SytaTro
{
    public class DirectoryScanner
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DirectoryScanner));
        /// <summary>
        /// Built once at type initialization; the empty static constructor makes the runtime run
        /// this initializer no earlier than the first use of the type.
        /// </summary>
        private static readonly DirectoryScanner instance = new DirectoryScanner();

        #region constructor

        /// <summary>
        /// A private constructor means Instance is the only way to reach the scanner.
        /// </summary>
        private DirectoryScanner() { }

        static DirectoryScanner() { }

        #endregion

        #region properties

        public static DirectoryScanner Instance
        {
            get
            {
                return instance;
            }
        }

        #endregion

        /// <summary>
        /// Prints nothing when the to-send folder is missing. Otherwise it scans in read-only mode,
        /// so files reported as invalid stay where they are.
        /// </summary>
        public void EchoToSendDir()
        {
            if (Directory.Exists(LinkITConfig.Instance.LinkIT.ToSendDir))
            {
                Console.WriteLine("Fichiers à envoyer");
                var files = FetchFilesToSend(true);
                if (files.Count == 0)
                {
                    Console.WriteLine("> aucun");
                }
                foreach (var file in files)
                {
                    Console.WriteLine("> {0}: {1}", file.Key.Name, file.Value);
                }
            }
        }

        /// <summary>
        /// Maps each valid file to the local name of its root element, scanning only the top level
        /// of the to-send folder. It throws if that folder is missing. A file that fails to load,
        /// or whose root name is empty, is reported and left out of the result; when readOnly is
        /// false it is also moved to the error folder.
        /// </summary>
        public Dictionary<FileInfo, string> FetchFilesToSend(bool readOnly)
        {
            CheckDirectory(LinkITConfig.Instance.LinkIT.ToSendDir);

            Dictionary<FileInfo, string> esFiles = new Dictionary<FileInfo, string>();
            DirectoryInfo directoryInfo = new DirectoryInfo(LinkITConfig.Instance.LinkIT.ToSendDir);
            foreach (FileInfo file in directoryInfo.GetFiles())
            {
                try
                {
                    string root = XmlHelper.RootElementLocalName(XmlHelper.LoadFileToXmlDocument(file));
                    // An empty root name is thrown as an error so that it goes through the same
                    // catch path as a load failure.
                    if (root == "")
                    {
                        throw new Exception("Fichier vide");
                    }
                    esFiles.Add(file, root);
                }
                catch (Exception e)
                {
                    Console.WriteLine("> {0}: Invalide", file.Name);
                    log.ErrorFormat("{0} invalide: {1}", file.Name, e.Message);
                    if (!readOnly)
                    {
                        MoveFileToErrorDir(file);
                    }
                }
            }

            return esFiles;
        }

        /// <summary>
        /// The destination is checked first, so a missing folder throws before any file is touched.
        /// The returned FileInfo points at the new location.
        /// </summary>
        public FileInfo MoveFileToFolder(FileInfo fi, DirectoryInfo destination)
        {
            CheckDirectory(destination.FullName);
            // The original file name is kept, and any clash is resolved with a numeric suffix.
            string transitFile = System.IO.Path.Combine(destination.FullName, fi.Name);
            FileInfo fTransit = new FileInfo(UniqueFileName(transitFile));
            log.DebugFormat("Déplacement du fichier <{0}> vers <{1}>", fi.FullName, fTransit.FullName);
            File.Move(fi.FullName, UniqueFileName(transitFile));
            return fTransit;
        }

        public FileInfo MoveFileToErrorDir(FileInfo fi)
        {
            return MoveFileToFolder(fi, new DirectoryInfo(LinkITConfig.Instance.LinkIT.ErrorDir));            
        }

        public FileInfo MoveFileToProcessingDir(FileInfo fi)
        {
            return MoveFileToFolder(fi, new DirectoryInfo(LinkITConfig.Instance.LinkIT.ProcessingDir));
        }

        public FileInfo MoveFileToSentDir(FileInfo fi)
        {
            return MoveFileToFolder(fi, new DirectoryInfo(LinkITConfig.Instance.LinkIT.SentDir));
        }

        public FileInfo MoveFileToResponseDir(FileInfo fi)
        {
            return MoveFileToFolder(fi, new DirectoryInfo(LinkITConfig.Instance.LinkIT.ResponseDir));
        }

        public FileInfo MoveFileToIncomingDir(FileInfo fi)
        {
            return MoveFileToFolder(fi, new DirectoryInfo(LinkITConfig.Instance.LinkIT.IncomingDir));
        }

        /// <summary>
        /// Only checks; it never creates the folder, unlike LinkITConfig.CreateDirectory.
        /// </summary>
        public void CheckDirectory(string directoryName)
        {
            if (!Directory.Exists(directoryName))
            {
                throw new Exception(string.Format("Répertoire non trouvé <{0}>", directoryName));
            }
        }

        /// <summary>
        /// Only computes a free path in the sent folder; nothing is created or moved.
        /// </summary>
        public string FileInSentFolder(string name)
        {
            var di = new DirectoryInfo(LinkITConfig.Instance.LinkIT.SentDir);
            return UniqueFileName(System.IO.Path.Combine(di.FullName, name));
        }
        public string FileInIncomingFolder(string name)
        {
            var di = new DirectoryInfo(LinkITConfig.Instance.LinkIT.IncomingDir);
            return UniqueFileName(System.IO.Path.Combine(di.FullName, name));
        }

        /// <summary>
        /// Returns the name unchanged when no such file exists. Otherwise it inserts "-NN" before
        /// the extension, counting up from 00 until the name is free. Example: with "a.xml" and
        /// "a-00.xml" both present, the result is "a-01.xml". D2 is only a minimum width, so after
        /// 99 the suffix grows to three digits.
        /// </summary>
        public string UniqueFileName(string filename)
        {
            string result = filename;

            if (File.Exists(filename))
            {
                FileInfo fi = new FileInfo(filename);
                int iteration = 0;
                bool bExists = true;
                while (bExists)
                {
                    string newName = string.Format("{0}-{1}{2}", fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length), iteration.ToString("D2"), fi.Extension);
                    string newPath = System.IO.Path.Combine(fi.Directory.FullName, newName);
                    if (File.Exists(newPath))
                    {
                        ++iteration;
                    }
                    else
                    {
                        bExists = false;
                        result = newPath;
                    }
                }
            }

            return result;
        }
    }
}
