using System;
using System.Windows.Forms;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Tabs of a text in each of the tenant's languages, one page a language.
	/// </summary>
	public class MehrsprachenTextTab : TabControl, IProtectableControl
	{
		/// <summary>The control takes the focus when its text is updated.</summary>
		public bool StealFocusOnUpdate { get; set; }

		/// <summary>Identifies the control's text among the program's multilingual texts.</summary>
		public Guid ControlGuid { get; set; }

		/// <summary>The multilingual text shown (null: none).</summary>
		public MehrsprachenText MehrsprachenText { get; set; }

		/// <summary>Stores the shown text in every language.</summary>
		public void Speichern()
		{
			if (MehrsprachenText != null)
				MehrsprachenText.Save();
		}

		/// <summary>The shown text was changed in one of the languages.</summary>
		public event EventHandler ContentChanged;

		public User User { get; set; }

		public bool Protected { get; set; }
	}
}
