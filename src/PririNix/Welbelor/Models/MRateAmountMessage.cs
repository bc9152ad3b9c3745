/*
 * Parses a rate-amount message: the inventory type code and rate code come from a hyphenated
 * InvCode on the StatusApplicationControl child, and each Rates/Rate child becomes an
 * MRateAmountMessageRate in document order.
 */
namespace PririNix.Welbelor.Models {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using SytaTro;
    using PririNix.Welbelor.Helpers;
    public class MRateAmountMessage {
        public string InvTypeCode    {
            get ; set ; }
        public string RateCode    {
            get ; set ; }
        public List < MRateAmountMessageRate > Rates    {
            get ; set ; }
        public MRateAmountMessage ( ) {
            Rates = new List < MRateAmountMessageRate > ( ) ; }
        public MRateAmountMessage ( XmlElement nodeMessage ) : this ( ) {
            var namespaceManager = new XmlNamespaceManager ( nodeMessage.OwnerDocument.NameTable ) ;
            namespaceManager.AddNamespace ( "x" , nodeMessage.NamespaceURI ) ;
            var statusApplicationControl = nodeMessage.SelectSingleNode ( "x:StatusApplicationControl" , namespaceManager ) ;
            // Codes are set only when InvType is exactly "Type" and InvCode has a hyphen:
            // "DBL-BAR" gives DBL and BAR, "A-B-C" gives A and B and drops C. In every other case
            // both stay null.
            if ( statusApplicationControl != null && statusApplicationControl.Attributes [ "InvType" ].Value == "Type" ) {
                var invCode = statusApplicationControl.Attributes [ "InvCode" ].Value ?? "" ;
                if ( invCode.Contains ( "-" ) ) {
                    var s = invCode.Split ( '-' ) ;
                    InvTypeCode = s [ 0 ] ;
                    RateCode = s [ 1 ] ;
                }
            }
            // The "x" prefix binds to the message element's namespace, so only Rate elements in
            // that namespace are collected.
            var rates = nodeMessage.SelectNodes ( "x:Rates/x:Rate" , namespaceManager ) ;
            if ( rates != null ) {
                foreach ( XmlElement rate in rates )
                    Rates.Add ( new MRateAmountMessageRate ( rate ) ) ;
            }
        }
    }
}
