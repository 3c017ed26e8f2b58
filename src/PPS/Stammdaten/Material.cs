/*
 * Represents a material whose data comes from an underlying merchandise article held in
 * WaWiArtikel. It can be built from a variant ID or an article number, both of which call Load, or
 * from an existing article object. Read-only properties pass through to that article and fall back
 * to an empty string, null or 0 when there is no article. Every persistence member throws
 * InvalidOperationException. ZuordnungAufheben deletes an assignment row through the current
 * user's database connection.
 */
using System;
using System.Data;

using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;

namespace PPS.Stammdaten
{
	/// <summary>
	/// Summary description for Materialien.
	/// </summary>
	public class Material : AbstractDetaildatensatz, IMaterialInterface
	{

		#region Konstruktoren

		private Benutzerverwaltung.User user;
		private DB_Connection dbConn;

	
		public Material(int variantenID)
		{
			user = Benutzerverwaltung.User.Current;
			dbConn =  user.Datenbankverbindung;
			this.variantenID = variantenID;
			Load();
		}

		public Material(string materialNummer)
		{
			user = Benutzerverwaltung.User.Current;
			dbConn =  user.Datenbankverbindung;
			// Quotes are doubled, and a null number is treated as an empty string. Only the first
			// matching row is read.
			using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT v.aArtikelNummer,v.VariantenID FROM Varianten v WHERE v.aArtikelNummer = '" + (materialNummer ?? "").Replace("'", "''") + "'"))
			{	
				if (!reader.Read())
				{
					// If no variant has this article number, the lookup fails here and Load is
					// never reached.
					throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Das Betriebsmittel wurde nicht gefunden!"));
				}
				variantenID = reader.GetInt32("VariantenID");
			}
			// Load runs only after the reader has been disposed and variantenID has been set.
			Load();
		}

		
		/// <summary>
		/// Erstellt ein Materialobjekt anhand der WaWi-Eigenschaften
		/// </summary>
		/// <param name="artikel"></param>
		public Material(ArtikelModul.Artikel artikel)
		{
			user = Benutzerverwaltung.User.Current;
			dbConn =  user.Datenbankverbindung;
			// This constructor does not call Load; the given article is used as is. It must not be
			// null, because VorlaufBestellung is read from it.
			this.WaWiArtikel = artikel;
			this.vorlaufBestellung = artikel.VorlaufBestellung;
		}

		/// <summary>
		/// Bevölkert alle Werte.
		/// </summary>
		private void Load()
		{
			WaWiArtikeldatenLaden();
		}

		#endregion

		#region Eigenschaften

		public override string Nummer
		{
			get {return WaWiArtikel==null?"":WaWiArtikel.Artikelnummer;}
		}

		public override string Bezeichnung
		{
			get {return WaWiArtikel==null?"":WaWiArtikel.Bezeichnung;}
			// The setter writes to the base class, but the getter reads only the article, so a
			// value set here is not returned by this getter.
			set {base.Bezeichnung = value;}
		}

		public override FenvitoDate GültigVon
		{
			get {return WaWiArtikel==null?null:WaWiArtikel.GültigAb;}
		}

		public override FenvitoDate GültigBis
		{
			get {return WaWiArtikel==null?null:WaWiArtikel.GültigBis;}
		}

		public override Struktur Typ
		{
			get
			{
				// Created on first read with the current user and 1, then cached. The setter
				// ignores any value it is given.
				if (typ != null)
				{
					return typ;
				}
				return typ = new Struktur(Benutzerverwaltung.User.Current, 1);
			}
			set
			{
			}
		}
			
		public int ID
		{
			get{return VariantenID;}
		}


		#endregion


		#region Methoden


        /// <summary>
        /// Löscht das Detailobjekt aus der Datenbank nicht mehr implementiert da es im Wawi angelegt wird.
        /// </summary>
		public void Delete()
		{
			// Delete, Save, SetModified, Modified, Reject and IsNew all throw the same translated
			// exception.
			throw new InvalidOperationException(Sprachtools.Translate("Wird nicht vom Material unterstützt!"));
		}

        /// <summary>
        /// Speichert den Materialdatensatz. Nicht mehr implementiert da es im Wawi angelegt wird.
        /// </summary>
		public void Save()
		{
			throw new InvalidOperationException(Sprachtools.Translate("Wird nicht vom Material unterstützt!"));
		}

		public void SetModified()
		{
			throw new InvalidOperationException(Sprachtools.Translate("Wird nicht vom Material unterstützt!"));
		}

		public bool Modified
		{
			get
			{
				throw new InvalidOperationException(Sprachtools.Translate("Wird nicht vom Material unterstützt!"));
			}
		}

		public void Reject()
		{
			throw new InvalidOperationException(Sprachtools.Translate("Wird nicht vom Material unterstützt!"));
		}

		public bool IsNew
		{
			get
			{
				throw new InvalidOperationException(Sprachtools.Translate("Wird nicht vom Material unterstützt!"));
			}
	
		}
		#endregion
	

		#region Indizierer

	

		#endregion


		#region IMaterialInterface Member


		public LieferantenModul.Lieferant StandardLieferant
		{
			// Returns null if there is no article, or if the supplier is not a
			// LieferantenModul.Lieferant.
			get {return WaWiArtikel==null?null:WaWiArtikel.BasisArtikel.Lieferant as LieferantenModul.Lieferant;}
		}

		public FenvitoDate EKPDatum
		{
			get
			{
				return WaWiArtikel==null?null:WaWiArtikel.DateLetzterEKP;
			}
		}

		public decimal EKP
		{
			get
			{
				return WaWiArtikel==null?0:WaWiArtikel.EKP;
			}
		}

		#endregion

		public void ZuordnungAufheben(int id)
		{
			try
			{
				dbConn.BeginTransaction();
				// Deletes only the row that matches both this material's variant ID and the given
				// machine ID.
				dbConn.DeleteRow("BetriebsmittelZuordnung","VariantenID =" + ID + " and MaschinenID =" + id);
				dbConn.Commit();
			}
			catch(Exception ex)
			{
				// Any failure rolls back the transaction and is rethrown as an
				// ApplicationException that carries only the original message.
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}
	}
}
