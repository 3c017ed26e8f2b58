/*
 * One row of a resource list on a planning canvas, drawn either as a work-area label in bold red
 * or as the name of a resource. Rows stack vertically through a static counter: each constructor
 * takes the current count as its row index and sets its rectangle's y to index times 20. Setting
 * Counter resets this to zero, and that must be done before building a new list, or the new rows
 * continue below the earlier ones. Draw shifts the rectangle by the scroll offsets it is given.
 */
using System;
using System.Drawing;

using Fenvito.Globalization;
using WindowsControlLibrary.SpecialControls;

using PPS.Ressourcen;
using PPS.Ressourcen.Pool;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte {
	public class RessourcenObjekt : IZeichenobjekt {
		public const int BALKENOBJEKT_Y_OFFSET = 2;
		public const int BALKENOBJEKT_HEIGHT = 14;
		public const int ABWESENHEITSOBJEKT_Y_OFFSET = 13;
		public const int ABWESENHEITSOBJEKT_HEIGHT = 6;
		/// <summary>
		/// Used both as the height of each row's rectangle and as the vertical step between rows.
		/// </summary>
		public const int RESSOURCENOBJEKT_HEIGHT = 20;

		private static Pen blackPen = new Pen(new SolidBrush(Color.Black), 1);
		private static Font font = new Font("Arial", 10);
		private static Font boldFont = new Font("Arial", 10, FontStyle.Bold);
		private static SolidBrush redBrush = new SolidBrush(Color.Red);
		private static SolidBrush blueBrush = new SolidBrush(Color.Black);
		private static SolidBrush blackBrush = new SolidBrush(Color.DarkBlue);

		/// <summary>
		/// Shared by all instances and increased once per constructor call, so row order follows
		/// the order of construction.
		/// </summary>
		private static int counter = 0;

		private bool aufgeklappt = true;
		private Rectangle rect;
		private IRessourcenInterface iri;
		private string bezeichnung;
		private bool isWerkbereichLabel;
		private	string werkbereichBezeichnung;
		private int werkbereichID;

		public IRessourcenInterface Ressource { 
			get {
				return iri;
			}
			set {
				iri = value;
			}
		}

		public bool Aufgeklappt {
			get {
				return aufgeklappt;
			}
			set {
				aufgeklappt = value;
			}
		}

		public bool IsWerkbereichLabel {
			get {
				return isWerkbereichLabel;
			}
		}

		public int WerkbereichID {
			get {
				return werkbereichID;
			}
		}

		public Rectangle BoundingRectangle {
			get {
				return rect; 
			}
		}

		public string Bezeichnung {
			get {
				// Taken from the resource on first read and cached; stays null while no resource is
				// set.
				if (bezeichnung == null && iri != null)
					bezeichnung = iri.Bezeichnung;

				return bezeichnung;
			}
		}

		public static int Counter {
			// The assigned value is ignored; any assignment resets the counter to 0.
			set {
				counter = 0;
			}
		}

		public RessourcenObjekt(bool isWerkbereichLabel, string werkbereichBezeichnung, IRessourcenInterface iri, int breite, int werkbereichID) {
			this.isWerkbereichLabel = isWerkbereichLabel;
			this.werkbereichBezeichnung = werkbereichBezeichnung;
			this.werkbereichID = werkbereichID;

			this.iri = iri;
			// For example, the third object built after a reset gets index 2, so its rectangle is
			// (0, 40, breite, 20).
			this.rect = new Rectangle(0, counter++ * RESSOURCENOBJEKT_HEIGHT, breite, RESSOURCENOBJEKT_HEIGHT);
		}

		/// <summary>
		/// Casts to the concrete class that matches StrukturTyp; any other type throws an
		/// ApplicationException with a translated message.
		/// </summary>
		private static string BezeichnungExtrahieren(IRessourcenInterface iri) {
			switch (iri.StrukturTyp) {
				case StrukturTyp.Arbeitskraft: return ((Arbeitskraft)iri).Bezeichnung;
				case StrukturTyp.ArbeitskraftGruppe: return ((ArbeitskraftGruppe)iri).Bezeichnung;
				case StrukturTyp.Maschine: return ((Maschine)iri).Bezeichnung;
				case StrukturTyp.MaschinenPool: return ((Maschinenpool)iri).Bezeichnung;
				case StrukturTyp.LohnPool: return ((Lohnpool)iri).Bezeichnung;
				case StrukturTyp.Werkzeug: return ((Werkzeug)iri).Bezeichnung;
				default: throw new ApplicationException(Sprachtools.Translate("Unbekannter StrukturTyp!"));
			}
		}

		#region ICanvasObjekt

		public void Draw(Graphics g, int offsetX, int offsetY) {
			// Rows with zero or negative width are not drawn.
			if (rect.Width < 1)	return;

			Rectangle myRect = new Rectangle(rect.X - offsetX, rect.Y - offsetY, rect.Width, rect.Height);
			g.DrawRectangle(blackPen, myRect);

			if (isWerkbereichLabel) {
				g.DrawString(werkbereichBezeichnung, boldFont, redBrush, myRect.Left + 1, myRect.Top + 3);
			} else {
				// Resources that are not of type Arbeitskraft use blueBrush, which is black;
				// Arbeitskraft rows and rows without a resource use blackBrush, which is dark
				// blue.
				g.DrawString(Bezeichnung, font, (Ressource != null && Ressource.StrukturTyp != StrukturTyp.Arbeitskraft) ? blueBrush : blackBrush, myRect.Left + 3, myRect.Top + 3);
			}
		}
		#endregion
	}
}
