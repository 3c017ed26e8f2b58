using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A tab control of the program's masks.</summary>
	public class FenvitoTabControl : TabControl
	{
		/// <summary>Whether the tenant may add pages of own fields to the control (kept; none are added).</summary>
		public bool Customizable { get; set; }

		/// <summary>Identifies the tab control for the customizing of its pages.</summary>
		public System.Guid ControlGuid { get; set; }
	}
}
