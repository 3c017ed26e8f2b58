/*
 * Edits the settings record. The constructor fills the carrier box from the Transportdienste table
 * in description order, creates the settings object, shows it and starts read-only. Choosing a
 * carrier refills the transport-type and return-type boxes with that carrier's transport types.
 * For that reason MaskenLaden selects the carrier before the two types. Speichern copies the
 * controls back and treats a record that is still modified after Save as refused.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Logistik
{
	/// <summary>
	/// Mask of the logistics settings: the default carrier with its transport type and return type,
	/// the packer, the database path of the shipping software and direct dispatch.
	/// </summary>
	public class LogistikEinrichtungFromular : FenvitoBaseForm
	{
		private FenvitoTabControl tcEinrichtung;
		private TabPage tabEinrichtung;
		private FenvitoComboBox cobTransportdienst;
		private FenvitoComboBox cobTransportart;
		private FenvitoComboBox cobRückgabeart;
		private PersonalModul.PersonalPicker pickerPacker;
		private FenvitoTextBox tbDatenbankPfad;
		private FenvitoCheckBox chDirektversand;
		private LogistikEinrichtung einrichtung;

		public LogistikEinrichtungFromular()
			: base(CallaTia.LizenzTyp.WaWi_Logistik, "00")
		{
			InitializeComponent();
			// Each ID becomes a carrier object, so the boxes hold data objects that Auswählen
			// matches by ID.
			foreach (object id in dbConn.getSingleColumn_Raw("SELECT glTransportdienstID FROM Transportdienste ORDER BY aBezeichnung"))
				cobTransportdienst.Items.Add(new Transportdienste.Transportdienst(Convert.ToInt32(id)));
			cobTransportdienst.SelectedIndexChanged += delegate { TransportartenLaden(); };
			einrichtung = new LogistikEinrichtung();
			MaskenLaden();
			SetEditable(tcEinrichtung, false);
		}

		protected override IDatensatz Datensatz { get { return einrichtung; } }

		private void TransportartenLaden()
		{
			// Both type boxes are cleared first, so with no carrier selected they stay empty.
			cobTransportart.Items.Clear();
			cobRückgabeart.Items.Clear();
			Transportdienste.Transportdienst dienst = cobTransportdienst.SelectedItem as Transportdienste.Transportdienst;
			if (dienst == null)
				return;
			foreach (Transportdienste.Transportart art in dienst.Transportarten)
			{
				cobTransportart.Items.Add(art);
				cobRückgabeart.Items.Add(art);
			}
		}

		/// <summary>
		/// Auswählen clears the selection first, so an ID found in no item (0 for a missing
		/// reference) leaves the box empty. Every item must be a FenvitoDatenklasse, or the cast
		/// throws.
		/// </summary>
		private static void Auswählen(ComboBox box, int id)
		{
			box.SelectedIndex = -1;
			for (int i = 0; i < box.Items.Count; i++)
				if (((Fenvito.Base.FenvitoDatenklasse)box.Items[i]).ID == id)
					box.SelectedIndex = i;
		}

		protected override void MaskenLaden()
		{
			// Selecting the carrier fires TransportartenLaden, which fills the boxes that the next
			// two lines search.
			Auswählen(cobTransportdienst, einrichtung.TransportDienst == null ? 0 : einrichtung.TransportDienst.ID);
			Auswählen(cobTransportart, einrichtung.TransportArt == null ? 0 : einrichtung.TransportArt.ID);
			Auswählen(cobRückgabeart, einrichtung.RückgabeArt == null ? 0 : einrichtung.RückgabeArt.ID);
			// A null packer leaves the picker showing its previous employee.
			if (einrichtung.Packer != null)
				pickerPacker.Mitarbeiter = einrichtung.Packer;
			tbDatenbankPfad.Text = einrichtung.DatenbankPfad;
			chDirektversand.Checked = einrichtung.Direktversand;
		}

		protected override void Bearbeiten()
		{
			if (einrichtung.QueryEditmode())
				MaskenLaden();
			einrichtung.SetModified();
			Editiermodus(true);
		}

		protected override bool Speichern()
		{
			// Any box without a selection yields null through the as cast.
			einrichtung.TransportDienst = cobTransportdienst.SelectedItem as Transportdienste.Transportdienst;
			einrichtung.TransportArt = cobTransportart.SelectedItem as Transportdienste.Transportart;
			einrichtung.RückgabeArt = cobRückgabeart.SelectedItem as Transportdienste.Transportart;
			einrichtung.Packer = pickerPacker.Mitarbeiter;
			einrichtung.DatenbankPfad = tbDatenbankPfad.Text;
			einrichtung.Direktversand = chDirektversand.Checked;
			try
			{
				einrichtung.Save();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			// Save returns without saving while no packer is chosen; the record then stays changed.
			if (einrichtung.Modified)
			{
				// The user is told, and Speichern returns false, so the form stays in edit mode.
				FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Ohne Packer kann die Einrichtung nicht gespeichert werden."));
				return false;
			}
			einrichtung.LeaveEditmode();
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			// After discarding, the mask shows a newly constructed settings object.
			einrichtung.Reject();
			einrichtung.LeaveEditmode();
			einrichtung = new LogistikEinrichtung();
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			SetEditable(tcEinrichtung, an);
		}

		private void InitializeComponent()
		{
			tcEinrichtung = new FenvitoTabControl();
			tabEinrichtung = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Logistik"));
			cobTransportdienst = new FenvitoComboBox();
			cobTransportart = new FenvitoComboBox();
			cobRückgabeart = new FenvitoComboBox();
			pickerPacker = new PersonalModul.PersonalPicker();
			tbDatenbankPfad = new FenvitoTextBox();
			chDirektversand = new FenvitoCheckBox();
			SuspendLayout();
			tcEinrichtung.SetBounds(0, 56, 492, 260);
			tcEinrichtung.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcEinrichtung.Controls.Add(tabEinrichtung);
			foreach (ComboBox box in new ComboBox[] { cobTransportdienst, cobTransportart, cobRückgabeart })
				box.DropDownStyle = ComboBoxStyle.DropDownList;
			cobTransportdienst.DisplayMember = "Bezeichnung";
			string[] beschriftungen = { "Transportdienst", "Transportart", "Rückgabeart", "Packer", "Datenbankpfad", "Direktversand" };
			Control[] felder = { cobTransportdienst, cobTransportart, cobRückgabeart, pickerPacker, tbDatenbankPfad, chDirektversand };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 120, 21);
				felder[i].SetBounds(130, 16 + i * 32, 340, 21);
				tabEinrichtung.Controls.Add(label);
				tabEinrichtung.Controls.Add(felder[i]);
			}
			ClientSize = new System.Drawing.Size(492, 320);
			Controls.Add(tcEinrichtung);
			Name = "LogistikEinrichtungFromular";
			Text = Fenvito.Globalization.Sprachtools.Translate("Logistik-Einrichtung");
			ResumeLayout(false);
		}
	}
}
