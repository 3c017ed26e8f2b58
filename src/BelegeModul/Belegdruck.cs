using System.Windows.Forms;
using FormularModul;

namespace BelegeModul
{
	/// <summary>
	/// Prints a document with its print form (through the report kernel).
	/// </summary>
	public class Belegdruck
	{
		/// <summary>Opens the preview of the document (or prints it directly).</summary>
		public void Drucken(Form owner, IBeleg beleg, bool direkt, string titel)
		{
			System.Collections.ArrayList param = new System.Collections.ArrayList();
			param.Add(new FormParam("BelegID", beleg.ID.ToString()));
			PreviewForm frm = new PreviewForm(Benutzerverwaltung.User.Current, 1, 1, (int)beleg.BelegTyp, 0, param);
			WindowsControlLibrary.MdiHelper.AddChild(frm, owner);
		}
	}
}
