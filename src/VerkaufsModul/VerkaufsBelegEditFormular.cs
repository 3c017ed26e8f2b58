/*
 * Builds the editing window of a sales document: the constructor keeps the document, adds a
 * toolbar of five buttons and titles the window with the document number. Toolbar clicks all go to
 * one overridable handler, which here reacts only to the print button by calling Drucken, an empty
 * hook for derived windows.
 */
using System.Windows.Forms;
using BelegeModul;

namespace VerkaufsModul
{
	/// <summary>
	/// The form a sales document is edited in: its toolbar and the document.
	/// </summary>
	public class VerkaufsBelegEditFormular : BelegEditFormularBase
	{
		protected IBeleg beleg;
		protected ToolBar toolBar;
		protected ToolBarButton buAbschließen;
		protected ToolBarButton buÜberführen;
		protected ToolBarButton buÜbernehmen;
		protected ToolBarButton buDrucken;
		protected ToolBarButton buHilfe;

		public VerkaufsBelegEditFormular(IBeleg beleg) : base(beleg)
		{
			this.beleg = beleg;
			toolBar = new ToolBar();
			buAbschließen = new ToolBarButton("Abschließen");
			buÜberführen = new ToolBarButton("Überführen");
			buÜbernehmen = new ToolBarButton("Übernehmen");
			buDrucken = new ToolBarButton("Drucken");
			buHilfe = new ToolBarButton("Hilfe");
			toolBar.Buttons.AddRange(new ToolBarButton[] { buAbschließen, buÜberführen, buÜbernehmen, buDrucken, buHilfe });
			toolBar.ButtonClick += (s, e) => OnToolbarButtonClick(e);
			Controls.Add(toolBar);
			Text = MakeWindowTitle(beleg);
		}

		protected virtual string MakeWindowTitle(IBeleg beleg)
		{
			// A null document gives an empty title rather than an exception.
			return beleg == null ? "" : beleg.BelegNummer;
		}

		protected virtual void Drucken()
		{
		}

		protected virtual void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			if (e.Button == buDrucken)
				Drucken();
		}
	}
}
