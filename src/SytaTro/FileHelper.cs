/*
 * Deletes the files in a single folder that are older than a given number of days and whose
 * extension is in a list. Subfolders are not visited.
 */
using System;
using System.IO;
using System.Collections.Generic;
using log4net;

namespace SytaTro
{
    public static class FileHelper
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(FileHelper));

        /// <summary>
        /// Age is measured by creation time. The extension test is an exact, case-sensitive
        /// List.Contains that includes the dot, so entries must look like ".xml". A missing folder
        /// is a no-op.
        /// </summary>
        public static void RemoveFilesOlderThan(DirectoryInfo directory, int nbDays, List<string> extensions)
        {
            if (!directory.Exists) return;

            var fileEntries = Directory.GetFiles(directory.FullName);

            foreach (string fileName in fileEntries)
            {
                FileInfo fileInfo = new FileInfo(fileName);
                if (fileInfo.CreationTime < DateTime.Now.AddDays(-nbDays))
                {
                    if (extensions.Contains(fileInfo.Extension))
                    {
                        log.InfoFormat("Suppression de <{0}>", fileInfo.FullName);
                        fileInfo.Delete();
                    }
                }
            }
        }
    }
}
