/*
 * Translates between XML Schema type names, .NET types and their values for the XML export. The
 * name mappings and classification helpers decide how a type is treated, XMLTypBestimmung turns a
 * value into element text for XMLNeu, and NetWerttypBestimmung parses such text back into a value.
 * All members are static and share no state, and names or types not listed yield null.
 */
using System;
using WindowsControlLibrary;
using System.Xml;

namespace XMLExport.Verarbeitung
{
    public class MappingNetToXMLDatatype
    {

        /// <summary>
        /// Matching is exact and case-sensitive, so "String" or "Int" yields null. A null argument
        /// throws on the first Equals. xs:byte is signed and maps to SByte, while unsignedByte maps
        /// to Byte, and the unbounded integer kinds such as nonNegativeInteger map to Decimal.
        /// </summary>
        public static Type getNetTypefromXML(String XmlType)
        {
            if (XmlType.Equals("string"))
                return typeof(String);

            else if (XmlType.Equals("int") || XmlType.Equals("integer"))
                return typeof(Int32);

            else if (XmlType.Equals("boolean"))
                return typeof(Boolean);

            else if (XmlType.Equals("dateTime") || XmlType.Equals("Date") || XmlType.Equals("date"))
                return typeof(DateTime);//datetime, _Wert nicht möglich

            else if (XmlType.Equals("decimal"))
                return typeof(Decimal);

            else if (XmlType.Equals("double"))
                return typeof(Double);

            else if (XmlType.Equals("Byte") || XmlType.Equals("byte"))
                return typeof(SByte);

            else if (XmlType.Equals("duration"))
                return typeof(TimeSpan);

            else if (XmlType.Equals("float"))
                return typeof(Single);

            else if (XmlType.Equals("hexBinary"))
                return typeof(Byte[]);

            else if (XmlType.Equals("long"))
                return typeof(Int64);

            else if (XmlType.Equals("nonNegativeInteger"))
                return typeof(Decimal);

            else if (XmlType.Equals("nonPositiveInteger"))
                return typeof(Decimal);

            else if (XmlType.Equals("positiveInteger"))
                return typeof(Decimal);

            else if (XmlType.Equals("short"))
                return typeof(Int16);

            else if (XmlType.Equals("unsignedByte"))
                return typeof(Byte);

            else if (XmlType.Equals("unsignedInt"))
                return typeof(UInt32);

            else if (XmlType.Equals("unsignedLong"))
                return typeof(UInt64);

            else if (XmlType.Equals("unsignedShort"))
                return typeof(UInt16);

            else
                return null;
        }

        /// <summary>
        /// Compares only Type.Name, so the namespace is ignored and a byte array matches "Byte[]".
        /// This is not the exact inverse of getNetTypefromXML: "integer" maps to Int32 and back to
        /// "int", "nonNegativeInteger" comes back as "decimal", and UInt32 or TimeSpan return null.
        /// </summary>
        public static String getXMLTypefromNET(Type t)
        {
            if (t.Name.Equals("Int32"))
                return "int";

            else if (t.Name.Equals("Int64"))
                return "long";

            else if (t.Name.Equals("Int16"))
                return "short";

            else if (t.Name.Equals("String"))
                return "string";

            else if (t.Name.Equals("DateTime"))
                return "dateTime";

            else if (t.Name.Equals("Boolean"))
                return "boolean";

            else if (t.Name.Equals("SByte"))
                return "byte";

            else if (t.Name.Equals("Decimal"))
                return "decimal";

            else if (t.Name.Equals("Double"))
                return "double";

            else if (t.Name.Equals("Byte[]"))
                return "hexBinary";

            else if (t.Name.Equals("Single"))
                return "float";

            else if (t.Name.Equals("Byte"))
                return "unsignedByte";

            else
                return null;
        }

        public static bool TypeIsPrimitive(Type t)
        {
            if (t != null)
            {
                // Counts as primitive: the CLR primitives (Int32, Boolean, Double, Char and so
                // on), String, Decimal, FenvitoDate and DateTime matched by name, and enums. A
                // null type gives false.
                if (t.IsPrimitive || t.Name.Equals("String") || t.Name.Equals("Decimal") || t.Name.Equals("FenvitoDate") ||
                    t.Name.Equals("DateTime") || TypeIsENum(t))
                    return true;
                else
                    return false;
            }
            return false;
        }

        public static bool TypeIsENum(Type t)
        {
            // Only types whose direct base class is EnumWrapper qualify, so a class two levels
            // below EnumWrapper is not treated as an enum. A null argument throws here.
            if (t.BaseType == typeof(EnumWrapper) || t.IsEnum)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Liefert passenden Net-Typen für FenvitoTyp
        /// </summary>
        /// <param name="zt">Fenvito-Typ</param>
        public static Type GetTypeFromFenvito(Type zt)
        {
            // Enums and EnumWrapper types are exported as strings, and FenvitoDate as DateTime.
            // Any other type is returned unchanged.
            if (zt == typeof(FenvitoDate))
                return typeof(DateTime);
            if (zt.IsEnum)
                return typeof(String);
            if(zt.BaseType == typeof(EnumWrapper))
                return typeof(String);

            return zt;//falls kein Typ bekannt ist, einfach zurückliefern
        }

        /// <summary>
        /// Liefert den Wert des Objekts im XML-Format zurück
        /// </summary>
        /// <param name="o">Objekt, dessen Wert geliefert werden soll</param>
        public static String XMLTypBestimmung(object o)
        {
            // A null value becomes an empty string. GetFieldContent passes this on, and
            // WriteSubElement then marks the element with xsi:nil="true".
            if (o == null)
                return "";

            Type t = o.GetType();

            // The type tests are exact, so only these boxed types go through XmlConvert, which
            // writes culture-independent forms. For example, true becomes "true" rather than
            // "True", and 1.5m becomes "1.5" whatever the current decimal separator.
            if (t == typeof(decimal))
                return XmlConvert.ToString((decimal)o);

            if (t == typeof(bool))
                return XmlConvert.ToString((bool)o);

            if (t == typeof(FenvitoDate))
            {
                DateTime d = ((FenvitoDate)o).Date;
                return XmlConvert.ToString(d, XmlDateTimeSerializationMode.Unspecified);
            }
            if (t == typeof(DateTime))
                return XmlConvert.ToString((DateTime)o, XmlDateTimeSerializationMode.Unspecified);

            if (t == typeof(double))
                return XmlConvert.ToString((double)o);

            if (t == typeof(float))
                return XmlConvert.ToString((float)o);

            // Everything else, including ints, strings and enums, uses ToString. An enum therefore
            // yields its member name, which is consistent with GetTypeFromFenvito reporting enums
            // as String.
            return o.ToString();
        }

        /// <summary>
        /// Parses XML text into a value of type t, as the inverse of XMLTypBestimmung. Types not
        /// listed, including enums and a null t, give null.
        /// </summary>
        public static Object NetWerttypBestimmung(String o, Type t)
        {
            try
            {
                if (t == typeof(bool))
                {
                    return XmlConvert.ToBoolean(o);
                }

                else if (t == typeof(FenvitoDate) || t == typeof(DateTime))
                {
                    DateTime d = XmlConvert.ToDateTime(o, XmlDateTimeSerializationMode.Unspecified);
                    // Requests for FenvitoDate and for DateTime both return a FenvitoDate wrapping
                    // the parsed value, never a plain DateTime.
                    return new FenvitoDate(d);
                }

                else if (t == typeof(decimal))
                {
                    return XmlConvert.ToDecimal(o);
                }

                else if (t == typeof(short))
                {
                    return XmlConvert.ToInt16(o);
                }

                else if (t == typeof(int))
                {
                    return XmlConvert.ToInt32(o);
                }

                else if (t == typeof(long))
                {
                    return XmlConvert.ToInt64(o);
                }

                else if (t == typeof(byte))
                {
                    return XmlConvert.ToByte(o);
                }

                else if (t == typeof(sbyte))
                {
                    return XmlConvert.ToSByte(o);
                }

                else if (t == typeof(double))
                {
                    return XmlConvert.ToDouble(o);
                }

                else if (t == typeof(float))
                {
                    return XmlConvert.ToSingle(o);
                }
                else if (t == typeof(string))
                {
                    return o;
                }
                else
                    return null;
            }
            catch
            {
                // Every exception is swallowed, so malformed or out-of-range text yields null. For
                // example, "300" with t = byte overflows 0..255 and returns null instead of
                // throwing.
                return null;
            }
        }
    }
}
