using System.Data;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>The list of documents attached to a record.</summary>
	public class DocControl : UserControl, IProtectableControl
	{
		/// <summary>The records of the attached documents (null: none).</summary>
		public DataTable DocDataTable { get; set; }

		/// <summary>Documents can be opened but not added or removed.</summary>
		public bool HalfProtected { get; set; }

		public bool Protected { get; set; }
	}
}
