/*
 * Builds one price for a number of guests from an OTA amount XML element, reading the age code,
 * guest count, amount and currency from its attributes and using defaults when they are missing.
 * The amount is parsed with en-US rules, so a dot is the decimal separator.
 */
using System;
using System.Xml;
using SytaTro;
using log4net;

namespace PririNix.Welbelor.Models
{
    public class MBaseByGuestAmt
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(MBaseByGuestAmt));
        public string AgeQualifyingCode { get; set; }
        public int NumberOfGuests { get; set; }
        public double AmountAfterTax { get; set; }
        public string AmountAfterTaxFormated
        {
            get
            {
                return AmountAfterTax.ToDecimalPlacesString(2, true);
            }
        }

        public string CurrencyCode { get; set; }

        public MBaseByGuestAmt()
        {
            // Keeps the guest count at one for objects built without XML; the XML constructor
            // chains here first, so this is also its starting value.
            NumberOfGuests = 1;
        }
        public MBaseByGuestAmt(XmlElement nodeAmt) : this()
        {
            AgeQualifyingCode = nodeAmt.Attributes["AgeQualifyingCode"]?.Value ?? "10";
            NumberOfGuests = (nodeAmt.Attributes["NumberOfGuests"]?.Value??"").StrToIntDef(1);

            // Récuperer les prix TTC si fourni
            var amount = nodeAmt.Attributes["AmountAfterTax"]?.Value ?? "";

            // sinon les prix HT
            if (amount == "")
            {
                amount = nodeAmt.Attributes["AmountBeforeTax"]?.Value ?? "";
            }
            try
            {
                AmountAfterTax = Convert.ToDouble(amount, new System.Globalization.CultureInfo("en-US"));
            }
            catch (Exception ex)
            {
                LogHelper.LogError(log, ex);
                AmountAfterTax = 0;
            }
            CurrencyCode = nodeAmt.Attributes["CurrencyCode"]?.Value ?? "";
        }
    }
}
