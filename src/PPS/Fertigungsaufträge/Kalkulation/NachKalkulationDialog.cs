/*
 * Builds a post-costing window for one production order that sets planned costs from its
 * preliminary costing against actual costs from bookings, purchase orders and invoices. Init
 * checks that a preliminary costing with quantity tiers exists, may offer to create one, picks the
 * tier that fits the order quantity, turns the costing's percentage surcharges into the four
 * factor fields and then calls InitTreeView, which it retries once if a mismatch is reported.
 * InitTreeView adds one tree item per technology position, holding fixed costs, resources,
 * materials and subassemblies, or outsourced work. It calls AppendRessourcenItem for booking
 * history and the Find helpers for costing data, and adds up the order totals shown in the summary
 * boxes. Actual cells turn red when they exceed the planned value by more than 0.00005 and green
 * otherwise, and the extra-quantity checkbox handler later rewrites and restores the per-piece
 * actual values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Kalkulation2.Datenklassen;
using PPS.Ressourcen;
using BelegeModul;

namespace PPS.Fertigungsaufträge.Kalkulation
{
	/// <summary>
	/// Zusammenfassende Beschreibung für NachKalkulationDialog.
	/// </summary>
	public class NachKalkulationDialog : FenvitoDialog
	{
		/// <summary>
		/// Running planned total for the whole order. Init resets it to zero before each call to
		/// InitTreeView, which adds every position's planned total to it and finally writes it to
		/// dtbGesamtSoll.
		/// </summary>
		private decimal kostenGesamtAuftragSoll = 0.0M;
		/// <summary>
		/// Running actual total for the whole order, reset and filled the same way as the planned
		/// total and written to dtbGesamtIst.
		/// </summary>
		private decimal kostenGesamtAuftragIst = 0.0M;
		/// <summary>
		/// Background colour for actual values that stay within the planned value plus the 0.00005
		/// tolerance. Overruns use Color.Red instead.
		/// </summary>
		private Color colorGreen = Color.FromArgb( 0, 192, 0 );
		/// <summary>
		/// Currency symbol appended to every cost text in the tree. The initial value is replaced
		/// in Init by the currency of the current user's client before any row is built.
		/// </summary>
		private string wkz = "€";

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private GroupBox groupBox2;
		private WindowsControlLibrary.DecimalTextBox dtbGesamtSoll;
		private WindowsControlLibrary.DecimalTextBox dtbGesamtIst;
		private WindowsControlLibrary.DecimalTextBox dtbStückSoll;
		private WindowsControlLibrary.DecimalTextBox dtbStückIst;
		private GroupBox groupBox1;
		/// <summary>
		/// The tree that holds all cost rows. Its column count sizes the string array of every row
		/// created in this class.
		/// </summary>
		private NachKalkulationTreeView tlvNachKalkulation;
		/// <summary>
		/// The column headers are used only through their Index to address SubItems. chEmpty
		/// carries the group labels such as the operation, resource and material captions.
		/// </summary>
		private ColumnHeader chEmpty;
		private ColumnHeader chNummer;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chBeschreibung;
		private ColumnHeader chKostenSoll;
		private ColumnHeader chKostenIst;
		private FenvitoLabel label1;
		private FenvitoLabel label2;
		private FenvitoLabel label3;
		private FenvitoLabel label4;
		private FenvitoLabel label5;
		private FenvitoLabel label6;
		private FenvitoLabel label7;
		private FenvitoLabel label8;
		private FenvitoLabel label9;
		private WindowsControlLibrary.DecimalTextBox dtbGesamtDifferenz;
		private WindowsControlLibrary.DecimalTextBox dtbStückDifferenz;
		private FenvitoLabel label10;
		private FenvitoLabel label11;
		private FenvitoLabel label12;
		private FenvitoLabel label13;
		private FenvitoLabel label14;
		private FenvitoLabel label15;


		/// <summary>
		/// The order being costed. Init sets it before building the tree, and InitTreeView,
		/// AppendRessourcenItem, the checkbox handler and the Closing handler all read it.
		/// </summary>
		private Fertigungsauftrag auftrag;
		private FenvitoLabel fenvitoLabel1;
		private FenvitoTextBox tbIstMenge;
		private FenvitoTextBox tbDifferenz;
		private FenvitoTextBox tbSollMenge;
		private FenvitoLabel laMehrMenge;
		private FenvitoTextBox tbMehrMenge;
		private FenvitoCheckBox cbMehrMenge;
		private FenvitoLabel laVK;
		/// <summary>
		/// Text of the per-piece actual box saved when the extra-quantity box is checked, so that
		/// unchecking can put it back.
		/// </summary>
		private string tmpStückIst;
		private FenvitoButton buVorkalk;
		/// <summary>
		/// Text of the per-piece difference box saved together with tmpStückIst.
		/// </summary>
		private string tmpStückDiff;
		/// <summary>
		/// Quantity of the chosen costing tier (its MengeAb). It is the divisor for both per-piece
		/// values, and while it stays 0 those boxes are not set by InitTreeView.
		/// </summary>
		private decimal sollMengeAusVorkalkulation = 0.0M;

		/// <summary>
		/// Multiplier for material and stock-taken subassembly costs, derived in Init from the
		/// costing's percentage surcharge. It stays 0 until Init sets it.
		/// </summary>
		private decimal materialFaktor = 0.0M;
		/// <summary>
		/// Multiplier for staff resources (workers, staff pools and worker groups), used for
		/// planned resource sums and for booked staff costs.
		/// </summary>
		private decimal lohnFaktor = 0.0M;
		/// <summary>
		/// Multiplier for machines and machine pools, used in the same places as the staff factor.
		/// </summary>
		private decimal maschineFaktor = 0.0M;
		private ColumnHeader chZeitSoll;
		private ColumnHeader chZeitIst;
		/// <summary>
		/// Multiplier for outsourced work. It is applied to the order totals and to each invoice
		/// row.
		/// </summary>
		private decimal fremdleistungFaktor = new decimal(0);
		/// <summary>
		/// Zero text shaped by the configured number of quantity decimals, for example "0,00" for
		/// two. It is only assigned for 0 to 4 decimals and is shown whenever the extra quantity is
		/// not included.
		/// </summary>
		private string mehrMengenNullen;

		/// <summary>
		/// All checks and the whole tree build run during construction, so an ApplicationException
		/// from Init leaves the caller without a dialog.
		/// </summary>
		public NachKalkulationDialog( Fertigungsauftrag auftrag )
		{
			Init( auftrag );
		}

		/// <summary>
		/// Validates the preliminary costing, lets the user create one when it is missing, selects
		/// a quantity tier, derives the surcharge factors and fills the tree and summary boxes. It
		/// ends by setting up the extra-quantity checkbox.
		/// </summary>
		private void Init( Fertigungsauftrag auftrag )
		{
			// Settings object that supplies the decimal places for prices and quantities
			// throughout this method.
			FenvitoEinrichtung zpe = FenvitoEinrichtung.GetEinrichtung();

			// 
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// The designer stops here, before any data access.
			if ( DesignMode ) return;

			// The currency comes from the client of the current user and replaces the default
			// symbol for all labels and cost texts.
			wkz = Benutzerverwaltung.User.Current.Mandant.Währung.WKZ;

			// These six labels sit next to the total and per-piece amount boxes and show the
			// currency symbol.
			label11.Text = wkz;
			label10.Text = wkz;
			label6.Text = wkz;
			label5.Text = wkz;
			label4.Text = wkz;
			label3.Text = wkz;

			// The format is "n" followed by the configured number of price decimals, for example
			// "n2" when two decimals are set. It overrides the "n4" set by the designer.
			dtbGesamtSoll.Format = "n" + zpe.EinzelpreiseNKS_PPS;
			dtbGesamtIst.Format = "n" + zpe.EinzelpreiseNKS_PPS;
			dtbGesamtDifferenz.Format = "n" + zpe.EinzelpreiseNKS_PPS;
			dtbStückSoll.Format = "n" + zpe.EinzelpreiseNKS_PPS;
			dtbStückIst.Format = "n" + zpe.EinzelpreiseNKS_PPS;
			dtbStückDifferenz.Format = "n" + zpe.EinzelpreiseNKS_PPS;

			// Must be assigned before the loop, because InitTreeView and AppendRessourcenItem read
			// the order from this field and not from the parameter.
			this.auftrag = auftrag;
			this.Text = Fenvito.Globalization.Sprachtools.Translate( "Nachkalkulation von {0}", this.auftrag.VolleNummer );
			string errorText = String.Empty;
			// Holds the tier chosen inside the loop. After a successful pass it is not null, and
			// the label text further down relies on that.
			KalkMengenStaffel kalkMengenStaffel = null;
			// Runs at most twice. The first pass may create a missing preliminary costing, and a
			// second pass follows only when InitTreeView returns an error text. If that text is
			// still not empty after both passes, the constructor throws it.
			for ( int i = 0; i < 2; i++ )
			{
				if ( this.auftrag.Vorkalkulation == null )
				{
					// errorText is not cleared at the start of a pass. On the second pass it still
					// holds the text that InitTreeView returned, so that text goes through the
					// same prompt to create a new preliminary costing.
					errorText = Fenvito.Globalization.Sprachtools.Translate( "Der Fertigungsauftrag besitzt keine Vorkalkulation und kann somit nicht nachkalkuliert werden!" );
				}
				else if ( this.auftrag.Vorkalkulation.KalkulationCollection.Count == 0 )
				{
					errorText = Fenvito.Globalization.Sprachtools.Translate( "Für die Vorkalkulation sind keine Mengenstaffeln definiert! Kann Nachkalkulation nicht öffnen." );
				}
				// Any non-empty text, whether from the checks above or from the previous
				// InitTreeView call, leads either to an exception or to the offer to create a new
				// costing.
				if ( errorText != String.Empty )
				{
					// Finished orders get no offer to create a costing; they fail at once.
					if ( auftrag.Status == PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Abgeschlossen )
						throw new ApplicationException( errorText );
					else if ( MessageBox.Show( errorText + "\r\n" + Fenvito.Globalization.Sprachtools.Translate( "Soll jetzt einen neue Vorkalkulation mit den aktuellen Werten angelegt werden?" ), Fenvito.Globalization.Sprachtools.Translate( "Nachkalkulation" ), MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
					{
						// Receives the messages produced by CreateVorkalkulation through the ref
						// parameter.
						string meldung = "";
						// A false return means the creation failed. Its message is then replaced
						// by the abort text, and an exception is thrown after the notification is
						// shown.
						bool abbruch = !Fertigungsauftrag.CreateVorkalkulation( auftrag, ref meldung );
						if ( abbruch )
							meldung = Fenvito.Globalization.Sprachtools.Translate( "FEHLER - Abbruch der Kalkulation\r\n\r\n" );
						// If the creation succeeded without any message, nothing is shown and the
						// pass goes on with the new costing.
						if ( meldung.Length > 0 )
						{
							// The notification is raised between BeginCacheEvents and
							// EndCacheEvents, with this dialog passed to the closing call.
							FenvitoEvents.BeginCacheEvents();
							FenvitoEvents.Notification( meldung );
							FenvitoEvents.EndCacheEvents( this );
							if ( abbruch )
								throw new ApplicationException( Fenvito.Globalization.Sprachtools.Translate( "Kalkulation abgebrochen." ) );
						}
					}
					else
						throw new ApplicationException( Fenvito.Globalization.Sprachtools.Translate( "Kalkulation abgebrochen." ) );
				}
				// Checks again after a possible creation. This also covers a user who answered yes
				// but whose new costing still has no tiers.
				if ( this.auftrag.Vorkalkulation == null || this.auftrag.Vorkalkulation.KalkulationCollection.Count == 0 )
					throw new ApplicationException( Fenvito.Globalization.Sprachtools.Translate( "Die Nachkalkulation kann wegen Fehlern in der Vorkalkulation nicht geöffnet werden." ) );
				// The last order position is required both for choosing the tier and for the
				// quantity boxes that InitTreeView fills.
				if ( auftrag.LetztePosition == null )
					throw new ApplicationException( Fenvito.Globalization.Sprachtools.Translate( "Der Fertigungsauftrag hat keine Positionen!" ) );
				// Takes the first quantity tier whose MengeAb is at least the order's total
				// quantity. If no tier is large enough, the last one stays selected. Example:
				// tiers 10, 50 and 100 with a total of 40 pick 50; a total of 200 picks 100.
				foreach ( KalkMengenStaffel obj in this.auftrag.Vorkalkulation.KalkulationCollection )
				{
					kalkMengenStaffel = obj;
					if ( kalkMengenStaffel.MengeAb >= auftrag.LetztePosition.MengeGesamt )
						break;
				}
				if ( kalkMengenStaffel != null )
				{
					// Saves the tier quantity for the per-piece division that follows in
					// InitTreeView.
					sollMengeAusVorkalkulation = kalkMengenStaffel.MengeAb.Wert;
					// Recalculates the costing for the chosen tier before its surcharges and basis
					// data are read below.
					PPS.Planung.Technologien.Kalkulation2.Kalkulator.KalkulierenOptional( kalkMengenStaffel, this.auftrag.Vorkalkulation, false, null, null, true );
				}
				// Turns a percentage surcharge into a multiplier, e.g. FaktorMaterial 15 gives (15
				// + 100) / 100 = 1.15. These four factors must be set before InitTreeView, which
				// multiplies every cost by them.
				materialFaktor = ( this.auftrag.Vorkalkulation.FaktorMaterial + 100.0M ) / 100.0M;
				maschineFaktor = ( this.auftrag.Vorkalkulation.FaktorRessourcen + 100.0M ) / 100.0M;
				lohnFaktor = ( this.auftrag.Vorkalkulation.FaktorPersonal + 100.0M ) / 100.0M;
				fremdleistungFaktor = ( this.auftrag.Vorkalkulation.FaktorFremdleistung + 100.0M ) / 100.0M;

				// Clears earlier rows and both order totals so that a second pass does not add to
				// the results of the first.
				tlvNachKalkulation.Items.Clear();
				kostenGesamtAuftragSoll = 0.0M;
				kostenGesamtAuftragIst = 0.0M;
				// Passes every order position, the technology positions of the order's technology,
				// the root item collection of the tree and the chosen tier.
				errorText = InitTreeView( this.auftrag.GetAllePositionen(),
					this.auftrag.Technologie.Positioncollection,
					tlvNachKalkulation.Items, kalkMengenStaffel );

				// An empty string is the success signal from InitTreeView.
				if ( errorText == "" )
				{
					break;
				}
				else
				{
					// Forgets the tier so that the next pass chooses it again, possibly from a
					// newly created costing.
					kalkMengenStaffel = null;
					continue;
				}
			}
			// Reached with text only when both passes failed. The text is then raised as the
			// exception message.
			if ( errorText != "" )
				throw new ApplicationException( errorText );

			// Column widths are adjusted only after all rows exist.
			tlvNachKalkulation.SetColumnAutoSize();
			// Shows the tier quantity with the configured number of quantity decimals.
			laVK.Text = "Sollmenge in Vorkalkulation: " + kalkMengenStaffel.MengeAb.ToString( "n" + zpe.MengenAngabenNKS_PPS );
			// Maps the number of quantity decimals to a zero string with a comma separator, for
			// example 3 gives "0,000". Any other setting leaves the field null.
			if ( zpe.MengenAngabenNKS_PPS == 0 )
				mehrMengenNullen = "0";
			else if ( zpe.MengenAngabenNKS_PPS == 1 )
				mehrMengenNullen = "0,0";
			else if ( zpe.MengenAngabenNKS_PPS == 2 )
				mehrMengenNullen = "0,00";
			else if ( zpe.MengenAngabenNKS_PPS == 3 )
				mehrMengenNullen = "0,000";
			else if ( zpe.MengenAngabenNKS_PPS == 4 )
				mehrMengenNullen = "0,0000";

			// Starts with a zero extra quantity followed by the order's unit. The checkbox handler
			// replaces this when the box is checked.
			tbMehrMenge.Text = mehrMengenNullen + " " + this.auftrag.Sollmenge.AktEinheit.ToString();

			// With no extra quantity, the box is locked and its handler is removed. Otherwise
			// setting Checked fires the handler, which fills in the per-piece values that include
			// the extra work.
			if ( auftrag.Mehrmenge.Wert == 0 )
			{
				// Locks the checkbox so that the order's zero extra quantity cannot be included.
				cbMehrMenge.Protected = true;
				cbMehrMenge.CheckedChanged -= new EventHandler( cbMehrMenge_CheckedChanged );
			}
			else
				cbMehrMenge.Checked = true;

		}



		/// <summary>
		/// Builds one top-level item per technology position and returns "" on success. When a
		/// position has no costing basis it returns a message at once, leaving the rows and totals
		/// added so far, which Init clears before retrying. On success it also fills the total,
		/// per-piece and quantity boxes.
		/// </summary>
		private string InitTreeView( ArrayList faps, TechnologiepositionCollection tpc, TreeListViewItemCollection tlvic, KalkMengenStaffel kms )
		{
			// Sorting is switched off at every level so rows keep the order in which they are
			// built.
			tlvic.Sortable = false;
			// Only operation-type order positions are kept. They are searched below to find the
			// order position that matches each technology position.
			ArrayList rueckFaps = new ArrayList();
			// Die Arbeitsgänge werden zum Vergleichen bereitgestellt
			foreach ( FertigungsauftragPosition fap in faps )
			{
				if ( fap.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang )
				{
					rueckFaps.Add( fap );
				}
			}

			// Each technology position becomes one operation row whose planned and actual costs
			// are the sums of its child groups.
			foreach ( TechnologiePosition techPos in tpc )
			{
				// Per-position totals. They are added to the order totals only after all groups of
				// this position are built.
				decimal kostenGesamtPositionsSoll = 0.0M;
				decimal kostenGesamtPositionsIst = 0.0M;
				// One string per column makes sure every column index used below exists in
				// SubItems.
				TreeListViewItem tlviPosition = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
				tlviPosition.Items.Sortable = false;
				// The first column labels the row as an operation, while number and name come from
				// the operation itself.
				tlviPosition.SubItems[ chEmpty.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "Arbeitsgang" );
				tlviPosition.SubItems[ chEmpty.Index ].Font = fontBoldItalic;
				tlviPosition.SubItems[ chNummer.Index ].Text = techPos.Arbeitsgang.Nummer;
				tlviPosition.SubItems[ chBezeichnung.Index ].Text = techPos.Arbeitsgang.Bezeichnung;

				// Looked up by the technology position ID, because the costing basis is stored per
				// technology position.
				KalkAGGrundlagen kalkAGGrundlagen = FindAGGrundlagen( techPos.PosID, auftrag.Vorkalkulation );

				if ( kalkAGGrundlagen == null )
				{
					return "Der Fertigungsauftrag wurde nach der Vorkalkulation verändert. Bitte aktualisieren Sie die Vorkalkulation!";
				}
				// Planned quantity of this operation. It stays 1 when no matching order position
				// is found.
				decimal sollSoll = 1M;
				// Actual quantity used for fixed costs and for scaling processing costs. It also
				// stays 1 when the lookup fails.
				decimal varianteGutStk = 1M;

				// Any failure in here, including a missing order position or a zero
				// BearbeitungsMenge, is swallowed. In that case sollSoll and varianteGutStk keep
				// their values so far (1 unless set above), and the row is still built.
				try
				{
					// The first operation position whose operation ID equals this technology
					// position's operation ID is taken.
					FertigungsauftragPosition fap = null;
					// Für die Variante wird der Tech-Pos- Status benötigt
					for ( int i = 0; i < rueckFaps.Count; i++ )
					{
						FertigungsauftragPosition f = ( FertigungsauftragPosition )rueckFaps[ i ];
						if ( f.TechPosition.Arbeitsgang.ID == techPos.Arbeitsgang.ID )
						{
							fap = f;
							break;
						}
					}
					if ( fap != null )
					{
						// The planned operation quantity becomes the planned basis for fixed
						// costs.
						sollSoll = fap.MengeAGSoll;
					}
					else
						throw new ApplicationException( "fap.TechPosition.Arbeitsgang.ID != techPos.Arbeitsgang.ID" );
					// Actual quantity for the variant: MengeVar times the number of started
					// batches, rounded up. Example: MengeVar 2, actual + scrap + rework + extra
					// work = 25, BearbeitungsMenge 10 gives 2 * ceil(2.5) = 6, then MengeFix is
					// added.
					varianteGutStk = techPos.MengeVar * decimal.Ceiling( ( fap.IstMengeKorrigiert.Wert + fap.Ausschuss.Wert + fap.Nacharbeit.Wert + fap.MehrarbeitKorrigiert.Wert ) / techPos.BearbeitungsMenge.Wert );
					// MengeFix is only added when at least one batch was counted, so an operation
					// with no recorded quantities stays at 0.
					if ( varianteGutStk > 0 )
					{
						varianteGutStk += techPos.MengeFix;
					}
				}
				catch
				{
				}
				// For operations that cannot be done in-house, the planned quantity is used as the
				// actual one, so their fixed costs never show an overrun.
				if ( !techPos.Arbeitsgang.CanEigen )
				{
					varianteGutStk = sollSoll;
				}
				// The fixed-cost row is built for every position, own work or outsourced.
				TreeListViewItem tlviFixeKosten = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
				tlviFixeKosten.Items.Sortable = false;
				tlviFixeKosten.SubItems[ chBezeichnung.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "fixe Kosten" );
				// Both sides multiply the same fixed cost, so only the quantities differ. Example:
				// fixed cost 5, planned 10 and actual 12 give 50 planned and 60 actual, which
				// shows red.
				decimal kostenFixSoll = kalkAGGrundlagen.FixeKosten * sollSoll;
				decimal kostenFixIst = kalkAGGrundlagen.FixeKosten * varianteGutStk;
				// All money texts in the tree use the configured price decimals and end with the
				// currency symbol.
				tlviFixeKosten.SubItems[ chKostenSoll.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", kostenFixSoll.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
				tlviFixeKosten.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", kostenFixIst.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
				// The 0.00005 tolerance keeps tiny rounding differences from marking an actual
				// value red. The same margin is used for every comparison in this dialog.
				if ( kostenFixIst > kostenFixSoll + 0.00005M )
				{
					tlviFixeKosten.SubItems[ chKostenIst.Index ].BackColor = Color.Red;
				}
				else
				{
					tlviFixeKosten.SubItems[ chKostenIst.Index ].BackColor = colorGreen;
				}
				// The fixed costs count toward the position totals on both sides.
				tlviPosition.Items.Add( tlviFixeKosten );
				kostenGesamtPositionsIst += kostenFixIst;
				kostenGesamtPositionsSoll += kostenFixSoll;

				// Ressourcen
				if ( kalkAGGrundlagen.KalkFremdleistung == null )
				{
					// The own-work branch, taken when the costing has no outsourced part. It
					// builds the resources, materials and subassemblies groups, and the else
					// branch builds the invoice rows for outsourced work.
					TreeListViewItem tlviKostenRessurcen = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
					tlviKostenRessurcen.Items.Sortable = false;
					tlviKostenRessurcen.SubItems[ chEmpty.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "Ressourcen" );
					tlviKostenRessurcen.SubItems[ chEmpty.Index ].Font = fontBoldItalic;
					tlviKostenRessurcen.SubItems[ chKostenSoll.Index ].Font = fontBoldItalic;
					tlviKostenRessurcen.SubItems[ chKostenIst.Index ].Font = fontBoldItalic;
					// Planned set-up and processing sums, each already multiplied by the matching
					// staff or machine factor.
					decimal ksr = 0.0M;
					decimal ksb = 0.0M;
					foreach ( EigenleistungRessourcen elr in techPos.Arbeitsgang.Eigenleistung.Ressourcen )
					{
						// If no matching costing entry exists, this lookup throws, and the
						// exception ends the dialog's construction.
						KalkResGrundlagen krg = FindKalkResGrundlageByEigenleistungRessource( elr, kalkAGGrundlagen.KalkRessourcen );
						// Staff resources use the staff factor, and machines use the machine
						// factor. Other resource types add nothing to the planned set-up or
						// processing cost.
						if ( elr.Ressource is Arbeitskraft || elr.Ressource is PPS.Ressourcen.Pool.Lohnpool || elr.Ressource is ArbeitskraftGruppe )
						{
							if ( elr.Einrichter )
							{
								// A resource can be both set-up person and processor, and is then
								// counted in both sums.
								ksr += krg.KostenRüsten * lohnFaktor;
							}
							if ( elr.Bearbeiter )
							{
								ksb += krg.KostenBearbeiten * lohnFaktor;
							}
						}
						else if ( elr.Ressource is Maschine || elr.Ressource is PPS.Ressourcen.Pool.Maschinenpool )
						{
							if ( elr.Einrichter )
							{
								ksr += krg.KostenRüsten * maschineFaktor;
							}
							if ( elr.Bearbeiter )
							{
								ksb += krg.KostenBearbeiten * maschineFaktor;
							}
						}
					}

					// Ressourcen Rüsten
					TreeListViewItem tlviKostenRessurceRuesten = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
					tlviKostenRessurceRuesten.Items.Sortable = false;
					tlviKostenRessurceRuesten.SubItems[ chEmpty.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "Rüsten" );
					tlviKostenRessurceRuesten.SubItems[ chEmpty.Index ].Font = fontBoldItalic;
					// The planned set-up cost of the group is the factored sum ksr built above.
					tlviKostenRessurceRuesten.SubItems[ chKostenSoll.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", ksr.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
					tlviKostenRessurceRuesten.SubItems[ chKostenSoll.Index ].Font = fontBoldItalic;

					// Ressourcen Bearbeiten
					TreeListViewItem tlviKostenRessurceBearbeiten = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
					tlviKostenRessurceBearbeiten.Items.Sortable = false;
					tlviKostenRessurceBearbeiten.SubItems[ chEmpty.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "Bearbeiten" );
					tlviKostenRessurceBearbeiten.SubItems[ chEmpty.Index ].Font = fontBoldItalic;
					// The planned processing cost of the group is the factored sum ksb.
					tlviKostenRessurceBearbeiten.SubItems[ chKostenSoll.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", ksb.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
					tlviKostenRessurceBearbeiten.SubItems[ chKostenSoll.Index ].Font = fontBoldItalic;
					// These two calls must come before the per-resource loop and the colour checks
					// below. AppendRessourcenItem writes the decimal Tag and the actual-time Tag
					// of the parent items that are cast and read further down.
					AppendRessourcenItem( techPos, PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Rüstzeit, tlviKostenRessurceRuesten.Items );
					AppendRessourcenItem( techPos, PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Zeiterfassung, tlviKostenRessurceBearbeiten.Items );

					// Per-resource rows are added only when both quantities are positive, which
					// also keeps the division on line 411 away from zero.
					if ( varianteGutStk > 0 && sollSoll > 0 )
					{
						// A second pass over the same resources adds one detail row per single
						// resource. Pools and groups get no such rows.
						foreach ( EigenleistungRessourcen elr in techPos.Arbeitsgang.Eigenleistung.Ressourcen )
						{
							// A single resource that does set-up gets a row holding its fixed cost
							// and its planned set-up cost.
							if ( elr.Ressource.StrukturTyp == StrukturTyp.Einzelobjekt && elr.Einrichter )
							{
								TreeListViewItem tlviRessourceRuesten = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
								tlviRessourceRuesten.Items.Sortable = false;
								tlviRessourceRuesten.SubItems[ chNummer.Index ].Text = elr.Ressource.Nummer;
								tlviRessourceRuesten.SubItems[ chBezeichnung.Index ].Text = elr.Ressource.Bezeichnung;
								tlviRessourceRuesten.SubItems[ chBezeichnung.Index ].Font = fontBoldItalic;
								tlviRessourceRuesten.SubItems[ chKostenIst.Index ].Font = fontBoldItalic;
								tlviRessourceRuesten.Tag = elr.Ressource;
								// The amounts in these per-resource rows are not multiplied by the
								// staff or machine factor.
								decimal fixeKostenFürRessource = NachKalkulation.GetFixeKostenForRessource( techPos, elr.Ressource, false );
								TreeListViewItem tlviFixKostenRessource = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
								tlviFixKostenRessource.Items.Sortable = false;
								tlviFixKostenRessource.SubItems[ chBezeichnung.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "fixe Kosten" );
								tlviFixKostenRessource.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", fixeKostenFürRessource.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
								tlviFixKostenRessource.Tag = fixeKostenFürRessource;


								KalkResGrundlagen krg = FindKalkResGrundlageByEigenleistungRessource( elr, kalkAGGrundlagen.KalkRessourcen );
								// Set-up cost is taken straight from the costing entry for this
								// resource.
								decimal ruestzeitKosten = krg.KostenRüsten;
								TreeListViewItem tlviRuestzeitKostenRessource = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
								tlviRuestzeitKostenRessource.Items.Sortable = false;
								tlviRuestzeitKostenRessource.SubItems[ chBezeichnung.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "Rüsten" );
								tlviRuestzeitKostenRessource.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", ruestzeitKosten.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
								tlviRuestzeitKostenRessource.Tag = ruestzeitKosten;

								// The resource row shows fixed plus set-up cost, for example 10
								// plus 30 gives 40.
								decimal ruestzeitKosten2 = ruestzeitKosten + fixeKostenFürRessource;
								tlviRessourceRuesten.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", ruestzeitKosten2.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
								// The Tag first held the resource object and now holds the decimal
								// cost, like the other cost rows.
								tlviRessourceRuesten.Tag = ruestzeitKosten2;
								tlviRessourceRuesten.Items.Add( tlviFixKostenRessource );
								tlviRessourceRuesten.Items.Add( tlviRuestzeitKostenRessource );
								tlviKostenRessurceRuesten.Items.Add( tlviRessourceRuesten );
								// Adds this resource's set-up cost to the running total that
								// AppendRessourcenItem stored in the Tag of the set-up group.
								decimal dksr = ( decimal )tlviKostenRessurceRuesten.Tag + ruestzeitKosten2;
								tlviKostenRessurceRuesten.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", dksr.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
								tlviKostenRessurceRuesten.Tag = dksr;
							}
							// A processing resource gets a single child row with its processing
							// cost scaled by quantity.
							if ( elr.Ressource.StrukturTyp == StrukturTyp.Einzelobjekt && elr.Bearbeiter )
							{
								TreeListViewItem tlviRessourceBearbeiten = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
								tlviRessourceBearbeiten.Items.Sortable = false;
								tlviRessourceBearbeiten.SubItems[ chNummer.Index ].Text = elr.Ressource.Nummer;
								tlviRessourceBearbeiten.SubItems[ chBezeichnung.Index ].Text = elr.Ressource.Bezeichnung;
								tlviRessourceBearbeiten.SubItems[ chBezeichnung.Index ].Font = fontBoldItalic;
								tlviRessourceBearbeiten.SubItems[ chKostenIst.Index ].Font = fontBoldItalic;
								tlviRessourceBearbeiten.Tag = elr.Ressource;
								KalkResGrundlagen krg = FindKalkResGrundlageByEigenleistungRessource( elr, kalkAGGrundlagen.KalkRessourcen );
								// Scales the planned processing cost, minus fixed costs, by actual
								// over planned quantity. Example: 120 cost, 20 fixed, 7 actual, 10
								// planned gives (120 - 20) * 7 / 10 = 70. The check on line 362
								// keeps sollSoll above zero here.
								decimal bearbeitungsKosten = ( krg.KostenBearbeiten - NachKalkulation.GetFixeKostenForRessource( techPos, elr.Ressource, false ) ) * varianteGutStk / sollSoll;
								TreeListViewItem tlviBearbeitungsKostenRessource = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
								tlviBearbeitungsKostenRessource.Items.Sortable = false;
								tlviBearbeitungsKostenRessource.SubItems[ chBezeichnung.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "Bearbeiten" );
								tlviBearbeitungsKostenRessource.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", bearbeitungsKosten.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
								tlviBearbeitungsKostenRessource.Tag = bearbeitungsKosten;
								tlviRessourceBearbeiten.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", bearbeitungsKosten.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
								// The resource row and its only child carry the same amount.
								tlviRessourceBearbeiten.Tag = bearbeitungsKosten;
								tlviRessourceBearbeiten.Items.Add( tlviBearbeitungsKostenRessource );
								tlviKostenRessurceBearbeiten.Items.Add( tlviRessourceBearbeiten );
								// Adds this row to the running actual total that the group's Tag
								// holds.
								decimal dksb = ( decimal )tlviKostenRessurceBearbeiten.Tag + bearbeitungsKosten;
								tlviKostenRessurceBearbeiten.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", dksb.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
								tlviKostenRessurceBearbeiten.Tag = dksb;
							}
						}
					}
					// The group's actual value now combines the booked history and the
					// per-resource rows, and is compared with the factored planned set-up sum.
					if ( ( decimal )tlviKostenRessurceRuesten.Tag > ksr + 0.00005M )
					{
						tlviKostenRessurceRuesten.SubItems[ chKostenIst.Index ].BackColor = Color.Red;
					}
					else if ( ( decimal )tlviKostenRessurceRuesten.Tag <= ksr + 0.00005M )
					{
						tlviKostenRessurceRuesten.SubItems[ chKostenIst.Index ].BackColor = colorGreen;
					}

					// Same comparison for processing, against the factored planned processing sum.
					if ( ( decimal )tlviKostenRessurceBearbeiten.Tag > ksb + 0.00005M )
					{
						tlviKostenRessurceBearbeiten.SubItems[ chKostenIst.Index ].BackColor = Color.Red;
					}
					else if ( ( decimal )tlviKostenRessurceBearbeiten.Tag <= ksb + 0.00005M )
					{
						tlviKostenRessurceBearbeiten.SubItems[ chKostenIst.Index ].BackColor = colorGreen;
					}

					// The time columns are filled only when the operation has a time object.
					// Otherwise they stay empty.
					if ( techPos.Arbeitsgang.Eigenleistung.Zeitobjekt != null )
					{
						// Planned set-up time of the operation.
						WertEinheit zeitSollRue = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA;
						// Planned processing time is the maximum time per piece times the planned
						// quantity. Missing values fall back to zero so the additions below never
						// see null.
						WertEinheit zeitSollBea = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMax * sollSoll;
						if ( zeitSollRue == null )
							zeitSollRue = new WertEinheit( 0, Einheiten.GetEinheitByID( 12 ) );
						if ( zeitSollBea == null )
							zeitSollBea = new WertEinheit( 0, Einheiten.GetEinheitByID( 12 ) );

						// Times are printed up to the largest time unit configured in the PPS
						// settings, and the value itself is kept in the Tag.
						tlviKostenRessurceRuesten.SubItems[ chZeitSoll.Index ].Text = WertEinheit.Time2String( zeitSollRue, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit );
						tlviKostenRessurceRuesten.SubItems[ chZeitSoll.Index ].Tag = zeitSollRue;
						tlviKostenRessurceRuesten.SubItems[ chZeitSoll.Index ].Font = fontBoldItalic;
						tlviKostenRessurceBearbeiten.SubItems[ chZeitSoll.Index ].Text = WertEinheit.Time2String( zeitSollBea, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit );
						tlviKostenRessurceBearbeiten.SubItems[ chZeitSoll.Index ].Tag = zeitSollBea;
						tlviKostenRessurceBearbeiten.SubItems[ chZeitSoll.Index ].Font = fontBoldItalic;
						// The resources row and the operation row show planned set-up plus planned
						// processing time.
						tlviKostenRessurcen.SubItems[ chZeitSoll.Index ].Text = WertEinheit.Time2String( zeitSollBea + zeitSollRue, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit );
						tlviKostenRessurcen.SubItems[ chZeitSoll.Index ].Tag = zeitSollBea + zeitSollRue;
						tlviKostenRessurcen.SubItems[ chZeitSoll.Index ].Font = fontBoldItalic;

						tlviPosition.SubItems[ chZeitSoll.Index ].Text = WertEinheit.Time2String( zeitSollBea + zeitSollRue, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit );
						tlviPosition.SubItems[ chZeitSoll.Index ].Tag = zeitSollBea + zeitSollRue;
						tlviPosition.SubItems[ chZeitSoll.Index ].Font = fontBoldItalic;

						// Accumulator for the actual time of both groups, starting at zero.
						WertEinheit iZeitGesamt = new WertEinheit( 0, Einheiten.GetEinheitByID( 11 ) );
						// Reads the actual times that AppendRessourcenItem put into the Tags. Only
						// values of the time category are added to the total.
						WertEinheit iZeitRuestung = tlviKostenRessurceRuesten.SubItems[ chZeitIst.Index ].Tag as WertEinheit;
						if ( iZeitRuestung != null && iZeitRuestung.AktEinheit.Kategorie == EinheitKategorie.Zeit )
							iZeitGesamt += iZeitRuestung;
						WertEinheit iZeitBearbeitung = tlviKostenRessurceBearbeiten.SubItems[ chZeitIst.Index ].Tag as WertEinheit;
						if ( iZeitBearbeitung != null && iZeitBearbeitung.AktEinheit.Kategorie == EinheitKategorie.Zeit )
							iZeitGesamt += iZeitBearbeitung;

						// The resources row shows the sum of the set-up and processing actual
						// times, each of which is the largest single resource time of its group.
						tlviKostenRessurcen.SubItems[ chZeitIst.Index ].Text = WertEinheit.Time2String( iZeitGesamt, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit );
						tlviKostenRessurcen.SubItems[ chZeitIst.Index ].Tag = iZeitGesamt;
						tlviKostenRessurcen.SubItems[ chZeitIst.Index ].Font = fontBoldItalic;

						tlviPosition.SubItems[ chZeitIst.Index ].Text = WertEinheit.Time2String( iZeitGesamt, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit );
						tlviPosition.SubItems[ chZeitIst.Index ].Tag = iZeitGesamt;
						tlviPosition.SubItems[ chZeitIst.Index ].Font = fontBoldItalic;

					}
					// The two groups go under the resources row only after their totals and
					// colours are final.
					tlviKostenRessurcen.Items.Add( tlviKostenRessurceRuesten );
					tlviKostenRessurcen.Items.Add( tlviKostenRessurceBearbeiten );
					// Planned resources cost is set-up plus processing, and the actual side adds
					// the two group Tags in the same way.
					tlviKostenRessurcen.SubItems[ chKostenSoll.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", ( ksb + ksr ).ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
					tlviKostenRessurcen.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", ( ( decimal )tlviKostenRessurceBearbeiten.Tag + ( decimal )tlviKostenRessurceRuesten.Tag ).ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
					if ( ( decimal )tlviKostenRessurceBearbeiten.Tag + ( decimal )tlviKostenRessurceRuesten.Tag > ksb + ksr + 0.00005M )
					{
						tlviKostenRessurcen.SubItems[ chKostenIst.Index ].BackColor = Color.Red;
					}
					else if ( ( decimal )tlviKostenRessurceBearbeiten.Tag + ( decimal )tlviKostenRessurceRuesten.Tag <= ksb + ksr + 0.00005M )
					{
						tlviKostenRessurcen.SubItems[ chKostenIst.Index ].BackColor = colorGreen;
					}

					// The resources group adds to the position totals on both sides.
					kostenGesamtPositionsSoll += ksb + ksr;
					kostenGesamtPositionsIst += ( decimal )tlviKostenRessurceBearbeiten.Tag + ( decimal )tlviKostenRessurceRuesten.Tag;
					tlviPosition.Items.Add( tlviKostenRessurcen );

					// Materialien
					TreeListViewItem tlviMaterialien = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
					// Materials group. It lists only material positions for which the costing
					// holds an entry.
					tlviMaterialien.Items.Sortable = false;
					tlviMaterialien.SubItems[ chEmpty.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "Materialien" );
					tlviMaterialien.SubItems[ chEmpty.Index ].Font = fontBoldItalic;

					// Sums over the listed materials, each already multiplied by the material
					// factor.
					decimal materialKostenSoll = 0.0M;
					decimal materialKostenIst = 0.0M;

					foreach ( MaterialPosition matPos in techPos.MaterialCollection )
					{
						// The order position that belongs to this material position is searched
						// among all positions of the order.
						FertigungsauftragPosition fapMat = Fertigungsauftrag.FindMatBgFapByMatPos( matPos, auftrag.GetAllePositionen() );
						KalkMatGrundlagen kmg = FindKalkMatGrundlageByMatPos( matPos, kalkAGGrundlagen.KalkMaterialien );
						// Materials without a costing entry get no row and add nothing.
						if ( kmg != null )
						{
							bool ekBasis;
							// Returns a conversion factor, and through the out parameter whether
							// the purchase price is the basis, which selects the divisor below.
							decimal ekLzuVK = kmg.GetEKLzuVK( out ekBasis );
							// Actual material cost = actual quantity converted to the costing
							// unit, times purchase price, times surcharge factor. It is then
							// divided by the article's unit conversion factors.
							decimal matIst = fapMat.IstMengeKorrigiert.ConvertTo( kmg.MengeFix.AktEinheit, true ).Wert * kmg.EK * materialFaktor;
							// Planned material cost is the costing amount times the factor, for
							// example 80 with a 15 percent surcharge gives 92.
							decimal matSoll = kmg.Kosten * materialFaktor;
							try
							{
								if ( ekBasis )
								{
									// NullSicher turns zero or negative factors into 1, so the
									// division cannot fail by zero. A missing article chain raises
									// NullReferenceException, which leaves the value undivided.
									matIst /= ( ekLzuVK * NullSicher( fapMat.WaWiArtikel.BasisArtikel.FaktorVkZuPPS ) );
								}
								else
								{
									matIst /= ( NullSicher( fapMat.WaWiArtikel.BasisArtikel.FaktorEkZuVK ) * NullSicher( fapMat.WaWiArtikel.BasisArtikel.FaktorVkZuPPS ) );
								}
							}
							catch ( NullReferenceException )
							{
							}
							// One row per costed material, with its print number and print name.
							TreeListViewItem tlviMaterial = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
							tlviMaterial.Items.Sortable = false;
							tlviMaterial.SubItems[ chNummer.Index ].Text = matPos.PrintNummer;
							tlviMaterial.SubItems[ chBezeichnung.Index ].Text = matPos.PrintBezeichnung;
							tlviMaterial.SubItems[ chKostenSoll.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", matSoll.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
							tlviMaterial.SubItems[ chKostenSoll.Index ].Font = fontBoldItalic;
							tlviMaterial.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", matIst.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
							tlviMaterial.SubItems[ chKostenIst.Index ].Font = fontBoldItalic;
							// Each material row is coloured against its own planned cost, using
							// the same tolerance.
							if ( matIst > matSoll + 0.00005M )
							{
								tlviMaterial.SubItems[ chKostenIst.Index ].BackColor = Color.Red;
							}
							else if ( matIst <= matSoll + 0.00005M )
							{
								tlviMaterial.SubItems[ chKostenIst.Index ].BackColor = colorGreen;
							}
							// The material sums feed the group row and then the position totals.
							materialKostenSoll += matSoll;
							materialKostenIst += matIst;
							tlviMaterialien.Items.Add( tlviMaterial );
						}
					}
					// The group row shows the sums of all material rows.
					tlviMaterialien.SubItems[ chKostenSoll.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", materialKostenSoll.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
					tlviMaterialien.SubItems[ chKostenSoll.Index ].Font = fontBoldItalic;
					tlviMaterialien.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", materialKostenIst.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
					tlviMaterialien.SubItems[ chKostenIst.Index ].Font = fontBoldItalic;
					if ( materialKostenIst > materialKostenSoll + 0.00005M )
					{
						tlviMaterialien.SubItems[ chKostenIst.Index ].BackColor = Color.Red;
					}
					else if ( materialKostenIst <= materialKostenSoll + 0.00005M )
					{
						tlviMaterialien.SubItems[ chKostenIst.Index ].BackColor = colorGreen;
					}

					kostenGesamtPositionsSoll += materialKostenSoll;
					kostenGesamtPositionsIst += materialKostenIst;
					tlviPosition.Items.Add( tlviMaterialien );

					// Baugruppen
					TreeListViewItem tlviBaugruppen = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
					// Subassemblies group, built the same way as materials but with prorated
					// actual costs.
					tlviBaugruppen.Items.Sortable = false;
					tlviBaugruppen.SubItems[ chEmpty.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "Baugruppen" );
					tlviBaugruppen.SubItems[ chEmpty.Index ].Font = fontBoldItalic;

					decimal baugruppenKostenSoll = 0.0M;
					decimal baugruppenKostenIst = 0.0M;

					foreach ( BaugruppenPosition bgPos in techPos.BaugruppenCollection )
					{
						// The matching order position is found with the same search as for
						// materials.
						FertigungsauftragPosition fapMat = Fertigungsauftrag.FindMatBgFapByMatPos( bgPos, auftrag.GetAllePositionen() );
						// Subassemblies without a costing entry are skipped.
						KalkBgGrundlagen kbg = FindKalkBgGrundlageByBgPos( bgPos, kalkAGGrundlagen.KalkBaugruppen );
						if ( kbg != null )
						{
							decimal matIst = 0;
							// Planned cost is the costing amount, with a factor only for stock
							// withdrawals.
							decimal matSoll = kbg.Kosten;
							// With a planned quantity of zero, the actual cost stays 0. Otherwise
							// cost is prorated: e.g. 3 of 4 pieces at 200 gives 150.
							if ( fapMat.SollMenge.Wert != 0 )
							{
								matIst = fapMat.IstMengeKorrigiert.Wert / fapMat.SollMenge.Wert * kbg.Kosten;
							}
							string setText = "";
							// Only subassemblies taken from stock get the material surcharge.
							// Others are labelled with the number of the sub-order whose
							// ParentMatPosID matches.
							if ( kbg.Baugruppenbezugsart == BaugruppenBezugsArt.Lagerentnahme )
							{
								// The label marks stock-withdrawal rows in the description column.
								setText = "Lagerentnahme ";
								matIst *= materialFaktor;
								matSoll *= materialFaktor;
							}
							else
							{
								// The first sub-order whose parent material position matches
								// supplies the label, for example "UA" and its order number.
								foreach ( Fertigungsauftrag ufa in auftrag.UnterAufträge )
								{
									if ( ufa.ParentMatPosID == fapMat.TechPosMatZuordnungID )
									{
										setText = "UA" + ufa.AuftragNummer + ": ";
										break;
									}
								}
							}
							TreeListViewItem tlviBaugruppe = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
							// The description reads as the label, then actual quantity "von"
							// planned quantity, with the configured quantity decimals.
							tlviBaugruppe.SubItems[ chBeschreibung.Index ].Text = setText + fapMat.IstMengeKorrigiert.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS )
								+ " von " + fapMat.SollMenge.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS );
							tlviBaugruppe.Items.Sortable = false;
							tlviBaugruppe.SubItems[ chNummer.Index ].Text = bgPos.Nummer;
							tlviBaugruppe.SubItems[ chBezeichnung.Index ].Text = bgPos.Bezeichnung;
							tlviBaugruppe.SubItems[ chKostenSoll.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", matSoll.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
							tlviBaugruppe.SubItems[ chKostenSoll.Index ].Font = fontBoldItalic;
							tlviBaugruppe.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", matIst.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
							tlviBaugruppe.SubItems[ chKostenIst.Index ].Font = fontBoldItalic;
							if ( matIst > matSoll + 0.00005M )
							{
								tlviBaugruppe.SubItems[ chKostenIst.Index ].BackColor = Color.Red;
							}
							else if ( matIst <= matSoll + 0.00005M )
							{
								tlviBaugruppe.SubItems[ chKostenIst.Index ].BackColor = colorGreen;
							}
							// Subassembly sums feed the group row and then the position totals.
							baugruppenKostenSoll += matSoll;
							baugruppenKostenIst += matIst;
							tlviBaugruppen.Items.Add( tlviBaugruppe );
						}
					}
					tlviBaugruppen.SubItems[ chKostenSoll.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", baugruppenKostenSoll.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
					tlviBaugruppen.SubItems[ chKostenSoll.Index ].Font = fontBoldItalic;
					tlviBaugruppen.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", baugruppenKostenIst.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
					tlviBaugruppen.SubItems[ chKostenIst.Index ].Font = fontBoldItalic;
					if ( baugruppenKostenIst > baugruppenKostenSoll + 0.00005M )
					{
						tlviBaugruppen.SubItems[ chKostenIst.Index ].BackColor = Color.Red;
					}
					else if ( baugruppenKostenIst <= baugruppenKostenSoll + 0.00005M )
					{
						tlviBaugruppen.SubItems[ chKostenIst.Index ].BackColor = colorGreen;
					}

					kostenGesamtPositionsSoll += baugruppenKostenSoll;
					kostenGesamtPositionsIst += baugruppenKostenIst;
					tlviPosition.Items.Add( tlviBaugruppen );
				}
				else
				{
					// Outsourced-work branch. One row shows the article and the planned cost from
					// the costing, and its children list the invoices and the part still open on
					// the purchase order.
					TreeListViewItem tlviFremdleistungKostenSoll = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
					tlviFremdleistungKostenSoll.SubItems[ chNummer.Index ].Text = kalkAGGrundlagen.KalkFremdleistung.ArtikelNummer;
					tlviFremdleistungKostenSoll.SubItems[ chBezeichnung.Index ].Text = kalkAGGrundlagen.KalkFremdleistung.ArtikelBezeichnung;
					tlviFremdleistungKostenSoll.SubItems[ chKostenSoll.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", kalkAGGrundlagen.KalkFremdleistung.Kosten.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
					// The first column labels this row as the documents row.
					tlviFremdleistungKostenSoll.SubItems[ chEmpty.Index ].Text = "Belege";
					tlviFremdleistungKostenSoll.SubItems[ chEmpty.Index ].Font = fontBoldItalic;
					tlviFremdleistungKostenSoll.SubItems[ chKostenSoll.Index ].Font = fontBoldItalic;

					// The order position for this technology position is found by its ID.
					FertigungsauftragPosition fapFremdleistung = auftrag.FindFapByTechPosID( techPos.ID );
					decimal fremdleistungKostenIstSumme = 0.0M;
					// If no outsourcing record is linked, no child rows are added and the actual
					// sum stays 0.
					if ( fapFremdleistung.Fremdleistung != null )
					{
						decimal bestellteFremdleistungsMenge = 0.0M;
						decimal gelieferteFremdleistungsMenge = 0.0M;
						decimal gelieferteFremdleistungskosten = 0.0M;
						decimal noghtDaFremdleistungskosten = 0.0M;
						// The ordered quantity is compared below with the invoiced quantity.
						bestellteFremdleistungsMenge = fapFremdleistung.Fremdleistung.BestellArtikelPosition.Menge;
						TreeListViewItem tlviFremdleistungKostenIst = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
						// Child row for the purchase order, shown with "BE" before its document
						// number.
						tlviFremdleistungKostenIst.SubItems[ chNummer.Index ].Text = "BE" + fapFremdleistung.Fremdleistung.BestellArtikelPosition.Beleg.BelegNummer;
						tlviFremdleistungKostenIst.SubItems[ chBezeichnung.Index ].Text = "noch offene Mengen * Preis aus Bestellung";
						tlviFremdleistungKostenIst.SubItems[ chKostenIst.Index ].Text = "-";
						// Description only: ordered minus invoiced quantity times unit price, with
						// the order's currency. The cost column shows "-" unless an open quantity
						// remains.
						tlviFremdleistungKostenIst.SubItems[ chBeschreibung.Index ].Text = ( fapFremdleistung.Fremdleistung.BestellArtikelPosition.Menge - fapFremdleistung.Fremdleistung.BestellArtikelPosition.InRechnung ).ToString( "n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS )
							+ " " + auftrag.Sollmenge.AktEinheit.Bezeichnung
							+ " * " + fapFremdleistung.Fremdleistung.BestellArtikelPosition.EinzelPreis.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS )
							+ " " + fapFremdleistung.Fremdleistung.BestellArtikelPosition.Beleg.Währung.WKZ;

						// Each invoice item that follows the purchase order item gets its own row.
						// Its quantity and net total are added to the delivered sums.
						foreach ( FolgeArtikelPosition faFremdleistungsArtikelPosition in BelegSuche.FolgeBelegPositionenFinden( fapFremdleistung.Fremdleistung.BestellArtikelPosition.ID, BelegTyp.Eingangsrechnung ) )
						{
							gelieferteFremdleistungsMenge += faFremdleistungsArtikelPosition.Menge;
							gelieferteFremdleistungskosten += faFremdleistungsArtikelPosition.GesamtPreisNetto;
							// The invoice row shows the net total times the outsourcing factor,
							// for example 200 with factor 1.1 shows 220, while the sum that
							// follows uses the plain net total.
							decimal FremdleistungSingleKosten = fremdleistungFaktor * faFremdleistungsArtikelPosition.GesamtPreisNetto;
							TreeListViewItem trviRechnung = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
							trviRechnung.SubItems[ chNummer.Index ].Text = "RE" + faFremdleistungsArtikelPosition.Beleg.BelegNummer;
							trviRechnung.SubItems[ chBezeichnung.Index ].Text = "Menge in Rechnungen";
							trviRechnung.SubItems[ chKostenIst.Index ].Text = FremdleistungSingleKosten.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS );
							trviRechnung.SubItems[ chBeschreibung.Index ].Text = faFremdleistungsArtikelPosition.Menge.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS ) + auftrag.Sollmenge.AktEinheit.Bezeichnung
								+ " * " + faFremdleistungsArtikelPosition.EinzelPreis.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS )
								+ faFremdleistungsArtikelPosition.Beleg.Währung.WKZ;
							tlviFremdleistungKostenSoll.Items.Add( trviRechnung );
						}
						// Quantity ordered but not yet invoiced is priced at the order's unit
						// price. Example: 100 ordered, 60 invoiced, 2.50 each gives 40 * 2.50 =
						// 100.
						if ( gelieferteFremdleistungsMenge < bestellteFremdleistungsMenge )
						{
							noghtDaFremdleistungskosten = ( bestellteFremdleistungsMenge - gelieferteFremdleistungsMenge ) * fapFremdleistung.Fremdleistung.BestellArtikelPosition.EinzelPreis;
							tlviFremdleistungKostenIst.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", noghtDaFremdleistungskosten.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
						}
						// Actual outsourcing cost is invoiced plus still-open amounts, before any
						// factor.
						fremdleistungKostenIstSumme += gelieferteFremdleistungskosten + noghtDaFremdleistungskosten;
						tlviFremdleistungKostenSoll.Items.Add( tlviFremdleistungKostenIst );
					}

					// The order totals take the outsourcing factor. The row text and its colour
					// check on lines 705–713 use the amounts without it.
					kostenGesamtPositionsSoll += kalkAGGrundlagen.KalkFremdleistung.Kosten * fremdleistungFaktor;
					kostenGesamtPositionsIst += fremdleistungKostenIstSumme * fremdleistungFaktor;
					// The row text shows the unfactored actual sum.
					tlviFremdleistungKostenSoll.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", fremdleistungKostenIstSumme.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
					tlviFremdleistungKostenSoll.SubItems[ chKostenIst.Index ].Font = fontBoldItalic;
					if ( fremdleistungKostenIstSumme > kalkAGGrundlagen.KalkFremdleistung.Kosten + 0.00005M )
					{
						tlviFremdleistungKostenSoll.SubItems[ chKostenIst.Index ].BackColor = Color.Red;
					}
					else if ( fremdleistungKostenIstSumme <= kalkAGGrundlagen.KalkFremdleistung.Kosten + 0.00005M )
					{
						tlviFremdleistungKostenSoll.SubItems[ chKostenIst.Index ].BackColor = colorGreen;
					}
					// Marks the operation row as outsourced in the description column.
					tlviPosition.SubItems[ chBeschreibung.Index ].Text = "Fremdleistung";

					tlviPosition.Items.Add( tlviFremdleistungKostenSoll );
				}
				// The operation row shows the sums of all its groups.
				tlviPosition.SubItems[ chKostenSoll.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", kostenGesamtPositionsSoll.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
				tlviPosition.SubItems[ chKostenSoll.Index ].Font = fontBoldItalic;
				tlviPosition.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", kostenGesamtPositionsIst.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
				tlviPosition.SubItems[ chKostenIst.Index ].Font = fontBoldItalic;
				// Same tolerance rule at position level, comparing the two position sums.
				if ( kostenGesamtPositionsIst > kostenGesamtPositionsSoll + 0.00005M )
				{
					tlviPosition.SubItems[ chKostenIst.Index ].BackColor = Color.Red;
				}
				else if ( kostenGesamtPositionsIst <= kostenGesamtPositionsSoll + 0.00005M )
				{
					tlviPosition.SubItems[ chKostenIst.Index ].BackColor = colorGreen;
				}

				// Position sums are added to the order totals that the summary boxes show.
				kostenGesamtAuftragSoll += kostenGesamtPositionsSoll;
				kostenGesamtAuftragIst += kostenGesamtPositionsIst;
				// The position row is added only after all its children and totals are complete.
				tlvic.Add( tlviPosition );
			}
			// Order totals go into the summary boxes after the last position.
			dtbGesamtSoll.Value = kostenGesamtAuftragSoll;
			dtbGesamtIst.Value = kostenGesamtAuftragIst;
			// Quantity format with the configured number of decimals.
			string mnf = "n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
			// Planned and actual quantities are rounded to whole units first, for example 99.6
			// shows 100.
			tbSollMenge.Text = Aufrunden( auftrag.LetztePosition.SollMenge ).ToString( mnf );
			tbIstMenge.Text = Aufrunden( auftrag.LetztePosition.IstMengeKorrigiert ).ToString( mnf );
			// The difference is planned minus actual, unrounded, in the planned quantity's unit,
			// for example 100 minus 96 gives 4.
			tbDifferenz.Text = new WertEinheit( auftrag.LetztePosition.SollMenge.Wert - auftrag.LetztePosition.IstMengeKorrigiert.Wert, auftrag.LetztePosition.SollMenge.AktEinheit ).ToString( mnf );
			if ( sollMengeAusVorkalkulation != 0 )
			{
				// Per-piece costs divide by the quantity of the chosen costing tier. The guard
				// checks that quantity.
				dtbStückSoll.Value = kostenGesamtAuftragSoll / sollMengeAusVorkalkulation;
				dtbStückIst.Value = kostenGesamtAuftragIst / sollMengeAusVorkalkulation;
			}
			// The difference is planned minus actual, so a negative value means an overrun and is
			// shown red.
			dtbGesamtDifferenz.Value = dtbGesamtSoll.Value - dtbGesamtIst.Value;
			// When the tier quantity is 0, the per-piece boxes are not written here and keep their
			// previous values.
			dtbStückDifferenz.Value = dtbStückSoll.Value - dtbStückIst.Value;
			// Only a difference below -0.00005, meaning actual above planned, is red.
			if ( dtbGesamtDifferenz.Value < -0.00005M )
			{
				dtbGesamtDifferenz.BackColor = Color.Red;
			}
			else
			{
				dtbGesamtDifferenz.BackColor = colorGreen;
			}
			if ( dtbStückDifferenz.Value < -0.00005M )
			{
				dtbStückDifferenz.BackColor = Color.Red;
			}
			else
			{
				dtbStückDifferenz.BackColor = colorGreen;
			}
			// The six summary boxes use the shared bold italic font.
			dtbGesamtSoll.Font = fontBoldItalic;
			dtbGesamtIst.Font = fontBoldItalic;
			dtbGesamtDifferenz.Font = fontBoldItalic;
			dtbStückSoll.Font = fontBoldItalic;
			dtbStückIst.Font = fontBoldItalic;
			dtbStückDifferenz.Font = fontBoldItalic;
			// An empty return tells Init that the tree is complete.
			return "";
		}

		/// <summary>
		/// Keeps the unit and changes only the value.
		/// </summary>
		private WertEinheit Aufrunden( WertEinheit we )
		{
			// Rounds to whole units in commercial mode, e.g. 12.5 becomes 13.
			return new WertEinheit( FMath.Round( we.Wert, 0, FMath.RoundMode.Kaufmännisch ), we.AktEinheit );
		}

		/// <summary>
		/// Depth-first search through the costing operations and, recursively, through the
		/// operations of each subassembly. It returns the first unmarked entry with the same
		/// operation number and name, or null.
		/// </summary>
		private KalkAGGrundlagen FindKalkAGGrundlageByTechPos( TechnologiePosition techPos, ArrayList kalkAGGrundlagen )
		{
			foreach ( KalkAGGrundlagen kagg in kalkAGGrundlagen )
			{
				// Marks the match as done, so another operation with the same number and name gets
				// the next unprocessed entry. Subassembly operations are searched recursively.
				// Calling this has a lasting side effect on the costing data.
				if ( kagg.Nummer == techPos.Arbeitsgang.Nummer && kagg.Bezeichnung == techPos.Arbeitsgang.Bezeichnung && !kagg.Nachkalkuliert )
				{
					kagg.Nachkalkuliert = true;
					return kagg;
				}
				// A nested match is returned at once, before later top-level entries are checked.
				foreach ( KalkBgGrundlagen kbgg in kagg.KalkBaugruppen )
				{
					KalkAGGrundlagen kagg2 = FindKalkAGGrundlageByTechPos( techPos, kbgg.KalkArbeitsgänge );
					if ( kagg2 != null )
					{
						return kagg2;
					}
				}
			}
			// Null when no unmarked entry matches at any level.
			return null;
		}



		/// <summary>
		/// Returns the costing entry for a resource by number and structure type.
		/// </summary>
		private KalkResGrundlagen FindKalkResGrundlageByEigenleistungRessource( EigenleistungRessourcen elr, ArrayList kalkResGrundlagen )
		{
			foreach ( KalkResGrundlagen krg in kalkResGrundlagen )
			{
				// Matches on number and structure type, skipping entries already marked. If
				// nothing matches, it throws instead of returning null, so callers never get null.
				if ( krg.Nummer == elr.Ressource.Nummer && krg.RessourcenTyp == elr.Ressource.StrukturTyp && krg.Nachkalkuliert == false )
				{
					return krg;
				}
			}
			throw new ApplicationException( Fenvito.Globalization.Sprachtools.Translate( "Vorkalkulation instabil zur momentanen Struktur des Fertigungsauftrags! Eine neue Vorkalkulation könnte dieses Problem beheben!" ) );
		}

		/// <summary>
		/// Returns the first unmarked costing entry for a material position, or null.
		/// </summary>
		private KalkMatGrundlagen FindKalkMatGrundlageByMatPos( MaterialPosition matPos, ArrayList kalkMatGrundlagen )
		{
			foreach ( KalkMatGrundlagen kmg in kalkMatGrundlagen )
			{
				// Matches on technology position and variant, and returns only entries not yet
				// marked. Null means the material is left out of the tree.
				if ( matPos.TechPosID == kmg.TechPosID && matPos.VariantenID == kmg.VariantenID )
				{
					if ( kmg.Nachkalkuliert == false )
					{
						return kmg;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Matches subassemblies by number only and returns the first unmarked one, or null, so
		/// that InitTreeView skips the subassembly.
		/// </summary>
		private KalkBgGrundlagen FindKalkBgGrundlageByBgPos( BaugruppenPosition bgPos, ArrayList kalkBGGrundlagen )
		{
			foreach ( KalkBgGrundlagen kbg in kalkBGGrundlagen )
			{
				if ( kbg.Nummer == bgPos.Nummer )
				{
					if ( kbg.Nachkalkuliert == false )
					{
						return kbg;
					}
				}
			}
			return null;
		}

		/// <summary> 
		/// Die verwendeten Ressourcen anhand der Rüstzeiten mit ihren An- und Abmeldungen anzeigen
		/// </summary>
		/// <param name="techPos">Technologieposition, deren Fertigungsauftragsposition angezeigt werden soll</param>
		private void AppendRessourcenItem( TechnologiePosition techPos, PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus agStatus, TreeListViewItemCollection tlvic )
		{
			// Every technology position must have an order position. Otherwise the costing and the
			// order structure disagree, and this throws.
			FertigungsauftragPosition npt = auftrag.FindFapByTechPosID( techPos.ID );
			// Without an order position there is no booking history to show.
			if ( npt == null )
			{
				throw new ApplicationException( Fenvito.Globalization.Sprachtools.Translate( "Fertigungsauftragpositionen inkonsitent zur Technologie" ) );
			}

			// Resource rows are collected here first. They are appended to the target collection
			// only after all costs and times are summed.
			TreeListViewItemCollection tlvicRuestung = new TreeListViewItemCollection();

			// Only history entries whose status equals the requested one, set-up or time
			// recording, are shown.
			foreach ( FertigungsauftragHistory hist in npt.History )
			{
				if ( hist.Status == agStatus )
				{
					// Fixed cost for the resource row that is created below, or 0 for set-up.
					decimal fixeKosten = 0;
					// Staff and machine checks are separate, so one history entry can add rows
					// under both a worker and a machine.
					if ( hist.IstPersonaleintrag )
					{
						// A worker object is created from the ID stored in the history entry.
						Arbeitskraft ressource = new Arbeitskraft( hist.ArbeitskraftID );
						TreeListViewItem tlviFindPersonalItem = null;
						// History entries are grouped per resource by RessourcenHeaderID, so
						// repeated bookings for one worker or machine end up under a single item.
						foreach ( TreeListViewItem tlviPer in tlvicRuestung )
						{

							// Looks for an existing row of the same worker. The Tag is still the
							// worker object at this point, because the cost sums replace it only
							// after this loop.
							if ( tlviPer.Tag is Arbeitskraft && ( tlviPer.Tag as Arbeitskraft ).RessourcenHeaderID == ressource.RessourcenHeaderID )
							{
								tlviFindPersonalItem = tlviPer;
								break;
							}
						}
						if ( tlviFindPersonalItem == null )
						{
							// First booking for this worker: a new row is created with a
							// fixed-cost child.
							tlviFindPersonalItem = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
							tlviFindPersonalItem.Items.Sortable = false;
							tlviFindPersonalItem.SubItems[ chNummer.Index ].Text = ressource.Nummer;
							tlviFindPersonalItem.SubItems[ chBezeichnung.Index ].Text = ressource.Bezeichnung;
							tlviFindPersonalItem.SubItems[ chBezeichnung.Index ].Font = fontBoldItalic;
							tlviFindPersonalItem.Tag = ressource;
							TreeListViewItem tlviFixeKosten = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
							tlviFixeKosten.Items.Sortable = false;
							tlviFixeKosten.SubItems[ chBezeichnung.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "fixe Kosten" );
							// Fixed costs are added once per resource and only for processing,
							// never for set-up. They are divided by the pool size of the first
							// booking that creates the item.
							if ( agStatus != PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Rüstzeit )
							{
								// Example: fixed cost 30, pool size 3 and staff factor 1.2 give 30
								// / 3 * 1.2 = 12.
								fixeKosten = ( NachKalkulation.GetFixeKostenForRessource( techPos, ressource, false ) / hist.PoolGrößeDecimal ) * lohnFaktor;
								tlviFixeKosten.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", fixeKosten.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
								tlviFixeKosten.Tag = fixeKosten;
								tlviFindPersonalItem.Items.Add( tlviFixeKosten );
							}
							tlvicRuestung.Add( tlviFindPersonalItem );
						}
						TreeListViewItem tlviPerBDE = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
						tlviPerBDE.Items.Sortable = false;
						// Bookings from shop-floor data entry are labelled differently from
						// planned-versus-actual adjustments.
						if ( hist.BDEEingabe )
						{
							tlviPerBDE.SubItems[ chBezeichnung.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "BDE-Meldung" );
						}
						else
						{
							tlviPerBDE.SubItems[ chBezeichnung.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "Soll-Ist-Abgleich" );
						}
						// Description shows the booked value with four decimals and the date and
						// time it was entered.
						tlviPerBDE.SubItems[ chBeschreibung.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} am: {1} um: {2}", hist.Wert.ToString( "n4" ), hist.EingetragenAm.Date.ToShortDateString(), hist.EingetragenAm.ToLongTimeString() );
						// Time values are shown on the booking row and added to the worker's
						// running time, which starts from the first time value.
						if ( hist.Wert.AktEinheit.Kategorie == EinheitKategorie.Zeit )
						{
							tlviPerBDE.SubItems[ chZeitIst.Index ].Text = WertEinheit.Time2String( hist.Wert, PPS.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit );
							tlviPerBDE.SubItems[ chZeitIst.Index ].Tag = hist.Wert;
							WertEinheit we = tlviFindPersonalItem.SubItems[ chZeitIst.Index ].Tag as WertEinheit;
							if ( we == null || we.AktEinheit.Kategorie != EinheitKategorie.Zeit )
							{
								we = hist.Wert;
							}
							else
							{
								we += hist.Wert;
							}
							tlviFindPersonalItem.SubItems[ chZeitIst.Index ].Text = WertEinheit.Time2String( we, PPS.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit );
							tlviFindPersonalItem.SubItems[ chZeitIst.Index ].Tag = we;
						}
						// Only set-up and time-recording statuses are priced. Any other status
						// throws, so every booking row always gets a decimal Tag.
						if ( agStatus == PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Rüstzeit )
						{
							// Set-up cost is derived from the booked value and then multiplied by
							// the staff factor.
							decimal wert = NachKalkulation.GetRüstKostenForRessource( hist.Wert, techPos, ressource, false ) * lohnFaktor;
							tlviPerBDE.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", wert.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
							tlviPerBDE.Tag = wert;
						}
						else if ( agStatus == PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Zeiterfassung )
						{
							// Hier wird auch die rüstzeit mit einbezogen, da TA in den TSmax unabhängig von den Mengen
							// eingebaut ist.
							decimal wert = NachKalkulation.GetBearbeitungsKostenForRessource( hist.Wert, techPos, ressource, false ) * lohnFaktor;
							tlviPerBDE.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", wert.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
							tlviPerBDE.Tag = wert;
						}
						else
						{
							throw new ApplicationException( Fenvito.Globalization.Sprachtools.Translate( "BDE - Typ wird (noch) nicht unterstützt!" ) );
						}
						// Each booking becomes a child of its worker row.
						tlviFindPersonalItem.Items.Add( tlviPerBDE );
					}
					// Machine bookings follow the same steps as staff bookings but use the machine
					// factor.
					if ( hist.IstMaschineneintrag )
					{
						// A machine object is created from the ID stored in the history entry.
						Maschine rsrc = new Maschine( hist.MaschinenID );
						TreeListViewItem tlviFindRessItem = null;
						foreach ( TreeListViewItem tlviRess in tlvicRuestung )
						{
							// Looks for an existing row of the same machine.
							if ( tlviRess.Tag is Maschine && ( tlviRess.Tag as Maschine ).RessourcenHeaderID == rsrc.RessourcenHeaderID )
							{
								tlviFindRessItem = tlviRess;
								break;
							}
						}
						if ( tlviFindRessItem == null )
						{
							tlviFindRessItem = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
							tlviFindRessItem.Items.Sortable = false;
							tlviFindRessItem.SubItems[ chNummer.Index ].Text = rsrc.Nummer;
							tlviFindRessItem.SubItems[ chBezeichnung.Index ].Text = rsrc.Bezeichnung;
							tlviFindRessItem.SubItems[ chBezeichnung.Index ].Font = fontBoldItalic;
							tlviFindRessItem.Tag = rsrc;
							TreeListViewItem tlviFixeKosten = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
							tlviFixeKosten.Items.Sortable = false;
							tlviFixeKosten.SubItems[ chBezeichnung.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "fixe Kosten" );
							if ( agStatus != PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Rüstzeit )
							{
								// Example: fixed cost 40, pool size 2 and machine factor 1.5 give
								// 40 / 2 * 1.5 = 30.
								fixeKosten = ( NachKalkulation.GetFixeKostenForRessource( techPos, rsrc, false ) / hist.PoolGrößeDecimal ) * maschineFaktor;
								tlviFixeKosten.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", fixeKosten.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
								tlviFixeKosten.Tag = fixeKosten;
								tlviFindRessItem.Items.Add( tlviFixeKosten );
							}
							tlvicRuestung.Add( tlviFindRessItem );
						}
						TreeListViewItem tlviRessBDE = new TreeListViewItem( new string[ tlvNachKalkulation.Columns.Count ] );
						tlviRessBDE.Items.Sortable = false;
						if ( hist.BDEEingabe )
						{
							tlviRessBDE.SubItems[ chBezeichnung.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "BDE-Meldung" );
						}
						else
						{
							tlviRessBDE.SubItems[ chBezeichnung.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "Soll-Ist-Abgleich" );
						}
						tlviRessBDE.SubItems[ chBeschreibung.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} am: {1} um: {2}", hist.Wert.ToString( "n4" ), hist.EingetragenAm.Date.ToShortDateString(), hist.EingetragenAm.ToLongTimeString() );
						if ( hist.Wert.AktEinheit.Kategorie == EinheitKategorie.Zeit )
						{
							tlviRessBDE.SubItems[ chZeitIst.Index ].Text = WertEinheit.Time2String( hist.Wert, PPS.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit );
							tlviRessBDE.SubItems[ chZeitIst.Index ].Tag = hist.Wert;

							WertEinheit we = tlviFindRessItem.SubItems[ chZeitIst.Index ].Tag as WertEinheit;
							if ( we == null || we.AktEinheit.Kategorie != EinheitKategorie.Zeit )
							{
								we = hist.Wert;
							}
							else
							{
								we += hist.Wert;
							}
							tlviFindRessItem.SubItems[ chZeitIst.Index ].Text = WertEinheit.Time2String( we, PPS.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit );
							tlviFindRessItem.SubItems[ chZeitIst.Index ].Tag = we;
						}
						if ( agStatus == PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Rüstzeit )
						{
							// Set-up cost from the booked value, multiplied by the machine factor.
							decimal wert = NachKalkulation.GetRüstKostenForRessource( hist.Wert, techPos, rsrc, false ) * maschineFaktor;
							tlviRessBDE.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", wert.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
							tlviRessBDE.Tag = wert;
						}
						else if ( agStatus == PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Zeiterfassung )
						{
							// Hier wird auch die rüstzeit mit einbezogen, da TA in den TSmax unabhängig von den Mengen
							// eingebaut ist.
							decimal wert = NachKalkulation.GetBearbeitungsKostenForRessource( hist.Wert, techPos, rsrc, false ) * maschineFaktor;
							tlviRessBDE.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", wert.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
							tlviRessBDE.Tag = wert;
						}
						else
						{
							throw new ApplicationException( Fenvito.Globalization.Sprachtools.Translate( "BDE - Typ wird (noch) nicht unterstützt!" ) );
						}
						// Each booking becomes a child of its machine row.
						tlviFindRessItem.Items.Add( tlviRessBDE );
					}
				}
			}

			// Two sums are built. First each resource's children are added into its own row, then
			// all resource rows are added for the parent group.
			decimal sum;
			foreach ( TreeListViewItem tlvi in tlvicRuestung )
			{
				sum = 0.0M;
				foreach ( TreeListViewItem tlvi2 in tlvi.Items )
				{
					// Every child Tag must be a decimal: the fixed-cost rows and booking rows
					// above always set one.
					sum += ( decimal )tlvi2.Tag;
				}
				// The resource row shows the sum of its fixed-cost and booking children.
				tlvi.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", sum.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
				tlvi.SubItems[ chKostenIst.Index ].Font = fontBoldItalic;
				// The resource object in the Tag is replaced by the decimal sum, which the next
				// loop casts.
				tlvi.Tag = sum;
			}
			sum = 0.0M;
			// The group's actual time is the largest time of any single resource, not the sum of
			// all of them.
			WertEinheit zeitGrößte = new WertEinheit( 0, Einheiten.GetEinheitByID( 11 ) );
			// Example: one resource with 2 hours and another with 3 hours give the group an actual
			// time of 3 hours and a cost equal to both sums.
			foreach ( TreeListViewItem item in tlvicRuestung )
			{
				sum += ( decimal )item.Tag;
				WertEinheit wetmp = item.SubItems[ chZeitIst.Index ].Tag as WertEinheit;
				if ( ( wetmp != null && wetmp.AktEinheit.Kategorie == EinheitKategorie.Zeit ) && wetmp > zeitGrößte )
				{
					zeitGrößte = new WertEinheit( wetmp );
				}
				item.SubItems[ chZeitIst.Index ].Font = fontBoldItalic;
			}

			// tlvic must belong to a parent item. Its Tag receives the cost sum that InitTreeView
			// later casts to decimal.
			tlvic.Parent.SubItems[ chKostenIst.Index ].Text = Fenvito.Globalization.Sprachtools.Translate( "{0} {1}", sum.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS ), wkz );
			tlvic.Parent.SubItems[ chKostenIst.Index ].Font = fontBoldItalic;
			// InitTreeView starts the per-resource running totals from this Tag, even when it is 0
			// because no bookings exist.
			tlvic.Parent.Tag = sum;
			tlvic.Parent.SubItems[ chZeitIst.Index ].Font = fontBoldItalic;
			tlvic.Parent.SubItems[ chZeitIst.Index ].Text = WertEinheit.Time2String( zeitGrößte, PPS.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit );
			tlvic.Parent.SubItems[ chZeitIst.Index ].Tag = zeitGrößte;
			// The finished resource rows become children of the group that was passed in.
			tlvic.AddRange( tlvicRuestung );
		}

		/// <summary>
		/// Returns the first costing entry for the given technology position ID. Unlike the other
		/// finders, it neither reads nor sets the processed mark.
		/// </summary>
		private KalkAGGrundlagen FindAGGrundlagen( int TechPosID, PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation )
		{
			// Matches by technology position ID. Null tells InitTreeView that the order changed
			// after the costing was made.
			foreach ( KalkAGGrundlagen kagg in kalkulation.KalkulationsGrundlagen )
			{
				if ( kagg.TechnologiePositionID == TechPosID )
				{
					return kagg;
				}
			}

			return null;
		}


		/// <summary>
		/// Assigns the order's costing ID to itself when the dialog closes, so the property setter
		/// runs once more with the current value.
		/// </summary>
		private void NachKalkulationDialog_Closing( object sender, CancelEventArgs e )
		{
			auftrag.VorkalkulationID = auftrag.VorkalkulationID;
		}

		/// <summary>
		/// Switches the per-piece actual cost between the value based on the tier quantity and one
		/// based on actual plus extra quantity.
		/// </summary>
		private void cbMehrMenge_CheckedChanged( object sender, System.EventArgs e )
		{
			// Unchecking puts back the saved texts and the zero extra-quantity display.
			if ( !cbMehrMenge.Checked )
			{
				// Restores the values saved when the box was checked.
				dtbStückIst.Text = tmpStückIst;
				dtbStückDifferenz.Text = tmpStückDiff;
				// The zero text with the order's unit, the same as in Init.
				tbMehrMenge.Text = mehrMengenNullen + " " + this.auftrag.Sollmenge.AktEinheit.ToString();
				// The colour is set again because the restored difference may differ from the one
				// shown while the box was checked.
				if ( dtbStückDifferenz.Value < -0.00005M )
				{
					dtbStückDifferenz.BackColor = Color.Red;
				}
				else
				{
					dtbStückDifferenz.BackColor = colorGreen;
				}
			}
			else
			{

				// Saves the displayed per-piece values before they are overwritten, so unchecking
				// can restore them.
				tmpStückIst = dtbStückIst.Text;
				tmpStückDiff = dtbStückDifferenz.Text;
				// Shows the corrected extra quantity of the last order position with the
				// configured quantity decimals.
				tbMehrMenge.Text = auftrag.LetztePosition.MehrarbeitKorrigiert.ToString( "n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS );

				// Cleared first so that the value is 0 when the divisor below is zero.
				dtbStückIst.Value = 0.0M;
				if ( auftrag.LetztePosition.IstMengeKorrigiert.Wert + auftrag.LetztePosition.MehrarbeitKorrigiert.Wert != 0.0M )
				{
					// With extra work included, the per-piece actual cost divides by actual +
					// extra quantity. If both are zero it stays 0.
					dtbStückIst.Value = dtbGesamtIst.Value / ( auftrag.LetztePosition.IstMengeKorrigiert.Wert + auftrag.LetztePosition.MehrarbeitKorrigiert.Wert );
				}
				// Difference is planned per piece minus the new actual per piece, for example 10
				// minus 12 gives -2, which is red.
				dtbStückDifferenz.Value = dtbStückSoll.Value - dtbStückIst.Value;
				if ( dtbStückDifferenz.Value < -0.00005M )
				{
					dtbStückDifferenz.BackColor = Color.Red;
				}
				else
				{
					dtbStückDifferenz.BackColor = colorGreen;
				}
			}


		}

		private void buVorkalk_Click( object sender, System.EventArgs e )
		{

		}

		/// <summary>
		/// Example: 0 and -2 both give 1, while 2.5 stays 2.5.
		/// </summary>
		private decimal NullSicher( decimal src )
		{
			// Zero or negative factors become 1, so they never change a value when used as a
			// divisor.
			if ( src <= 0.0M )
				return 1;

			return src;
		}

		#region Vom Designer erzeugter Code

		/// <summary>
		/// One static font shared by every instance of this dialog. It is 12-pixel bold Arial and
		/// marks group rows, totals and summary boxes.
		/// </summary>
		private static Font fontBoldItalic = new Font( "Arial", 12.0F, FontStyle.Bold, GraphicsUnit.Pixel );

		/// <summary> 
		/// Bereinigem Ressourcen, die verwendet werden
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed, and only on an explicit dispose. The shared
			// static font is left alone.
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			// The base dialog then releases its own resources.
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.laVK = new WindowsControlLibrary.FenvitoLabel();
			this.buVorkalk = new WindowsControlLibrary.FenvitoButton();
			this.cbMehrMenge = new WindowsControlLibrary.FenvitoCheckBox();
			this.laMehrMenge = new WindowsControlLibrary.FenvitoLabel();
			this.tbMehrMenge = new WindowsControlLibrary.FenvitoTextBox();
			this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbIstMenge = new WindowsControlLibrary.FenvitoTextBox();
			this.tbDifferenz = new WindowsControlLibrary.FenvitoTextBox();
			this.tbSollMenge = new WindowsControlLibrary.FenvitoTextBox();
			this.label15 = new WindowsControlLibrary.FenvitoLabel();
			this.label14 = new WindowsControlLibrary.FenvitoLabel();
			this.label13 = new WindowsControlLibrary.FenvitoLabel();
			this.label12 = new WindowsControlLibrary.FenvitoLabel();
			this.label11 = new WindowsControlLibrary.FenvitoLabel();
			this.label10 = new WindowsControlLibrary.FenvitoLabel();
			this.dtbStückDifferenz = new WindowsControlLibrary.DecimalTextBox();
			this.dtbGesamtDifferenz = new WindowsControlLibrary.DecimalTextBox();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.dtbStückIst = new WindowsControlLibrary.DecimalTextBox();
			this.dtbStückSoll = new WindowsControlLibrary.DecimalTextBox();
			this.dtbGesamtIst = new WindowsControlLibrary.DecimalTextBox();
			this.dtbGesamtSoll = new WindowsControlLibrary.DecimalTextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tlvNachKalkulation = new PPS.Fertigungsaufträge.Kalkulation.NachKalkulationTreeView();
			this.chEmpty = new System.Windows.Forms.ColumnHeader();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chBeschreibung = new System.Windows.Forms.ColumnHeader();
			this.chKostenSoll = new System.Windows.Forms.ColumnHeader();
			this.chKostenIst = new System.Windows.Forms.ColumnHeader();
			this.chZeitSoll = new System.Windows.Forms.ColumnHeader();
			this.chZeitIst = new System.Windows.Forms.ColumnHeader();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			//
			// groupBox2
			//
			this.groupBox2.Controls.Add(this.laVK);
			this.groupBox2.Controls.Add(this.buVorkalk);
			this.groupBox2.Controls.Add(this.cbMehrMenge);
			this.groupBox2.Controls.Add(this.laMehrMenge);
			this.groupBox2.Controls.Add(this.tbMehrMenge);
			this.groupBox2.Controls.Add(this.fenvitoLabel1);
			this.groupBox2.Controls.Add(this.tbIstMenge);
			this.groupBox2.Controls.Add(this.tbDifferenz);
			this.groupBox2.Controls.Add(this.tbSollMenge);
			this.groupBox2.Controls.Add(this.label15);
			this.groupBox2.Controls.Add(this.label14);
			this.groupBox2.Controls.Add(this.label13);
			this.groupBox2.Controls.Add(this.label12);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.dtbStückDifferenz);
			this.groupBox2.Controls.Add(this.dtbGesamtDifferenz);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.dtbStückIst);
			this.groupBox2.Controls.Add(this.dtbStückSoll);
			this.groupBox2.Controls.Add(this.dtbGesamtIst);
			this.groupBox2.Controls.Add(this.dtbGesamtSoll);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(743, 203);
			this.groupBox2.TabIndex = 1003;
			this.groupBox2.TabStop = false;
			//
			// laVK
			//
			this.laVK.Location = new System.Drawing.Point(12, 169);
			this.laVK.Name = "laVK";
			this.laVK.Size = new System.Drawing.Size(252, 24);
			this.laVK.TabIndex = 41;
			this.laVK.Text = "Sollmenge in Vorkalkulation: <Menge>";
			this.laVK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// buVorkalk
			//
			this.buVorkalk.Location = new System.Drawing.Point(12, 169);
			this.buVorkalk.Name = "buVorkalk";
			this.buVorkalk.Size = new System.Drawing.Size(126, 23);
			this.buVorkalk.TabIndex = 42;
			this.buVorkalk.Text = "Neue Vorkalkulation";
			this.buVorkalk.UseVisualStyleBackColor = true;
			this.buVorkalk.Visible = false;
			this.buVorkalk.Click += new System.EventHandler(this.buVorkalk_Click);
			//
			// cbMehrMenge
			//
			this.cbMehrMenge.AutoSize = true;
			this.cbMehrMenge.Location = new System.Drawing.Point(94, 72);
			this.cbMehrMenge.Name = "cbMehrMenge";
			this.cbMehrMenge.Size = new System.Drawing.Size(15, 14);
			this.cbMehrMenge.TabIndex = 40;
			this.cbMehrMenge.UseVisualStyleBackColor = true;
			this.cbMehrMenge.CheckedChanged += new System.EventHandler(this.cbMehrMenge_CheckedChanged);
			//
			// laMehrMenge
			//
			this.laMehrMenge.Location = new System.Drawing.Point(13, 66);
			this.laMehrMenge.Name = "laMehrMenge";
			this.laMehrMenge.Size = new System.Drawing.Size(96, 24);
			this.laMehrMenge.TabIndex = 39;
			this.laMehrMenge.Text = "Mehrmenge";
			this.laMehrMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbMehrMenge
			//
			this.tbMehrMenge.BackColor = System.Drawing.Color.Beige;
			this.tbMehrMenge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbMehrMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMehrMenge.Location = new System.Drawing.Point(320, 66);
			this.tbMehrMenge.Name = "tbMehrMenge";
			this.tbMehrMenge.Protected = true;
			this.tbMehrMenge.ReadOnly = true;
			this.tbMehrMenge.Size = new System.Drawing.Size(128, 21);
			this.tbMehrMenge.TabIndex = 36;
			this.tbMehrMenge.TabStop = false;
			this.tbMehrMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			// fenvitoLabel1
			//
			this.fenvitoLabel1.Location = new System.Drawing.Point(13, 30);
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size(96, 24);
			this.fenvitoLabel1.TabIndex = 35;
			this.fenvitoLabel1.Text = "Mengen";
			this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbIstMenge
			//
			this.tbIstMenge.BackColor = System.Drawing.Color.Beige;
			this.tbIstMenge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbIstMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbIstMenge.Location = new System.Drawing.Point(320, 32);
			this.tbIstMenge.Name = "tbIstMenge";
			this.tbIstMenge.Protected = true;
			this.tbIstMenge.ReadOnly = true;
			this.tbIstMenge.Size = new System.Drawing.Size(128, 21);
			this.tbIstMenge.TabIndex = 34;
			this.tbIstMenge.TabStop = false;
			this.tbIstMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			// tbDifferenz
			//
			this.tbDifferenz.BackColor = System.Drawing.Color.Beige;
			this.tbDifferenz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbDifferenz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDifferenz.Location = new System.Drawing.Point(508, 32);
			this.tbDifferenz.Name = "tbDifferenz";
			this.tbDifferenz.Protected = true;
			this.tbDifferenz.ReadOnly = true;
			this.tbDifferenz.Size = new System.Drawing.Size(128, 21);
			this.tbDifferenz.TabIndex = 33;
			this.tbDifferenz.TabStop = false;
			this.tbDifferenz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			// tbSollMenge
			//
			this.tbSollMenge.BackColor = System.Drawing.Color.Beige;
			this.tbSollMenge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbSollMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSollMenge.Location = new System.Drawing.Point(133, 32);
			this.tbSollMenge.Name = "tbSollMenge";
			this.tbSollMenge.Protected = true;
			this.tbSollMenge.ReadOnly = true;
			this.tbSollMenge.Size = new System.Drawing.Size(128, 21);
			this.tbSollMenge.TabIndex = 32;
			this.tbSollMenge.TabStop = false;
			this.tbSollMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			// label15
			//
			this.label15.Location = new System.Drawing.Point(484, 132);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(8, 24);
			this.label15.TabIndex = 20;
			this.label15.Text = "=";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label14
			//
			this.label14.Location = new System.Drawing.Point(484, 100);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(8, 24);
			this.label14.TabIndex = 19;
			this.label14.Text = "=";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label13
			//
			this.label13.Location = new System.Drawing.Point(296, 132);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(8, 24);
			this.label13.TabIndex = 18;
			this.label13.Text = "-";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label12
			//
			this.label12.Location = new System.Drawing.Point(296, 100);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(8, 24);
			this.label12.TabIndex = 17;
			this.label12.Text = "-";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label11
			//
			this.label11.Location = new System.Drawing.Point(636, 132);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(32, 24);
			this.label11.TabIndex = 16;
			this.label11.Text = "€";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label10
			//
			this.label10.Location = new System.Drawing.Point(636, 100);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(32, 24);
			this.label10.TabIndex = 15;
			this.label10.Text = "€";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// dtbStückDifferenz
			//
			this.dtbStückDifferenz.BackColor = System.Drawing.Color.Beige;
			this.dtbStückDifferenz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbStückDifferenz.Format = "n4";
			this.dtbStückDifferenz.Location = new System.Drawing.Point(508, 132);
			this.dtbStückDifferenz.MaxValue = new decimal(new int[] {
																		1316134902,
																		2328,
																		0,
																		65536});
			this.dtbStückDifferenz.MinValue = new decimal(new int[] {
																		1316134902,
																		2328,
																		0,
																		-2147418112});
			this.dtbStückDifferenz.Name = "dtbStückDifferenz";
			this.dtbStückDifferenz.Protected = true;
			this.dtbStückDifferenz.ReadOnly = true;
			this.dtbStückDifferenz.Size = new System.Drawing.Size(128, 21);
			this.dtbStückDifferenz.TabIndex = 14;
			this.dtbStückDifferenz.TabStop = false;
			this.dtbStückDifferenz.Value = new decimal(new int[] {
																	 0,
																	 0,
																	 0,
																	 262144});
			//
			// dtbGesamtDifferenz
			//
			this.dtbGesamtDifferenz.BackColor = System.Drawing.Color.Beige;
			this.dtbGesamtDifferenz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbGesamtDifferenz.Format = "n4";
			this.dtbGesamtDifferenz.Location = new System.Drawing.Point(508, 100);
			this.dtbGesamtDifferenz.MaxValue = new decimal(new int[] {
																		 1316134902,
																		 2328,
																		 0,
																		 65536});
			this.dtbGesamtDifferenz.MinValue = new decimal(new int[] {
																		 1316134902,
																		 2328,
																		 0,
																		 -2147418112});
			this.dtbGesamtDifferenz.Name = "dtbGesamtDifferenz";
			this.dtbGesamtDifferenz.Protected = true;
			this.dtbGesamtDifferenz.ReadOnly = true;
			this.dtbGesamtDifferenz.Size = new System.Drawing.Size(128, 21);
			this.dtbGesamtDifferenz.TabIndex = 13;
			this.dtbGesamtDifferenz.TabStop = false;
			this.dtbGesamtDifferenz.Value = new decimal(new int[] {
																	  0,
																	  0,
																	  0,
																	  262144});
			//
			// label9
			//
			this.label9.Location = new System.Drawing.Point(536, 10);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(79, 24);
			this.label9.TabIndex = 12;
			this.label9.Text = "DIFFERENZ";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label8
			//
			this.label8.Location = new System.Drawing.Point(176, 10);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(44, 24);
			this.label8.TabIndex = 11;
			this.label8.Text = "SOLL";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label7
			//
			this.label7.Location = new System.Drawing.Point(372, 10);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(34, 24);
			this.label7.TabIndex = 10;
			this.label7.Text = "IST";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label6
			//
			this.label6.Location = new System.Drawing.Point(448, 132);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(28, 24);
			this.label6.TabIndex = 9;
			this.label6.Text = "€";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label5
			//
			this.label5.Location = new System.Drawing.Point(448, 100);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(28, 24);
			this.label5.TabIndex = 8;
			this.label5.Text = "€";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label4
			//
			this.label4.Location = new System.Drawing.Point(261, 132);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(27, 24);
			this.label4.TabIndex = 7;
			this.label4.Text = "€";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(261, 100);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(27, 24);
			this.label3.TabIndex = 6;
			this.label3.Text = "€";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(13, 132);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 24);
			this.label2.TabIndex = 5;
			this.label2.Text = "Stückkosten";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(13, 100);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 24);
			this.label1.TabIndex = 4;
			this.label1.Text = "Gesamtkosten";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// dtbStückIst
			//
			this.dtbStückIst.BackColor = System.Drawing.Color.Beige;
			this.dtbStückIst.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbStückIst.Format = "n4";
			this.dtbStückIst.Location = new System.Drawing.Point(320, 132);
			this.dtbStückIst.MaxValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  65536});
			this.dtbStückIst.MinValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  -2147418112});
			this.dtbStückIst.Name = "dtbStückIst";
			this.dtbStückIst.Protected = true;
			this.dtbStückIst.ReadOnly = true;
			this.dtbStückIst.Size = new System.Drawing.Size(128, 21);
			this.dtbStückIst.TabIndex = 3;
			this.dtbStückIst.TabStop = false;
			this.dtbStückIst.Value = new decimal(new int[] {
															   0,
															   0,
															   0,
															   262144});
			//
			// dtbStückSoll
			//
			this.dtbStückSoll.BackColor = System.Drawing.Color.Beige;
			this.dtbStückSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbStückSoll.Format = "n4";
			this.dtbStückSoll.Location = new System.Drawing.Point(133, 132);
			this.dtbStückSoll.MaxValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   65536});
			this.dtbStückSoll.MinValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   -2147418112});
			this.dtbStückSoll.Name = "dtbStückSoll";
			this.dtbStückSoll.Protected = true;
			this.dtbStückSoll.ReadOnly = true;
			this.dtbStückSoll.Size = new System.Drawing.Size(128, 21);
			this.dtbStückSoll.TabIndex = 2;
			this.dtbStückSoll.TabStop = false;
			this.dtbStückSoll.Value = new decimal(new int[] {
																0,
																0,
																0,
																262144});
			//
			// dtbGesamtIst
			//
			this.dtbGesamtIst.BackColor = System.Drawing.Color.Beige;
			this.dtbGesamtIst.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbGesamtIst.Format = "n4";
			this.dtbGesamtIst.Location = new System.Drawing.Point(320, 100);
			this.dtbGesamtIst.MaxValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   65536});
			this.dtbGesamtIst.MinValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   -2147418112});
			this.dtbGesamtIst.Name = "dtbGesamtIst";
			this.dtbGesamtIst.Protected = true;
			this.dtbGesamtIst.ReadOnly = true;
			this.dtbGesamtIst.Size = new System.Drawing.Size(128, 21);
			this.dtbGesamtIst.TabIndex = 1;
			this.dtbGesamtIst.TabStop = false;
			this.dtbGesamtIst.Value = new decimal(new int[] {
																0,
																0,
																0,
																262144});
			//
			// dtbGesamtSoll
			//
			this.dtbGesamtSoll.BackColor = System.Drawing.Color.Beige;
			this.dtbGesamtSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbGesamtSoll.Format = "n4";
			this.dtbGesamtSoll.Location = new System.Drawing.Point(133, 100);
			this.dtbGesamtSoll.MaxValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   65536});
			this.dtbGesamtSoll.MinValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   -2147418112});
			this.dtbGesamtSoll.Name = "dtbGesamtSoll";
			this.dtbGesamtSoll.Protected = true;
			this.dtbGesamtSoll.ReadOnly = true;
			this.dtbGesamtSoll.Size = new System.Drawing.Size(128, 21);
			this.dtbGesamtSoll.TabIndex = 0;
			this.dtbGesamtSoll.TabStop = false;
			this.dtbGesamtSoll.Value = new decimal(new int[] {
																 0,
																 0,
																 0,
																 262144});
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add(this.tlvNachKalkulation);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 203);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(743, 366);
			this.groupBox1.TabIndex = 1004;
			this.groupBox1.TabStop = false;
			//
			// tlvNachKalkulation
			//
			this.tlvNachKalkulation.AllowColumnReorder = true;
			this.tlvNachKalkulation.BackColor = System.Drawing.Color.Beige;
			this.tlvNachKalkulation.CollapseOnDblClick = true;
			this.tlvNachKalkulation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								 this.chEmpty,
																								 this.chNummer,
																								 this.chBezeichnung,
																								 this.chBeschreibung,
																								 this.chKostenSoll,
																								 this.chKostenIst,
																								 this.chZeitSoll,
																								 this.chZeitIst});
			treeListViewItemCollectionComparer1.Column = 0;
			treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
			this.tlvNachKalkulation.Comparer = treeListViewItemCollectionComparer1;
			this.tlvNachKalkulation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlvNachKalkulation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tlvNachKalkulation.GridLines = true;
			this.tlvNachKalkulation.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.tlvNachKalkulation.HideSelection = false;
			this.tlvNachKalkulation.IsSortable = false;
			this.tlvNachKalkulation.Location = new System.Drawing.Point(3, 17);
			this.tlvNachKalkulation.Name = "tlvNachKalkulation";
			this.tlvNachKalkulation.Protected = true;
			this.tlvNachKalkulation.Size = new System.Drawing.Size(737, 346);
			this.tlvNachKalkulation.SucheErmöglichen = false;
			this.tlvNachKalkulation.TabIndex = 0;
			this.tlvNachKalkulation.UseCompatibleStateImageBehavior = false;
			this.tlvNachKalkulation.FenvitoFontHeight = 14;
			//
			// chEmpty
			//
			this.chEmpty.Text = "";
			//
			// chNummer
			//
			this.chNummer.Text = "Nummer";
			this.chNummer.Width = 101;
			//
			// chBezeichnung
			//
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 122;
			//
			// chBeschreibung
			//
			this.chBeschreibung.Text = "Beschreibung";
			this.chBeschreibung.Width = 122;
			//
			// chKostenSoll
			//
			this.chKostenSoll.Text = "Sollkosten";
			this.chKostenSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKostenSoll.Width = 133;
			//
			// chKostenIst
			//
			this.chKostenIst.Text = "Istkosten";
			this.chKostenIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKostenIst.Width = 176;
			//
			// chZeitSoll
			//
			this.chZeitSoll.Text = "Sollzeit";
			this.chZeitSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chZeitSoll.Width = 100;
			//
			// chZeitIst
			//
			this.chZeitIst.Text = "Istzeit";
			this.chZeitIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chZeitIst.Width = 100;
			//
			// NachKalkulationDialog
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(743, 609);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MinimumSize = new System.Drawing.Size(751, 416);
			this.Name = "NachKalkulationDialog";
			this.Text = "NachKalkulationDialog";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.NachKalkulationDialog_Closing);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
