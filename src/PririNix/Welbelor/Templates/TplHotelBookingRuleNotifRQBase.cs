/*
 * Provides the writing helpers that a generated template's Execute uses to emit text into a
 * TextWriter. Generate stores the writer in a field, runs Execute, then clears the field.
 * WriteLiteral, Write and WriteAttribute therefore only work while Generate is running, and one
 * instance cannot render two outputs at once. Plain values are HTML-encoded, and attributes are
 * written only when they have a value.
 */
using System;
using System.IO;
using System.Net;

namespace PririNix.Welbelor.Templates
{
    public abstract class TplHotelBookingRuleNotifRQBase
    {
        /// <summary>
        /// Set only for the length of one Generate call; null otherwise.
        /// </summary>
        System.IO.TextWriter __razor_writer;
        public abstract void Execute();
        /// <summary>Generates a <see cref="String"/> from the content.</summary>
        /// <returns>A <see cref="String"/> that contains the output of the template.</returns>
        public string GenerateString()
        {
            // Renders into a fresh StringWriter and returns its text.
            using (System.IO.StringWriter sb = new System.IO.StringWriter())
            {
                Generate(sb);
                return sb.ToString();
            }
        }
        /// <summary>Writes the contents to the specified TextWriter.</summary>
        /// <param name="writer">The TextWriter to write the contents to.</param>
        public void Generate(System.IO.TextWriter writer)
        {
            __razor_writer = writer;
            Execute();
            __razor_writer = null;
        }
        protected void WriteLiteral(string value)
        {
            __razor_writer.Write(value);
        }
        protected static void WriteLiteralTo(TextWriter writer, string value)
        {
            writer.Write(value);
        }
        protected void Write(object value)
        {
            WriteTo(__razor_writer, value);
        }
        protected static void WriteTo(TextWriter writer, object value)
        {
            // A null value writes nothing; an Action<TextWriter> is invoked to write itself;
            // anything else is written as its HTML-encoded ToString, so & becomes &amp; inside the
            // XML.
            if (value == null)
                return;
            Action<System.IO.TextWriter> action = value as System.Action<System.IO.TextWriter>;
            if (action != null)
                action(writer);
            else
            {
                writer.Write(WebUtility.HtmlEncode(value.ToString()));
            }
        }
        protected void WriteAttribute(string name, string prefix, string suffix, params System.Tuple<string, object, bool>[] values)
        {
            WriteAttributeTo(__razor_writer, name, prefix, suffix, values);
        }
        /// <summary>
        /// With no values, writes the prefix and suffix alone. A null value or a false bool is
        /// skipped, and true writes the attribute name itself. The first written value follows the
        /// prefix, and later ones follow their own Item1 separator. The suffix is written only if a
        /// value was, so an attribute whose only value is null disappears: ApiKey null emits no ID
        /// attribute, while "k1" gives ID="k1".
        /// </summary>
        protected static void WriteAttributeTo(TextWriter writer, string name, string prefix, string suffix, params Tuple<string, object, bool>[] values)
        {
            if (values.Length == 0)
            {
                writer.Write(prefix);
                writer.Write(suffix);
            }
            else
            {
                bool first = true;
                bool wrote = false;
                for (int i = 0; i < values.Length; i++)
                {
                    Tuple<string, object, bool> attr = values[i];
                    string value = attr.Item1;
                    object val = attr.Item2;
                    bool literal = attr.Item3;
                    if (val != null)
                    {
                        string valStr;
                        if ((val as bool?) == true)
                        {
                            valStr = name;
                        }
                        else if ((val as bool?) == false)
                        {
                            continue;
                        }
                        else
                        {
                            valStr = val as string;
                        }
                        if (first)
                        {
                            writer.Write(prefix);
                            first = false;
                        }
                        else
                        {
                            writer.Write(value);
                        }
                        // Literal values skip HTML encoding.
                        if (literal)
                            writer.Write(valStr ?? val);
                        else
                        {
                            TplHotelBookingRuleNotifRQBase.WriteTo(writer, valStr ?? val);
                        }
                        wrote = true;
                    }
                }
                if (wrote)
                    writer.Write(suffix);
            }
        }
    }
}
