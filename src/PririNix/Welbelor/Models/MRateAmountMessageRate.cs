/*
 * Parses one Rate element: its Start and End dates and weekday flags come from attributes, and
 * each BaseByGuestAmts/BaseByGuestAmt child becomes an MBaseByGuestAmt, in document order.
 */
namespace PririNix.Welbelor.Models {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml;
    using SytaTro;
    using PririNix.Welbelor.Models;
    public class MRateAmountMessageRate {
        public DateTime Start    {
            get ; set ; }
        public DateTime End    {
            get ; set ; }
        public bool Weds    {
            get ; set ; }
        public bool Tue    {
            get ; set ; }
        public bool Thur    {
            get ; set ; }
        public bool Sun    {
            get ; set ; }
        public bool Sat    {
            get ; set ; }
        public bool Mon    {
            get ; set ; }
        public bool Fri    {
            get ; set ; }
        /// <summary>
        /// A public field filled by the parsing constructor, which chains to the parameterless one
        /// so the list exists before anything is added.
        /// </summary>
        public List < MBaseByGuestAmt > BaseByGuestAmts    ;
        public MRateAmountMessageRate ( ) {
            BaseByGuestAmts = new List < MBaseByGuestAmt > ( ) ;
        }
        public MRateAmountMessageRate ( XmlElement nodeRate ) : this ( ) {
            var namespaceManager = new XmlNamespaceManager ( nodeRate.OwnerDocument.NameTable ) ;
            namespaceManager.AddNamespace ( "x" , nodeRate.NamespaceURI ) ;
            DateTime dt ;
            // Exact "yyyy-MM-dd" parsing with the invariant culture; a missing or malformed value
            // leaves the date at default(DateTime).
            if ( DateTime.TryParseExact ( nodeRate.Attributes [ "Start" ]?.Value ?? "" , "yyyy-MM-dd" , CultureInfo.InvariantCulture , DateTimeStyles.None , out dt ) ) {
                Start = dt ;
            }
            if ( DateTime.TryParseExact ( nodeRate.Attributes [ "End" ]?.Value ?? "" , "yyyy-MM-dd" , CultureInfo.InvariantCulture , DateTimeStyles.None , out dt ) ) {
                End = dt ;
            }
            // A new object starts with all flags false, so each OR gives true only when the
            // attribute is exactly "1".
            Weds = Weds || ( nodeRate.Attributes [ "Weds" ]?.Value ?? "0" ) == "1" ;
            Tue = Tue || ( nodeRate.Attributes [ "Tue" ]?.Value ?? "0" ) == "1" ;
            Thur = Thur || ( nodeRate.Attributes [ "Thur" ]?.Value ?? "0" ) == "1" ;
            Sun = Sun || ( nodeRate.Attributes [ "Sun" ]?.Value ?? "0" ) == "1" ;
            Sat = Sat || ( nodeRate.Attributes [ "Sat" ]?.Value ?? "0" ) == "1" ;
            Mon = Mon || ( nodeRate.Attributes [ "Mon" ]?.Value ?? "0" ) == "1" ;
            Fri = Fri || ( nodeRate.Attributes [ "Fri" ]?.Value ?? "0" ) == "1" ;
            var baseByGuestAmts = nodeRate.SelectNodes ( "x:BaseByGuestAmts/x:BaseByGuestAmt" , namespaceManager ) ;
            if ( baseByGuestAmts != null ) {
                foreach ( XmlNode baseByGuestAmt in baseByGuestAmts ) {
                    // The path selects only element nodes, so each "as XmlElement" cast yields the
                    // element itself.
                    BaseByGuestAmts.Add ( new MBaseByGuestAmt ( baseByGuestAmt as XmlElement ) ) ;
                }
            }
        }
    }
}
