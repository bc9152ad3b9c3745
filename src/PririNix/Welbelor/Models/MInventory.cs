/*
 * Reads one inventory element into a flat object. The code, type, date range and weekday flags
 * come from its StatusApplicationControl child, and the count and count type come from the first
 * InvCounts/InvCount. A namespace manager binds the prefix "x" to the element's own namespace URI,
 * so the prefixed XPath paths match children in that same namespace.
 */
namespace PririNix.Welbelor.Models {
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Xml;
    using SytaTro;
    public class MInventory {
        public string InvCode    {
            get ; set ; }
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
        public int Count    {
            get ; set ; }
        public int CountType    {
            // The default of 1 equals the parser's fallback when InvCount or its CountType
            // attribute is missing.
            get ; set ; } = 1 ;
        public string InvType    {
            get ; set ; }
        public MInventory ( ) { }

        public MInventory ( XmlElement nodeInventory ) : this ( ) {
            var namespaceManager = new XmlNamespaceManager ( nodeInventory.OwnerDocument.NameTable ) ;
            namespaceManager.AddNamespace ( "x" , nodeInventory.NamespaceURI ) ;
            var statusApplicationControl = nodeInventory.SelectSingleNode ( "x:StatusApplicationControl" , namespaceManager ) ;
            InvCode = statusApplicationControl.Attributes [ "InvCode" ]?.Value ?? "" ;
            InvType = statusApplicationControl.Attributes [ "InvType" ]?.Value ?? "" ;
            // Keeps only the text before the first hyphen, so "DBL-BAR" becomes "DBL"; a code
            // without a hyphen is kept whole.
            if ( InvCode.Contains ( "-" ) )
                InvCode = InvCode.Split ( '-' ) [ 0 ] ;
            DateTime dt ;
            // The parse uses an exact, culture-invariant "yyyy-MM-dd" format; a missing or
            // differently formatted value leaves Start, or End below, at default(DateTime).
            if ( DateTime.TryParseExact ( statusApplicationControl.Attributes [ "Start" ]?.Value ?? "" , "yyyy-MM-dd" , CultureInfo.InvariantCulture , DateTimeStyles.None , out dt ) ) {
                Start = dt ;
            }
            if ( DateTime.TryParseExact ( statusApplicationControl.Attributes [ "End" ]?.Value ?? "" , "yyyy-MM-dd" , CultureInfo.InvariantCulture , DateTimeStyles.None , out dt ) ) {
                End = dt ;
            }
            // Only the exact value "1" sets a day flag; "true", "0" or a missing attribute leave
            // it false.
            if ( ( statusApplicationControl.Attributes [ "Weds" ]?.Value ?? "0" ) == "1" ) {
                Weds = true ;
            }
            if ( ( statusApplicationControl.Attributes [ "Tue" ]?.Value ?? "0" ) == "1" ) {
                Tue = true ;
            }
            if ( ( statusApplicationControl.Attributes [ "Thur" ]?.Value ?? "0" ) == "1" ) {
                Thur = true ;
            }
            if ( ( statusApplicationControl.Attributes [ "Sun" ]?.Value ?? "0" ) == "1" ) {
                Sun = true ;
            }
            if ( ( statusApplicationControl.Attributes [ "Sat" ]?.Value ?? "0" ) == "1" ) {
                Sat = true ;
            }
            if ( ( statusApplicationControl.Attributes [ "Mon" ]?.Value ?? "0" ) == "1" ) {
                Mon = true ;
            }
            if ( ( statusApplicationControl.Attributes [ "Fri" ]?.Value ?? "0" ) == "1" ) {
                Fri = true ;
            }
            // Only the first InvCount is read. Without one, Count becomes 0 and CountType 1, and
            // int.Parse throws FormatException on non-integer text.
            var invCount = nodeInventory.SelectSingleNode ( "x:InvCounts/x:InvCount" , namespaceManager ) ;
            Count = int.Parse ( invCount?.Attributes [ "Count" ]?.Value ?? "0" ) ;
            CountType = int.Parse ( invCount?.Attributes [ "CountType" ]?.Value ?? "1" ) ;
        }
    }
}
