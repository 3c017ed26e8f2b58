/*
 * Links a production order position to an order document by keeping three IDs: the order document,
 * one of its article positions and one of its text positions. The properties resolve these IDs on
 * demand, and each access loads the order document again. The FenvitoDatenklasse overrides persist
 * the record: GetSaveFields and LoadFields map the four IDs to the columns FAPID, BestellBelegID,
 * BAPID and BTPID. Deleting runs the base deletion, throws if the parent position already has a
 * received quantity, and otherwise asks the user whether the linked order document should be
 * deleted too.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using BelegeModul;
using Benutzerverwaltung;
using Fenvito.Base;
using Fenvito.Dal;
using Schema = Fenvito.Dal.Schema;
using WindowsControlLibrary;
using Fenvito.Data;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge.Fremdleistung
{
	/// <summary>
	/// Summary description for Fremdleistung.
	/// </summary>
	public class Fremdleistung : FenvitoDatenklasse
	{
		private int fapID;
		private int bestellBelegID;
		private int bestellArtikelPositionID;
		private int bestellTextPositionID;
		private FertigungsauftragPosition fap;

		/// <summary>
		/// Creates a new record from live objects. Only the parent is kept as an object; of the
		/// order document and its positions, only the IDs are stored.
		/// </summary>
		public Fremdleistung(FertigungsauftragPosition parent, IBeleg beleg,BasisArtikelPosition bap,BestellungTextPosition btp)
			: base(parent)
		{
			fap = parent;
			fapID = parent.ID;
			bestellBelegID = beleg.ID;
			bestellArtikelPositionID = bap.ID;
			bestellTextPositionID = btp.ID;
		}

      /// <summary>
      /// Only fap is set here. The four ID fields are not assigned by this constructor; LoadFields
      /// reads them from a data reader.
      /// </summary>
      public Fremdleistung( FertigungsauftragPosition parent, int ID )
         : base( parent, ID )
      {
         fap=parent;
      }

		public bool ExistiertInDatenbank()
		{
			DataReaderEx rd;
			// Only checks whether a row with this ID exists; the reader is closed afterwards.
			rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT flid FROM fremdleistung WHERE flid = " + ID);
			try { return rd.Read(); }
			finally { rd.Close(); }
		}

		public int FapID { get { return fapID; } }

		public int BestellBelegID { get { return bestellBelegID; } }

		/// <summary>
		/// Loads the order document anew on every access. BestellArtikelPosition,
		/// BestellTextPosition and FolgeArtikelPositionen each trigger another load.
		/// </summary>
		public IBeleg BestellBeleg { get { return Belege.BelegLaden(User.Current, bestellBelegID); } }

		public BasisArtikelPosition BestellArtikelPosition
		{
			get 
			{
				IBeleg b = BestellBeleg;
				// The as cast yields null when the position found is not a BasisArtikelPosition.
				return b.GetArtikelPositionByID(bestellArtikelPositionID) as BasisArtikelPosition;
			}
		}

		public BestellungTextPosition BestellTextPosition
		{
			get 
			{
				// Scans all positions and accepts only a text position with the stored ID. If no
				// position matches, a translated ApplicationException is thrown.
				foreach (IPosition p in BestellBeleg.Positionen)
				{
					if (p.PositionsTyp == PositionsTyp.Textposition && p.ID == bestellTextPositionID)
						return (BestellungTextPosition) p;
				}
				throw new ApplicationException(Sprachtools.Translate("BestellungTextPosition konnte nicht gefunden werden!"));
			}
		}


		/// <summary>
		/// Goes through BestellArtikelPosition, so the order document is loaded before the
		/// follow-up positions are searched.
		/// </summary>
		public ArrayList FolgeArtikelPositionen { get { return BelegSuche.FolgeBelegPositionenFinden(BestellArtikelPosition.ID, BelegTyp.Bestellung); } }


		#region Overridden Methods

		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Schema.Tables.Fremdleistung;
			parms.EntityBezeichnung = "Fremdleistung";
			parms.EntityGeschlecht = Geschlecht.Weiblich;
		}

		protected override Parameter[] GetSaveFields()
		{
			Parameter[] parms = new Parameter[4];
			parms[0] = new Parameter("FAPID", fapID);
			parms[1] = new Parameter("BestellBelegID", bestellBelegID);
			parms[2] = new Parameter("BAPID", bestellArtikelPositionID);
			parms[3] = new Parameter("BTPID", bestellTextPositionID);
			return parms;
		}

		protected override void LoadFields(IDataReaderEx rd)
		{
			fapID = rd.GetInt32("FAPID");
			bestellBelegID = rd.GetInt32("BestellBelegID");
			bestellArtikelPositionID = rd.GetInt32("BAPID");
			bestellTextPositionID = rd.GetInt32("BTPID");
		}

		/// <summary>
		/// The steps run in this order: base deletion, then the received quantity check (any value
		/// above 0 throws), then a modal Yes/No question. On Yes, the order document is loaded,
		/// QueryEditmode(false) is called on it, and it is deleted with Delete(true).
		/// </summary>
		protected override void DeleteImpl()
		{
			base.DeleteImpl();
			if(fap.IstMenge.Wert > 0){
				throw new ApplicationException(Sprachtools.Translate("Die Fremdleistung kann nicht gelöscht werden da für Sie bereits ein Wareneingang vorhanden ist!")); 
			}
			if (MessageBox.Show(Sprachtools.Translate("Zu dieser Fremdleistung besteht schon eine Bestellung. Soll diese Bestellung für diese Fremdleistung gelöscht werden?"), Sprachtools.Translate("Frage?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				IBeleg beleg = BestellBeleg;
				beleg.QueryEditmode(false);
				beleg.Delete(true);
			}
		}

		#endregion
	}
}
