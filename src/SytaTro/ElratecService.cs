/*
 * Loads one XML file and wraps it in a rate-amount or an inventory-count model, chosen by the name
 * of its document element. The kind is recorded in objectType. The path is fixed at construction,
 * Load is then called, and callers cast the returned object according to objectType.
 */
using System;
using System.IO;
using System.Xml;
using log4net;
using PririNix.Welbelor.Models;

namespace SytaTro
{
    public class ElratecService
    {

        private static readonly ILog log = LogManager.GetLogger(typeof(ElratecService));

        public FileInfo fileInfo { get; private set; }

        public ZalvarenObjectType objectType { get; private set; }

        /// <summary>
        /// objectType starts as Unknow and changes only when Load recognizes the root element.
        /// </summary>
        public ElratecService(string filename)
        {
            this.fileInfo = new FileInfo(filename);
            this.objectType = ZalvarenObjectType.Unknow;
        }

        public ElratecService()
        {
            this.fileInfo = null;
        }

        /// <summary>
        /// Compares the qualified element name, so a root written with a prefix does not match. A
        /// null document or a missing root element gives Unknow.
        /// </summary>
        ZalvarenObjectType DetectAction(XmlDocument doc)
        {
            if (doc != null)
            {
                if (doc.DocumentElement != null)
                {
                    if (doc.DocumentElement.Name == "OTA_HotelRateAmountNotifRQ")
                    {
                        return ZalvarenObjectType.Rate;
                    }
                    if (doc.DocumentElement.Name == "OTA_HotelInvCountNotifRQ")
                    {
                        return ZalvarenObjectType.Inventory;
                    }
                }
            }

            return ZalvarenObjectType.Unknow;
        }

        /// <summary>
        /// Throws when the file does not exist. It returns null for an unrecognized root and then
        /// leaves objectType unchanged. Progress goes to both the console and the log through
        /// LogInfoFormat.
        /// </summary>
        public Object Load()
        {
            log.LogInfoFormat("Chargement du fichier <{0}>", fileInfo.FullName);

            if (!fileInfo.Exists)
            {
                throw new Exception(string.Format("Fichier non trouvé <{0}>", fileInfo.FullName));
            }

            XmlDocument doc = XmlHelper.LoadFileToXmlDocument(fileInfo);
            ZalvarenObjectType action = DetectAction(doc);

            log.LogInfoFormat("Action <{0}>", action.ToString());
            if (action == ZalvarenObjectType.Rate)
            {
                objectType = action;
                return new MHotelRateAmountNotifRQ(doc);
            }

            if (action == ZalvarenObjectType.Inventory)
            {
                objectType = action;
                return new MHotelInvCountNotifRQ(doc);
            }

            return null;
        }
    }

}
