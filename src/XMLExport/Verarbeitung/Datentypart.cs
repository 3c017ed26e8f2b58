using System.Windows.Forms;
using Fenvito.Globalization;

namespace XMLExport.Verarbeitung
{
    /// <summary>
    /// Typ für den XML-Export
    /// </summary>
    /// <para>einfach:       Simple == datatype ist IConvertable</para>
    /// <para>komplex:       Complex == aggregation in datatype möglich</para>
    /// <para>extern:        Complex_ext == datatype kann über Nodename ermittelt werden</para>
    public enum Datentypart { Simple = 1, Complex = 2, Extern = 3, keine = 4 }
}
