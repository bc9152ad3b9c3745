/*
 * Base class for the template classes: a subclass's Execute emits text through the protected write
 * helpers, and Generate points those helpers at a caller's TextWriter for one Execute call.
 * GenerateString wraps that in a StringWriter and returns the text. Write HTML-encodes values,
 * while WriteLiteral writes text unchanged. WriteAttribute builds name="value" pairs and leaves
 * the whole attribute out when every supplied value is null or false.
 */
#pragma warning disable 1591

namespace PririNix.Welbelor.Templates
{
    #line hidden
    using System;
    
    #line 2 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
    using PririNix.Welbelor.Models;
    
    #line default
    #line hidden
    using System.IO;
    using System.Net;
    
    public abstract class TplHotelResNotifRQBase
    {
        /// <summary>
        /// Non-null only while Generate is running, so the write helpers may only be called from
        /// inside Execute.
        /// </summary>
        private TextWriter __razor_writer;
        public abstract void Execute();
        public string GenerateString()
        {
            using (var writer = new StringWriter())
            {
                Generate(writer);
                return writer.ToString();
            }
        }
        public void Generate(TextWriter writer)
        {
            this.__razor_writer = writer;
            Execute();
            this.__razor_writer = null;
        }
        protected void WriteLiteral(string value)
        {
            this.__razor_writer.Write(value);
        }
        
        protected static void WriteLiteralTo(TextWriter writer, string value)
        {
            writer.Write(value);
        }
        
        protected void Write(object value)
        {
            WriteTo(this.__razor_writer, value);
        }
        
        protected static void WriteTo(TextWriter writer, object value)
        {
            // A null value writes nothing at all.
            if (value == null)
                return;
            // An Action<TextWriter> value is called with the writer and is not encoded; any other
            // value is turned into a string and HTML-encoded, so "A&B" is written as "A&amp;B".
            var helper = value as Action<TextWriter>;
            if (helper != null)
                helper(writer);
            else
                writer.Write(WebUtility.HtmlEncode(value.ToString()));
        }
        
        protected void WriteAttribute(string name, string prefix, string suffix, params Tuple<string, object, bool>[] values)
        {
            WriteAttributeTo(this.__razor_writer, name, prefix, suffix, values);
        }
        /// <summary>
        /// Generated templates pass a single value wrapped in an extra Tuple; this unwraps it to
        /// one attribute part.
        /// </summary>
        protected void WriteAttribute(string name, string prefix, string suffix, Tuple<Tuple<string, object, bool>> value)
        {
            WriteAttributeTo(this.__razor_writer, name, prefix, suffix, value.Item1);
        }
        protected static void WriteAttributeTo(TextWriter writer, string name, string prefix, string suffix, params Tuple<string, object, bool>[] values)
        {
            // With no parts at all, the attribute is still written empty, e.g. ` Id=""`.
            if (values.Length == 0)
            {
                writer.Write(prefix);
                writer.Write(suffix);
                return;
            }
            bool first = true;
            bool wroteSomething = false;
            for (var i = 0; i < values.Length; i++)
            {
                var attributeValue = values[i];
                var x = attributeValue.Item1;
                var val = attributeValue.Item2;
                var literal = attributeValue.Item3;
                if (val == null)
                    continue;
                string resolvedAttribute;
                // A true bool writes the attribute name as its value (name "checked" gives
                // checked="checked"); a false bool is skipped like null.
                var flag = val as bool?;
                if (flag.HasValue)
                {
                    if (flag == true) resolvedAttribute = name; else continue;
                }
                else
                {
                    // For a value that is neither string nor bool this is null, so the `?? val`
                    // below writes the original object.
                    resolvedAttribute = val as string;
                }
                // The prefix (e.g. ` Id="`) goes before the first written part; each later part is
                // preceded by its own Item1 separator.
                if (first)
                {
                    writer.Write(prefix);
                    first = false;
                }
                else
                {
                    writer.Write(x);
                }
                if (literal)
                    writer.Write(resolvedAttribute ?? val);
                else
                    TplHotelResNotifRQBase.WriteTo(writer, resolvedAttribute ?? val);
                wroteSomething = true;
            }
            // The suffix is written only when the prefix was, so an attribute whose parts were all
            // null or false leaves no output.
            if (wroteSomething)
            {
                writer.Write(suffix);
            }
        }
    }
}
#pragma warning restore 1591
