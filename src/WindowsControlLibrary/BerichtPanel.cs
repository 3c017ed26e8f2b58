using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The page of one kind of special report in the special-reports window: its parameters and
	/// result, and the window's commands (new, save, load, delete, print, create).
	/// </summary>
	public abstract class BerichtPanel : UserControl
	{
		/// <summary>The report window's command buttons, which the page enables and names.</summary>
		public SpezialBerichtKnöpfe form = new SpezialBerichtKnöpfe();

		protected ToolTip toolTip = new ToolTip();

		/// <summary>Sets the page up once it is shown.</summary>
		public virtual void InitForm() { }

		/// <summary>The kind of report the page makes.</summary>
		public abstract SpezialBerichtTyp SpezialBerichtTyp { get; }

		public virtual void Neu() { }

		public virtual void Speichern() { }

		public virtual void Laden(int BerichtID) { }

		public virtual void Löschen() { }

		public virtual void Drucken() { }

		/// <summary>Computes the report from the parameters.</summary>
		public virtual void BerichtErstellen() { }
	}
}
