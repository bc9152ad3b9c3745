/*
 * Holds one reservation service and parses it from a Service element. Identifiers come from the
 * element's attributes, the unit count and after-tax amount from Price, and the guest count, dates
 * and description from ServiceDetails.
 */
namespace PririNix.Welbelor.Models {
    using System;
    using System.Xml;
    using SytaTro;
    public class MResaServiceGuestCount    {
        public string AgeQualifyingCode    {
            get ; set ; } = "" ;
        public string Count    {
            get ; set ; } = "" ;
    }
    public class MResaService    {
        public string ID    {
            get ; set ; }
        public string ServiceInventoryCode    {
            get ; set ; }
        public string ServiceRPH    {
            get ; set ; }
        /// <summary>
        /// Kept as raw attribute text, "" when missing, with no conversion to a number.
        /// </summary>
        public string NumberOfUnits    {
            get ; set ; }
        public int GuestCount    {
            get ; set ; }
        public DateTime Start    {
            get ; set ; }
        public DateTime End    {
            get ; set ; }
        public double AmountAfterTax    {
            get ; set ; }
        /// <summary>
        /// Recomputed from AmountAfterTax on every read.
        /// </summary>
        public string AmountAfterTaxFormated    {
            get {
                return AmountAfterTax.ToEnString ( ) ; } }
        public string Comment    {
            get ; set ; }
        public MResaService ( ) { }
        public MResaService ( XmlElement nodeService ) : this ( ) {
            ID = nodeService.Attributes [ "ID" ]?.Value ?? "" ;
            ServiceInventoryCode = nodeService.Attributes [ "ServiceInventoryCode" ]?.Value ?? "" ;
            ServiceRPH = nodeService.Attributes [ "ServiceRPH" ]?.Value ?? "" ;
            NumberOfUnits = nodeService.SelectSingleNode ( "Price/@NumberOfUnits" )?.InnerText??"" ;
            // Reading the attribute node's InnerText returns its value; when DecimalPlaces is
            // missing, "" is passed with 2 as the other argument.
            var decAfterTax = ( nodeService.SelectSingleNode ( "Price/Base/@DecimalPlaces" )?.InnerText ?? "" ).StrToIntDef ( 2 ) ;
            this.AmountAfterTax = ( nodeService.SelectSingleNode ( "Price/Base/@AmountAfterTax" )?.InnerText ?? "" ).StrToDoubleDecimalPlacesDef ( decAfterTax ) ;
            // Only the first GuestCount's Count is read; the counts of later GuestCount elements
            // are not added to it.
            GuestCount = ( nodeService.SelectSingleNode ( "ServiceDetails/GuestCounts/GuestCount/@Count" )?.InnerText ?? "" ).StrToIntDef ( 0 ) ;
            var ts = nodeService.SelectSingleNode ( "ServiceDetails/TimeSpan" ) ;
            Start = ( ts?.Attributes [ "Start" ]?.Value ?? "" ).StrToDateTimeDef ( "yyyy-MM-dd" ) ;
            End = ( ts?.Attributes [ "End" ]?.Value ?? "" ).StrToDateTimeDef ( "yyyy-MM-dd" ) ;
            Comment = nodeService.SelectSingleNode ( "ServiceDetails/ServiceDescription/Text" )?.InnerText ?? "" ;
        }
    }
}
