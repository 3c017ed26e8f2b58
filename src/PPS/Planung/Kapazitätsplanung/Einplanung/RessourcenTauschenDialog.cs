/*
 * Implements a modal dialog for editing one work step of a production order's technology position.
 * The second constructor fills it from the step and its booking summaries: the time model goes
 * into an editable time-entry control, the planned periods into labels, the earliest planned start
 * into the date picker, the stored resources into an expandable tree, and the booked setup and
 * processing resources into two editable lists. Add, edit and delete events on both lists are
 * passed to shared helpers that take the list as an argument and ask RessourcenAddDlg for a
 * resource. Every list row keeps its resource header ID as Tag. After the dialog closes, the
 * caller reads the edited time object, the two ID arrays and the start date through the public
 * properties.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;
using PPS;
using PPS.Ressourcen;
using PPS.Ressourcen.Hilfsklassen;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;
using PPS.Planung.Arbeitsgänge;
using ProjektModul;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Fenvito;
using Fenvito.Globalization;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
	using Zeitobjekt = PPS.Planung.Zeitobjekt; // not Kapazitätsplanung.Zeitobjekt (the rough plan's drawing object)
	public class RessourcenTauschenDialog : WindowsControlLibrary.FenvitoDialog
	{
		private System.Windows.Forms.GroupBox gbDurchlaufzeiten;
		private PPS.Planung.Arbeitsgänge.ProduktionZeitEingabeControl ucZeit;
		private System.Windows.Forms.GroupBox gbGeplanteRessourcen;
		private WindowsControlLibrary.SpecialControls.EditablePPSComponentTreeView tlvRessourcen;
		private System.Windows.Forms.GroupBox gbRüsten;
		private WindowsControlLibrary.EditableListView lvRüsten;
		private System.Windows.Forms.ColumnHeader chRessourceR;
		private System.Windows.Forms.ColumnHeader chNameR;
		private System.Windows.Forms.GroupBox gbBearbeiten;
		private WindowsControlLibrary.EditableListView lvBearbeiten;
		private System.Windows.Forms.ColumnHeader chRessourceB;
		private System.Windows.Forms.ColumnHeader chNameB;
		private System.Windows.Forms.ColumnHeader chPosition;
		private System.Windows.Forms.ColumnHeader chRessourceP;
		private System.Windows.Forms.ColumnHeader chNameP;
		private System.Windows.Forms.ColumnHeader chKostenTA;
		private System.Windows.Forms.ColumnHeader chKostenTS;
		private System.Windows.Forms.ColumnHeader chKostenFix;
		private System.Windows.Forms.ColumnHeader chAttribut;
		private WindowsControlLibrary.FenvitoDateTimePicker dtStart;
		private WindowsControlLibrary.FenvitoLabel laBearbeitungszeit;
		private WindowsControlLibrary.FenvitoLabel laRüstzeit;
		private WindowsControlLibrary.FenvitoLabel laGesamtzeit;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel3;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel2;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
		private WindowsControlLibrary.FenvitoLabel laZeiten;
		private WindowsControlLibrary.FenvitoLabel laStart;
		/// <summary>
		/// These four are set only by the second constructor. With the parameterless one they stay
		/// null, so Hinzufügen and Bearbeiten then hand a null work step to the picker.
		/// </summary>
		private Fertigungsauftrag auftrag;
		private Arbeitsgang arbeitsgang;
		private PPS.Planung.Technologien.TechnologiePosition techPos;
		private FertigungsauftragPosition fap;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel4;
		private WindowsControlLibrary.FenvitoTextBox tbFaktor;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Builds only the controls and loads no data, so the tree and both lists start empty.
		/// </summary>
		public RessourcenTauschenDialog()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Constructor used to modify Arbeitsgang for a certain Technologieposition
        /// </summary>
		public RessourcenTauschenDialog( Fertigungsauftrag fa, PPS.Planung.Technologien.TechnologiePosition tp )
		{
			InitializeComponent();

            this.auftrag = fa;
			this.arbeitsgang = tp.Arbeitsgang;
			this.techPos = tp;

            // The control is initialised from a Zeitobjekt constructed from the step's own time
            // object and put into edit mode. The Zeitobjekt property later returns whatever this
            // control holds.
            Zeitobjekt zo = new Zeitobjekt(this.arbeitsgang.Eigenleistung.Zeitobjekt);
            ucZeit.Init(zo);
            ucZeit.EditMode = true;

			//fertigungsauftragsposition m.T. TechpositionsID finden!
			fap = fa.FindFapByTechPosID( tp.ID );
			// Without a matching order position there is no position number for the title, so the
			// dialog refuses to open rather than show a partial state.
			if( fap == null ) throw new ApplicationException( Sprachtools.Translate( "Fertigungsauftragsposition nicht gefunden" ) );

			//Werte der Fertigungsauftragsposition anzeigen
			this.Text = Sprachtools.Translate( "Arbeitgang {0} bearbeiten ({1}, Pos. {2})", arbeitsgang.Bezeichnung, fa.VolleNummer, fap.PositionsNummer );

			ArrayList alFapZusammenfassung = FertigungsauftragPositionZusammenfassung.GetZusammenfassungByTP( tp.ID );
			// laGesamtzeit is overwritten by each summary whose VonTermAG and BisTermAG are both
			// later than DateTime.MinValue. With several such summaries the last one in the list
			// is shown, and with none the label keeps its designer text.
			foreach( FertigungsauftragPositionZusammenfassung fapZusammenfassung in alFapZusammenfassung )
			{
				//Anfangszeiten
				if( fapZusammenfassung.BisTermAG > DateTime.MinValue )
					if( fapZusammenfassung.VonTermAG > DateTime.MinValue )
						this.laGesamtzeit.Text = fapZusammenfassung.VonTermAG.ToShortDateString() + " "  + fapZusammenfassung.VonTermAG.ToString( "HH:mm" ) + " - "
							+ fapZusammenfassung.BisTermAG.ToShortDateString() + " " + fapZusammenfassung.BisTermAG.ToString( "HH:mm" );

				// Keeps the earliest Von seen so far: the picker only moves backwards, so after
				// the loop it holds the minimum start over all summaries, setup and processing
				// alike.
				if( dtStart.FenvitoValue == null || dtStart.FenvitoValue.Date > fapZusammenfassung.Von )
					dtStart.FenvitoValue = new FenvitoDate( fapZusammenfassung.Von );


				// Summaries of type NONE affect only the overall period and the start date. Any
				// type other than TA or TS is skipped by the continue below.
				if( fapZusammenfassung.Bearbeitungstyp != FertigungsauftragPositionZusammenfassung.NONE )
				{
					// TA summaries feed the setup label and list, and TS summaries feed the
					// processing label and list. Later summaries of the same type overwrite the
					// label text and append further rows.
					Label la = null;
					WindowsControlLibrary.EditableListView lv = null;
				
					// The indexes are read from the column headers of the chosen list, so each
					// sub-item lands in that list's own Number or Name column.
					int nameIndex = 0;
                    int ressourceIndex = 0;

					if( fapZusammenfassung.Bearbeitungstyp == FertigungsauftragPositionZusammenfassung.TA )
					{
						la = laRüstzeit;
						lv = lvRüsten;

						nameIndex = this.chNameR.Index;
						ressourceIndex = this.chRessourceR.Index;

						// Only the setup list is unprotected here; the processing list keeps
						// whatever Protected state the designer gave it.
						lv.Protected = false;// Statische Ressourcen können nach wie vor editiert werden!
					}
					else if( fapZusammenfassung.Bearbeitungstyp == FertigungsauftragPositionZusammenfassung.TS )
					{
						la = laBearbeitungszeit;
						lv = lvBearbeiten;
	
						nameIndex = this.chNameB.Index;
						ressourceIndex = this.chRessourceB.Index;
					}
					else continue;

					//Zeiten
					if( fapZusammenfassung.Bis > DateTime.MinValue )
						if( fapZusammenfassung.Von > DateTime.MinValue )
							la.Text = fapZusammenfassung.Von.ToShortDateString() + " "  + fapZusammenfassung.Von.ToString( "HH:mm" ) + " - "
								+ fapZusammenfassung.Bis.ToShortDateString() + " " + fapZusammenfassung.Bis.ToString( "HH:mm" );

					// Same earliest-start rule as above, repeated for the summaries that carry a
					// setup or processing type.
					if( dtStart.FenvitoValue == null || dtStart.FenvitoValue.Date > fapZusammenfassung.Von )
						dtStart.FenvitoValue = new FenvitoDate( fapZusammenfassung.Von );


					// Alte Ressourcen in diesem Zeitraum holen!
					ArrayList alRessZusammenfassung = RessZusammenfassung.GetRessZusammenfassung( fapZusammenfassung.RessourcenbelegungID );
					// Each resource booked under the summary's booking ID becomes one row. Nothing
					// here checks for repeats, so a resource booked under two summaries of the
					// same type appears twice.
					foreach( RessZusammenfassung rz in alRessZusammenfassung )
					{						
						//... in Listview Einfügen
						// Ressource - Bezeichnung

						ListViewItem lvi = new ListViewItem( new string[lv.Columns.Count] );
						// The Tag holds the resource header ID as a boxed int.
						// RessourcenHeaderIDsRüst, RessourcenHeaderIDsDurchlauf and the exclusion
						// lists in Hinzufügen and Bearbeiten all cast it back with (int), so a Tag
						// of any other type would throw there.
						lvi.Tag = rz.RessourcenHeaderID;
						// A row reads like "number (structure type name)", the same format that
						// CreateNewListViewItem and the tree use.
						lvi.SubItems[ressourceIndex].Text = rz.Nummer + " (" + Strukturen.GetStrukturTypBezeichnung( rz.Strukturtyp ) + ")";
						lvi.SubItems[nameIndex].Text = rz.Bezeichnung;

						lv.Items.Add( lvi );
					}
				}

                
			}
			
			// Positions are numbered in steps of ten: 10, 20, 30 and so on.
			int position = 10;

            //... in Listview Einfügen
            foreach (EigenleistungRessourcen elr in this.arbeitsgang.Eigenleistung.Ressourcen)
            {
                // The array creates one empty sub-item per tree column, so every column index set
                // below already exists.
                TreeListViewItem lvi = new TreeListViewItem(new string[this.tlvRessourcen.Columns.Count]);
                // An expandable resource gets one blank child, so the tree shows an expander.
                // tlvRessourcen_BeforeExpand then replaces that blank child with the real
                // sub-resources.
                if (elr.Ressource is IExpandable)
                    lvi.Items.Add("");
                // The first stored resource shows 10, the second 20. Child rows later build on
                // this text, for example 20-10.
                lvi.SubItems[chPosition.Index].Text = position.ToString();
                lvi.SubItems[chRessourceP.Index].Text = elr.Ressource.Nummer + " (" + Strukturen.GetStrukturTypBezeichnung(elr.Ressource.StrukturTyp) + ")";
                lvi.SubItems[chNameP.Index].Text = elr.Ressource.Bezeichnung;
                lvi.SubItems[chKostenFix.Index].Text = Format.NKSMinAnzeige(elr.KostenFix);
                // Shows "setup / processing" flags. A flag reads "ja" only when the resource is
                // also counted in scheduling, so a setter not counted in scheduling shows "nein".
                lvi.SubItems[chAttribut.Index].Text = (elr.BeimTerminierenBerücksichtigen && elr.Einrichter ? Sprachtools.Translate("ja") : Sprachtools.Translate("nein")) + " / " + (elr.BeimTerminierenBerücksichtigen && elr.Bearbeiter ? Sprachtools.Translate("ja") : Sprachtools.Translate("nein"));

                // Setup cost per minute is shown only for resources marked as setters; all others
                // show "-".
                if (elr.Einrichter)
                    lvi.SubItems[chKostenTA.Index].Text = Format.NKSMinAnzeige(elr.KostenTAmin);
                else
                    lvi.SubItems[chKostenTA.Index].Text = Sprachtools.Translate("-");
                // Processing cost per minute comes from the wage rate for human resources and from
                // the machine rate otherwise.
                if (elr.Bearbeiter && RessourcenHilfsklasse.IsHumanRessource(elr.Ressource.StrukturTyp))
                    lvi.SubItems[chKostenTS.Index].Text = Format.NKSMinAnzeige(elr.KostenTSminLohn);
                else if (elr.Bearbeiter && !RessourcenHilfsklasse.IsHumanRessource(elr.Ressource.StrukturTyp))
                    lvi.SubItems[chKostenTS.Index].Text = Format.NKSMinAnzeige(elr.KostenTSminMasch);
                else
                    lvi.SubItems[chKostenTS.Index].Text = Sprachtools.Translate("-");

                // The Tag holds the EigenleistungRessourcen itself. tlvRessourcen_BeforeExpand
                // tests for exactly this type before loading children.
                lvi.Tag = elr;
                this.tlvRessourcen.Items.Add(lvi);
                position += 10;
            }

			//Wenn keine Solldaten vorhanden: Starttag = heute!
			if( dtStart.FenvitoValue == null || dtStart.FenvitoValue.Date < User.Current.Datenbankverbindung.GetDateTime() )
				dtStart.FenvitoValue = new FenvitoDate( User.Current.Datenbankverbindung.GetDateTime().AddMinutes( 5 ) );

            // The run count is truncated to an int for display, so 2.7 shows as 2.
            this.tbFaktor.Text = "" + (int)Einplaner.MengeBestimmen(this.techPos.ID, this.auftrag);
		}


		#region Public Properties

		/// <summary>
		/// Returns the time object held by the time-entry control, including the user's edits.
		/// </summary>
		public Zeitobjekt Zeitobjekt
		{
			get { return ucZeit.ZeitObjekt; }
		}

		/// <summary>
		/// Returns the setup list's header IDs in row order, or an empty array when the list has no
		/// rows.
		/// </summary>
		public int[] RessourcenHeaderIDsRüst
		{
			get
			{
				ArrayList ra = new ArrayList();

				foreach( ListViewItem lvi in lvRüsten.Items )
				{
					// Rows without a Tag are skipped, so only resources with a header ID are
					// returned.
					if( lvi.Tag != null ) ra.Add( (int)lvi.Tag );
				}
				
				return (int[])ra.ToArray( typeof( int ) );
			}
		}

		/// <summary>
		/// Same as RessourcenHeaderIDsRüst, but it reads the processing list.
		/// </summary>
		public int[] RessourcenHeaderIDsDurchlauf
		{
			get
			{
				ArrayList ra = new ArrayList();

				foreach( ListViewItem lvi in lvBearbeiten.Items )
				{
					if( lvi.Tag != null ) ra.Add( (int)lvi.Tag );
				}
				
				return (int[])ra.ToArray( typeof( int ) );
			}
		}

		public DateTime StartDatum
		{
			// DateTime.MinValue stands for "no start chosen".
			get { return dtStart.FenvitoValue != null ? dtStart.FenvitoValue.Date : DateTime.MinValue; }
		}

		#endregion

        /// <summary>
        /// Loads the sub-resources of an expandable resource as child rows. The row is cleared
        /// first, so expanding it again neither duplicates the children nor keeps the blank
        /// placeholder. The flags column is copied from the parent row, and the human or machine
        /// choice uses the parent's structure type, not the child's.
        /// </summary>
        private void UnterRessourcenEinfügen(TreeListViewItem tlviParent, EigenleistungRessourcen elr)
        {
            // Clearing also removes the blank placeholder child added by the constructor.
            tlviParent.Items.Clear();
            // With sorting off, the children stay in load order, so 10, 20, 30 appear top to
            // bottom.
            tlviParent.Items.Sortable = false;

            int index = 10;

            // The cast relies on the caller having checked IExpandable, which both
            // tlvRessourcen_BeforeExpand and the constructor's placeholder logic do.
            foreach(IRessourcenInterface r in ((IExpandable)elr.Ressource).ReferenzierteObjekteLaden())
            {
                TreeListViewItem treeListViewItem = new TreeListViewItem(new string[this.tlvRessourcen.Columns.Count]);
                treeListViewItem.SubItems[chRessourceP.Index].Text = r.Nummer + " (" + Strukturen.GetStrukturTypBezeichnung(r.StrukturTyp) + ")";
                treeListViewItem.SubItems[chNameP.Index].Text = r.Bezeichnung;
                // Child cost figures come from the child's own Kostenobjekt. Only the setter,
                // processor and human-or-machine choices come from the parent entry.
                treeListViewItem.SubItems[chKostenFix.Index].Text = Format.NKSMinAnzeige(r.Kostenobjekt.KostenFix);
                treeListViewItem.SubItems[chAttribut.Index].Text = tlviParent.SubItems[chAttribut.Index].Text;
                // Child positions extend the parent's position: under parent 20 they read 20-10,
                // 20-20 and so on.
                treeListViewItem.SubItems[chPosition.Index].Text = Sprachtools.Translate("{0}-{1}", tlviParent.SubItems[chPosition.Index].Text, index.ToString());

                if (elr.Einrichter)
                    treeListViewItem.SubItems[chKostenTA.Index].Text = Format.NKSMinAnzeige(r.Kostenobjekt.KostenTA);
                else
                    treeListViewItem.SubItems[chKostenTA.Index].Text = Sprachtools.Translate("-");
                if (elr.Bearbeiter && RessourcenHilfsklasse.IsHumanRessource(elr.Ressource.StrukturTyp))
                    treeListViewItem.SubItems[chKostenTS.Index].Text = Format.NKSMinAnzeige(r.Kostenobjekt.KostenTSLohn);
                else if (elr.Bearbeiter && !RessourcenHilfsklasse.IsHumanRessource(elr.Ressource.StrukturTyp))
                    treeListViewItem.SubItems[chKostenTS.Index].Text = Format.NKSMinAnzeige(r.Kostenobjekt.KostenTSMasch);
                else
                    treeListViewItem.SubItems[chKostenTS.Index].Text = Sprachtools.Translate("-");

                // Child rows carry the IRessourcenInterface. Since it is not an
                // EigenleistungRessourcen, expanding a child loads nothing.
                treeListViewItem.Tag = r;
                tlviParent.Items.Add(treeListViewItem);
                index += 10;
            }            
        }

        /// <summary>
        /// This runs before a row opens and fills in its sub-resources again on every expansion.
        /// </summary>
        private void tlvRessourcen_BeforeExpand(object sender, TreeListViewCancelEventArgs e)
        {
            // Child rows carry an IRessourcenInterface Tag, not EigenleistungRessourcen, so only
            // top-level rows load sub-resources here.
            if (e.Item.Tag != null && e.Item.Tag is EigenleistungRessourcen)
            {
                EigenleistungRessourcen elr = e.Item.Tag as EigenleistungRessourcen;
                if (elr.Ressource is IExpandable)
                    UnterRessourcenEinfügen(e.Item, elr);
            }
        }

		/// <summary>
		/// The six handlers below only forward to Löschen, Hinzufügen or Bearbeiten with their own
		/// list, so both lists behave the same way.
		/// </summary>
		private void lvRüsten_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			Löschen( lvRüsten );
		}

		private void lvRüsten_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			Hinzufügen( lvRüsten );
		}

		private void lvRüsten_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			Bearbeiten( lvRüsten );
		}

		private void lvBearbeiten_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			Löschen( lvBearbeiten );
		}

		private void lvBearbeiten_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			Hinzufügen( lvBearbeiten );
		}

		private void lvBearbeiten_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			Bearbeiten( lvBearbeiten );
		}

		/// <summary>
		/// After a removal the selection moves to the row now at the same index, or to the new last
		/// row; when the list becomes empty nothing is selected.
		/// </summary>
		private void Löschen( EditableListView lv )
		{
			// Only the first selected row is removed. With three rows and index 2 selected, two
			// rows remain; 1 is less than 2, so row 1 gets selected. Removing the single row
			// leaves a count of 0 and an index of -1, so nothing is selected.
			if( lv.SelectedIndices.Count > 0 )
			{
				int index = lv.SelectedIndices[0];
            
				lv.Items.RemoveAt( index );

				if( lv.Items.Count-1 < index )
					index = lv.Items.Count-1;
				
				if( index > -1 )
					lv.Items[index].Selected = true;
			}
		}

		private void Hinzufügen( EditableListView lv )
		{
			// Collects the header IDs already in this list; rows without a Tag are not counted.
			// Only this list is checked, so the same resource can still be chosen for the other
			// list.
			ArrayList alIDs = new ArrayList();
			foreach( ListViewItem lvi in lv.Items )
			{
				if( lvi.Tag != null ) alIDs.Add( (int)lvi.Tag );
			}

			// IDs already in the list are passed to the picker; the last argument tells it whether
			// the processing list or the setup list is being edited.
			using( RessourcenAddDlg dlg = new RessourcenAddDlg( null, arbeitsgang, alIDs, lv == lvBearbeiten ) )
            if (dlg.ShowDialog() == DialogResult.OK)
                if (dlg.Ressource != null)
				    CreateNewListViewItem( lv, dlg );
		}

		/// <summary>
		/// Replaces the selected row with the picked resource. Nothing changes unless the picker is
		/// confirmed with a resource.
		/// </summary>
		private void Bearbeiten( EditableListView lv )
		{
			// With no selection the chosen resource is added instead of replacing a row.
			int index = lv.SelectedIndices.Count > 0 ? lv.SelectedIndices[0] : -1;

			// As in Hinzufügen, only the IDs of this list go to the picker. The selected row's own
			// ID is among them.
			ArrayList alIDs = new ArrayList();
			foreach( ListViewItem lvi in lv.Items )
			{
				if( lvi.Tag != null ) alIDs.Add( (int)lvi.Tag );
			}

			// The picker is disposed by the using block whatever the result.
			using( RessourcenAddDlg dlg = new RessourcenAddDlg( null, arbeitsgang, alIDs, lv == lvBearbeiten ) )
			if( dlg.ShowDialog() == DialogResult.OK && dlg.Ressource != null )
			{
				// The old row is removed only after the picker was confirmed, so cancelling leaves
				// the list unchanged. A row without a Tag is never replaced; the new one is
				// appended.
				if( index > -1 && lv.Items[index].Tag != null )
					lv.Items.RemoveAt( index );

				// The new row is always appended at the end, so a replaced row moves to the bottom
				// of the list.
				this.CreateNewListViewItem( lv, dlg );
			}

		}

        /// <summary>
        /// Used for both lists. The new row gets the resource's header ID as Tag, so it shows up in
        /// RessourcenHeaderIDsRüst or RessourcenHeaderIDsDurchlauf like the loaded rows.
        /// </summary>
        private void CreateNewListViewItem(System.Windows.Forms.ListView lv, RessourcenAddDlg dlg)
        {
            // Subitems are created for all columns first, so the column indexes below can be set
            // directly.
            ListViewItem lvi = new ListViewItem(new string[lv.Columns.Count]);
            lvi.Tag = dlg.Ressource.RessourcenHeaderID;

            // The list reference chooses which column headers to use. Any list other than
            // lvBearbeiten is filled through the setup list's columns.
            if (lv == lvBearbeiten)
            {
                lvi.SubItems[chRessourceB.Index].Text = dlg.Ressource.Nummer + " (" + Strukturen.GetStrukturTypBezeichnung(dlg.Ressource.StrukturTyp) + ")";
                lvi.SubItems[chNameB.Index].Text = dlg.Ressource.Bezeichnung;
            }
            else
            {
                lvi.SubItems[chRessourceR.Index].Text = dlg.Ressource.Nummer + " (" + Strukturen.GetStrukturTypBezeichnung(dlg.Ressource.StrukturTyp) + ")";
                lvi.SubItems[chNameR.Index].Text = dlg.Ressource.Bezeichnung;
            }

            lv.Items.Add(lvi);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer's component container is disposed here. The base Dispose call
            // takes care of the form's controls.
            if( disposing )
            {
				if(components != null)
				{
					components.Dispose();
				}
            }
            base.Dispose( disposing );
        }

		#region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( RessourcenTauschenDialog ) );
			this.gbDurchlaufzeiten = new System.Windows.Forms.GroupBox();
			this.tbFaktor = new WindowsControlLibrary.FenvitoTextBox();
			this.fenvitoLabel4 = new WindowsControlLibrary.FenvitoLabel();
			this.laBearbeitungszeit = new WindowsControlLibrary.FenvitoLabel();
			this.laRüstzeit = new WindowsControlLibrary.FenvitoLabel();
			this.laGesamtzeit = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
			this.laZeiten = new WindowsControlLibrary.FenvitoLabel();
			this.laStart = new WindowsControlLibrary.FenvitoLabel();
			this.dtStart = new WindowsControlLibrary.FenvitoDateTimePicker();
			this.ucZeit = new PPS.Planung.Arbeitsgänge.ProduktionZeitEingabeControl();
			this.gbGeplanteRessourcen = new System.Windows.Forms.GroupBox();
			this.tlvRessourcen = new WindowsControlLibrary.SpecialControls.EditablePPSComponentTreeView();
			this.chPosition = new System.Windows.Forms.ColumnHeader();
			this.chRessourceP = new System.Windows.Forms.ColumnHeader();
			this.chNameP = new System.Windows.Forms.ColumnHeader();
			this.chKostenTA = new System.Windows.Forms.ColumnHeader();
			this.chKostenTS = new System.Windows.Forms.ColumnHeader();
			this.chKostenFix = new System.Windows.Forms.ColumnHeader();
			this.chAttribut = new System.Windows.Forms.ColumnHeader();
			this.gbRüsten = new System.Windows.Forms.GroupBox();
			this.lvRüsten = new WindowsControlLibrary.EditableListView();
			this.chRessourceR = new System.Windows.Forms.ColumnHeader();
			this.chNameR = new System.Windows.Forms.ColumnHeader();
			this.gbBearbeiten = new System.Windows.Forms.GroupBox();
			this.lvBearbeiten = new WindowsControlLibrary.EditableListView();
			this.chRessourceB = new System.Windows.Forms.ColumnHeader();
			this.chNameB = new System.Windows.Forms.ColumnHeader();
			this.gbDurchlaufzeiten.SuspendLayout();
			this.gbGeplanteRessourcen.SuspendLayout();
			this.gbRüsten.SuspendLayout();
			this.gbBearbeiten.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbDurchlaufzeiten
			// 
			this.gbDurchlaufzeiten.Controls.Add( this.tbFaktor );
			this.gbDurchlaufzeiten.Controls.Add( this.fenvitoLabel4 );
			this.gbDurchlaufzeiten.Controls.Add( this.laBearbeitungszeit );
			this.gbDurchlaufzeiten.Controls.Add( this.laRüstzeit );
			this.gbDurchlaufzeiten.Controls.Add( this.laGesamtzeit );
			this.gbDurchlaufzeiten.Controls.Add( this.fenvitoLabel3 );
			this.gbDurchlaufzeiten.Controls.Add( this.fenvitoLabel2 );
			this.gbDurchlaufzeiten.Controls.Add( this.fenvitoLabel1 );
			this.gbDurchlaufzeiten.Controls.Add( this.laZeiten );
			this.gbDurchlaufzeiten.Controls.Add( this.laStart );
			this.gbDurchlaufzeiten.Controls.Add( this.dtStart );
			this.gbDurchlaufzeiten.Controls.Add( this.ucZeit );
			this.gbDurchlaufzeiten.Location = new System.Drawing.Point( 0, 0 );
			this.gbDurchlaufzeiten.Name = "gbDurchlaufzeiten";
			this.gbDurchlaufzeiten.Size = new System.Drawing.Size( 600, 368 );
			this.gbDurchlaufzeiten.TabIndex = 1001;
			this.gbDurchlaufzeiten.TabStop = false;
			this.gbDurchlaufzeiten.Text = "Durchlaufzeiten";
			// 
			// tbFaktor
			// 
			this.tbFaktor.BackColor = System.Drawing.Color.Beige;
			this.tbFaktor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFaktor.Location = new System.Drawing.Point( 534, 264 );
			this.tbFaktor.Name = "tbFaktor";
			this.tbFaktor.Protected = true;
			this.tbFaktor.ReadOnly = true;
			this.tbFaktor.Size = new System.Drawing.Size( 58, 21 );
			this.tbFaktor.TabIndex = 11;
			this.tbFaktor.TabStop = false;
			this.tbFaktor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// fenvitoLabel4
			// 
			this.fenvitoLabel4.AutoSize = true;
			this.fenvitoLabel4.Location = new System.Drawing.Point( 320, 268 );
			this.fenvitoLabel4.Name = "fenvitoLabel4";
			this.fenvitoLabel4.Size = new System.Drawing.Size( 178, 15 );
			this.fenvitoLabel4.TabIndex = 10;
			this.fenvitoLabel4.Text = "Durchführungen AG (Faktor TS)";
			this.fenvitoLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laBearbeitungszeit
			// 
			this.laBearbeitungszeit.AutoSize = true;
			this.laBearbeitungszeit.Location = new System.Drawing.Point( 320, 340 );
			this.laBearbeitungszeit.Name = "laBearbeitungszeit";
			this.laBearbeitungszeit.Size = new System.Drawing.Size( 11, 15 );
			this.laBearbeitungszeit.TabIndex = 9;
			this.laBearbeitungszeit.Text = "-";
			this.laBearbeitungszeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laRüstzeit
			// 
			this.laRüstzeit.AutoSize = true;
			this.laRüstzeit.Location = new System.Drawing.Point( 320, 320 );
			this.laRüstzeit.Name = "laRüstzeit";
			this.laRüstzeit.Size = new System.Drawing.Size( 11, 15 );
			this.laRüstzeit.TabIndex = 8;
			this.laRüstzeit.Text = "-";
			this.laRüstzeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laGesamtzeit
			// 
			this.laGesamtzeit.AutoSize = true;
			this.laGesamtzeit.Location = new System.Drawing.Point( 320, 300 );
			this.laGesamtzeit.Name = "laGesamtzeit";
			this.laGesamtzeit.Size = new System.Drawing.Size( 65, 15 );
			this.laGesamtzeit.TabIndex = 7;
			this.laGesamtzeit.Text = "unbekannt";
			this.laGesamtzeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel3
			// 
			this.fenvitoLabel3.AutoSize = true;
			this.fenvitoLabel3.Location = new System.Drawing.Point( 176, 340 );
			this.fenvitoLabel3.Name = "fenvitoLabel3";
			this.fenvitoLabel3.Size = new System.Drawing.Size( 99, 15 );
			this.fenvitoLabel3.TabIndex = 6;
			this.fenvitoLabel3.Text = "Bearbeitungszeit";
			this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel2
			// 
			this.fenvitoLabel2.AutoSize = true;
			this.fenvitoLabel2.Location = new System.Drawing.Point( 176, 320 );
			this.fenvitoLabel2.Name = "fenvitoLabel2";
			this.fenvitoLabel2.Size = new System.Drawing.Size( 51, 15 );
			this.fenvitoLabel2.TabIndex = 5;
			this.fenvitoLabel2.Text = "Rüstzeit";
			this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel1
			// 
			this.fenvitoLabel1.AutoSize = true;
			this.fenvitoLabel1.Location = new System.Drawing.Point( 176, 300 );
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size( 64, 15 );
			this.fenvitoLabel1.TabIndex = 4;
			this.fenvitoLabel1.Text = "WZ bis ÜZ";
			this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laZeiten
			// 
			this.laZeiten.AutoSize = true;
			this.laZeiten.Location = new System.Drawing.Point( 8, 300 );
			this.laZeiten.Name = "laZeiten";
			this.laZeiten.Size = new System.Drawing.Size( 110, 15 );
			this.laZeiten.TabIndex = 3;
			this.laZeiten.Text = "aktuelle Planzeiten";
			this.laZeiten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laStart
			// 
			this.laStart.AutoSize = true;
			this.laStart.Location = new System.Drawing.Point( 8, 268 );
			this.laStart.Name = "laStart";
			this.laStart.Size = new System.Drawing.Size( 145, 15 );
			this.laStart.TabIndex = 2;
			this.laStart.Text = "Startzeitpunkt TA, bzw. TS";
			this.laStart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtStart
			// 
			this.dtStart.Algorithmus = FenvitoDateTimePicker.enumAlgorithmus.Sql_Server_DateTime;
			this.dtStart.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ( (byte)( 0 ) ) );
			this.dtStart.LeftAllign = false;
			this.dtStart.Location = new System.Drawing.Point( 176, 264 );
			this.dtStart.MaxDate = new System.DateTime( 9999, 1, 1, 0, 0, 0, 0 );
			this.dtStart.MinDate = new System.DateTime( 1900, 1, 1, 0, 0, 0, 0 );
			this.dtStart.Name = "dtStart";
			this.dtStart.Protected = false;
			this.dtStart.Size = new System.Drawing.Size( 136, 20 );
			this.dtStart.TabIndex = 1;
			this.dtStart.TopAllign = false;
			// 
			// ucZeit
			// 
			this.ucZeit.Location = new System.Drawing.Point( 8, 15 );
			this.ucZeit.Name = "ucZeit";
			this.ucZeit.Size = new System.Drawing.Size( 584, 240 );
			this.ucZeit.TabIndex = 0;
			// 
			// gbGeplanteRessourcen
			// 
			this.gbGeplanteRessourcen.Controls.Add( this.tlvRessourcen );
			this.gbGeplanteRessourcen.Location = new System.Drawing.Point( 0, 368 );
			this.gbGeplanteRessourcen.Name = "gbGeplanteRessourcen";
			this.gbGeplanteRessourcen.Size = new System.Drawing.Size( 600, 136 );
			this.gbGeplanteRessourcen.TabIndex = 1002;
			this.gbGeplanteRessourcen.TabStop = false;
			this.gbGeplanteRessourcen.Text = "Im Arbeitsgang hinterlegte Ressourcen";
			// 
			// tlvRessourcen
			// 
			this.tlvRessourcen.AllowColumnReorder = true;
			this.tlvRessourcen.BackColor = System.Drawing.Color.Beige;
			this.tlvRessourcen.CollapseOnDblClick = true;
			this.tlvRessourcen.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.chPosition,
            this.chRessourceP,
            this.chNameP,
            this.chKostenTA,
            this.chKostenTS,
            this.chKostenFix,
            this.chAttribut} );
			treeListViewItemCollectionComparer1.Column = 0;
			treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tlvRessourcen.Comparer = treeListViewItemCollectionComparer1;
			this.tlvRessourcen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tlvRessourcen.GridLines = true;
			this.tlvRessourcen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.tlvRessourcen.HideSelection = false;
			this.tlvRessourcen.IsSortable = false;
			this.tlvRessourcen.Location = new System.Drawing.Point( 8, 16 );
			this.tlvRessourcen.Name = "tlvRessourcen";
			this.tlvRessourcen.NeuItemActivated = true;
			this.tlvRessourcen.Protected = true;
			this.tlvRessourcen.Size = new System.Drawing.Size( 584, 112 );
			this.tlvRessourcen.SucheErmöglichen = false;
			this.tlvRessourcen.TabIndex = 0;
			this.tlvRessourcen.UseCompatibleStateImageBehavior = false;
			this.tlvRessourcen.BeforeExpand += new System.Windows.Forms.TreeListViewCancelEventHandler(this.tlvRessourcen_BeforeExpand);
			// 
			// chPosition
			// 
			this.chPosition.Text = "Pos.";
			// 
			// chRessourceP
			// 
			this.chRessourceP.Text = "Nummer (Typ)";
			this.chRessourceP.Width = 134;
			// 
			// chNameP
			// 
			this.chNameP.Text = "Name / Bezeichnung";
			this.chNameP.Width = 162;
			// 
			// chKostenTA
			// 
			this.chKostenTA.Text = "Kosten TA/min";
			this.chKostenTA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKostenTA.Width = 93;
			// 
			// chKostenTS
			// 
			this.chKostenTS.Text = "Kosten TS/min";
			this.chKostenTS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKostenTS.Width = 93;
			// 
			// chKostenFix
			// 
			this.chKostenFix.Text = "Kosten fix";
			this.chKostenFix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKostenFix.Width = 93;
			// 
			// chAttribut
			// 
			this.chAttribut.Text = "Rüst. / Bearb.";
			this.chAttribut.Width = 90;
			// 
			// gbRüsten
			// 
			this.gbRüsten.Controls.Add( this.lvRüsten );
			this.gbRüsten.Location = new System.Drawing.Point( 0, 504 );
			this.gbRüsten.Name = "gbRüsten";
			this.gbRüsten.Size = new System.Drawing.Size( 296, 136 );
			this.gbRüsten.TabIndex = 1003;
			this.gbRüsten.TabStop = false;
			this.gbRüsten.Text = "Ressourcen Rüsten";
			// 
			// lvRüsten
			// 
			this.lvRüsten.AllowColumnReorder = true;
			this.lvRüsten.BackColor = System.Drawing.SystemColors.Window;
			this.lvRüsten.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.chRessourceR,
            this.chNameR} );
			this.lvRüsten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvRüsten.FullRowSelect = true;
			this.lvRüsten.GridLines = true;
			this.lvRüsten.HideSelection = false;
			this.lvRüsten.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.BearbeiteListViewItem;
			this.lvRüsten.Location = new System.Drawing.Point( 8, 16 );
			this.lvRüsten.Name = "lvRüsten";
			this.lvRüsten.Protected = false;
			this.lvRüsten.Size = new System.Drawing.Size( 280, 112 );
			this.lvRüsten.TabIndex = 0;
			this.lvRüsten.UseCompatibleStateImageBehavior = false;
			this.lvRüsten.View = System.Windows.Forms.View.Details;
			this.lvRüsten.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvRüsten_ItemHinzufügen);
			this.lvRüsten.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvRüsten_ItemLöschen);
			this.lvRüsten.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvRüsten_ItemBearbeiten);
			// 
			// chRessourceR
			// 
			this.chRessourceR.Text = "Nummer (Typ)";
			this.chRessourceR.Width = 102;
			// 
			// chNameR
			// 
			this.chNameR.Text = "Name / Bezeichnung";
			this.chNameR.Width = 174;
			// 
			// gbBearbeiten
			// 
			this.gbBearbeiten.Controls.Add( this.lvBearbeiten );
			this.gbBearbeiten.Location = new System.Drawing.Point( 304, 504 );
			this.gbBearbeiten.Name = "gbBearbeiten";
			this.gbBearbeiten.Size = new System.Drawing.Size( 296, 136 );
			this.gbBearbeiten.TabIndex = 1004;
			this.gbBearbeiten.TabStop = false;
			this.gbBearbeiten.Text = "Ressourcen Bearbeiten";
			// 
			// lvBearbeiten
			// 
			this.lvBearbeiten.AllowColumnReorder = true;
			this.lvBearbeiten.BackColor = System.Drawing.SystemColors.Window;
			this.lvBearbeiten.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.chRessourceB,
            this.chNameB} );
			this.lvBearbeiten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvBearbeiten.FullRowSelect = true;
			this.lvBearbeiten.GridLines = true;
			this.lvBearbeiten.HideSelection = false;
			this.lvBearbeiten.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.BearbeiteListViewItem;
			this.lvBearbeiten.Location = new System.Drawing.Point( 8, 16 );
			this.lvBearbeiten.Name = "lvBearbeiten";
			this.lvBearbeiten.Protected = false;
			this.lvBearbeiten.Size = new System.Drawing.Size( 280, 112 );
			this.lvBearbeiten.TabIndex = 0;
			this.lvBearbeiten.UseCompatibleStateImageBehavior = false;
			this.lvBearbeiten.View = System.Windows.Forms.View.Details;
			this.lvBearbeiten.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvBearbeiten_ItemHinzufügen);
			this.lvBearbeiten.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvBearbeiten_ItemLöschen);
			this.lvBearbeiten.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvBearbeiten_ItemBearbeiten);
			// 
			// chRessourceB
			// 
			this.chRessourceB.Text = "Nummer (Typ)";
			this.chRessourceB.Width = 102;
			// 
			// chNameB
			// 
			this.chNameB.Text = "Name / Bezeichnung";
			this.chNameB.Width = 174;
			// 
			// RessourcenTauschenDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 7F, 15F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 602, 680 );
			this.Controls.Add( this.gbBearbeiten );
			this.Controls.Add( this.gbRüsten );
			this.Controls.Add( this.gbGeplanteRessourcen );
			this.Controls.Add( this.gbDurchlaufzeiten );
			this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
			this.Name = "RessourcenTauschenDialog";
			this.Text = "Arbeitsgang bearbeiten";
			this.Controls.SetChildIndex( this.gbDurchlaufzeiten, 0 );
			this.Controls.SetChildIndex( this.gbGeplanteRessourcen, 0 );
			this.Controls.SetChildIndex( this.gbRüsten, 0 );
			this.Controls.SetChildIndex( this.gbBearbeiten, 0 );
			this.gbDurchlaufzeiten.ResumeLayout( false );
			this.gbDurchlaufzeiten.PerformLayout();
			this.gbGeplanteRessourcen.ResumeLayout( false );
			this.gbRüsten.ResumeLayout( false );
			this.gbBearbeiten.ResumeLayout( false );
			this.ResumeLayout( false );

        }
		#endregion

	}
}
