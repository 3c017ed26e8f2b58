/*
 * Wraps a FenvitoDataTable over rows of techPosMatZuordnung and hands them out as MaterialPosition
 * objects, loaded either for one technology position or for a single assignment row by its ID.
 * Indexing and enumeration both wrap a row in a fresh MaterialPosition, enumeration doing so
 * through TechMatEnumerator. Update first writes the given position ID into every element and then
 * saves the table. Remove deletes a row and saves only on request. The copy constructor loads the
 * new position's rows, builds a MaterialPosition against the new position for each old element,
 * then calls Update.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary.Data;
using WindowsControlLibrary;
using Benutzerverwaltung;
using PPS;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Klasse zur Behandlung einer Sammlung von MaterialPositionen, an denen keine
	/// Zusammenhänge bestehen, was die Verwendung der MaterialPosition, also 
	/// variabel/fix etc. angeht, d.h. alle Materialien hängen direkt an der Position
	/// </summary>
	public class TechPosMaterialCollection
	{	
		/// <summary>
		/// Shared by every member: the count, the indexer, the enumerator, saving and deleting all
		/// go through this one table.
		/// </summary>
		internal WindowsControlLibrary.Data.FenvitoDataTable table = null;
		private TechnologiePosition aktTechPosition;
		User user = Benutzerverwaltung.User.Current;
		DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
		/// <summary>
		/// Anzahl der Materialien
		/// </summary>
		public int Count
		{
			get{return this.table.RowCount;}
		}
		
		public FenvitoDataTable Table
		{
			get{return this.table;}
		}		
		/// <summary>
		/// Instanzierung für eine neue Materialzuordnung
		/// </summary>
		public TechPosMaterialCollection(TechnologiePosition aktTechPosition)
		{
			this.aktTechPosition = aktTechPosition;
			// Table mit select-statment initialisieren
			string statement = "";
			statement += "SELECT TechPosMatZuordnungID, OberTechnologieID, TechnologieID, VariantenID, TechPosID, LagerplanungID, fpMengeVar, fpMengeVarWE, ";
			statement += "fpMengeFix, fpMengeFixWE, bEigenfertigung, bLagerentnahme, eOptionalSelected, eBezug, aBemerkung, fpMaterialFaktor, bDirektArtikel, aArtikelbezeichnung, LieferantID, fpLieferzeit, fpLieferzeitWE, fpEKP, fpEntnommen, fpEntnommenWE, lagerplatzid, bKundenbeistellung ";
			statement += "FROM techPosMatZuordnung ";
			// The position ID is joined straight into the SQL text, and only rows whose
			// TechnologieID is null are loaded, i.e. materials hanging directly on the position.
			statement += "WHERE techPosID = " + aktTechPosition.PosID + " and TechnologieID is null";
			ColumnDescriptor[] tableDesc = new ColumnDescriptor[]
											   {
												   new ColumnDescriptor("object"),
												   new ColumnDescriptor("vonAG")
											   };

            this.table = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, "techPosMatZuordnung", statement, tableDesc, "TechPosMatzuordnungID");
			this.table.AutoInc = true;
		}

		/// <summary>
		/// Materialzuordnungen aus einem anderen TechPositions-Objekt holen: Kopierfunktion
		/// </summary>
		public TechPosMaterialCollection(TechnologiePosition newPos, TechPosMaterialCollection alteMatColl) : this(newPos)
		{
			foreach(MaterialPosition matPos in alteMatColl)
			{
				MaterialPosition khMatPos = new MaterialPosition(newPos, newPos.ParentTechnologieID, matPos);
			}
			// Saves at once, stamping the new position's ID onto the rows before they are written.
			this.Update(newPos.PosID);
		}

		/// <summary>
		/// Instanzierung eines exitierenden MaterialPosCollection-Objekts
		/// </summary>
		/// <param name="TechPosMatID"></param>
		public TechPosMaterialCollection(int TechPosMatID)
		{
			// Table mit select-statment initialisieren
			string statement = "";
			statement += "SELECT TechPosMatZuordnungID, OberTechnologieID, TechnologieID, VariantenID, TechPosID, LagerplanungID, fpMengeVar, fpMengeVarWE, ";
			statement += "fpMengeFix, fpMengeFixWE, bEigenfertigung, bLagerentnahme, eOptionalSelected, eBezug, aBemerkung, fpMaterialFaktor, bDirektArtikel, aArtikelbezeichnung, LieferantID, fpLieferzeit, fpLieferzeitWE, fpEKP, fpEntnommen, fpEntnommenWE, lagerplatzid, bKundenbeistellung ";
			statement += "FROM techPosMatZuordnung ";
			// Loads rows by assignment ID instead of by position, so no TechnologieID filter
			// applies here.
			statement += "WHERE TechPosMatZuordnungID = " + TechPosMatID;
			ColumnDescriptor[] tableDesc = new ColumnDescriptor[]
											   {
												   new ColumnDescriptor("object"),
												   new ColumnDescriptor("vonAG")
											   };

            this.table = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, "techPosMatZuordnung", statement, tableDesc, "TechPosMatzuordnungID");
			this.table.AutoInc = true;
		}

		/// <summary>
		/// Gibt einen Enumerator zurück mit dem über MaterialPosition-Objekte iteriert werden kann
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			// Each enumeration starts a new enumerator over the same table.
			return new TechMatEnumerator(this.table);
		}
		
		public MaterialPosition this[int index]
		{
			get
			{
				// Valid indices run from 0 to Count-1: with Count 3 only 0, 1 and 2 pass, and with
				// an empty table every index throws.
				if(index < 0 || index > Count -1)
				{
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				}
				// Moves the table's own cursor, so reading by index changes the current row seen
				// by anything else using this table.
				table.MoveTo(index);
				FenvitoDataRow row = table.CurrentDataRow;
				// Every access builds a new wrapper around the row rather than returning a cached
				// object.
				return new MaterialPosition(row);
			}
		}

		/// <summary>
		/// bestehende Zuordnungen speichern
		/// </summary>
		/// <param name="techPosID">Technologie-Positions-ID</param>
		public bool Update(int techPosID)
		{
			try
			{
				// A null table makes Update return false without saving anything.
				if(this.table != null)
				{
					// IDs are set before the write so the saved rows carry the passed position ID.
					this.SetTechPosIDForElements(techPosID);
					this.table.Update(true);
					return true;
				}
				else 
					return false;
			}
			catch(Exception e)
			{
				// Any failure reaches the caller as an ApplicationException carrying only the
				// original message text.
				throw new ApplicationException(e.Message);
			}
		}

		public void SetTechPosIDForElements(int techPosID)
		{
			// foreach uses GetEnumerator, so each element here is a new MaterialPosition created
			// by TechMatEnumerator.
			foreach(MaterialPosition matPos in this)
			{
				matPos.TechPosID = techPosID;
			}
		}
		// Löschen einzelner Materialzuordnungen zu einer Tehnologie-Position
		public bool Remove(MaterialPosition matPos, bool removeDirect)
		{
			try
			{
				// The row is found through the cursor stored on the MaterialPosition's row.
				this.table.DeleteRow(matPos.Row.Cursor);
				// With removeDirect false the deletion stays pending in the table until the next
				// Update call.
				if(removeDirect)
					this.Table.Update();
				return true;
			}
			catch(Exception exc)
			{
				throw new ApplicationException(exc.Message);
			}
		}
	}
	
	/// <summary>
	/// Turns the plain rows yielded by ZDT_Enumerator into MaterialPosition objects.
	/// </summary>
	public class TechMatEnumerator : ZDT_Enumerator
	{
		public TechMatEnumerator(FenvitoDataTable zdt)
			: base(zdt)
		{
		}

		public override object Current
		{
			get
			{
				// A new MaterialPosition is built each time Current is read, even for the same
				// row.
				FenvitoDataRow row =  (FenvitoDataRow)base.Current;
				return new MaterialPosition(row);
			}
		}
	}
}
