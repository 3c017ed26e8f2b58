/*
 * Wraps one record of the kalkMengenStaffel table as an object that keeps all of its values in a
 * FenvitoDataRow and writes them through the current user's database connection. Both constructors
 * pair the object with its row by storing it in the row's object slot. The first adds a fresh row
 * to the calculation collection's table, zeroes its values and marks it new. The second wraps a
 * row that already exists. Save inserts or updates inside a transaction depending on that flag,
 * Delete removes the record by ID, and the surcharge properties combine stored costs with
 * percentage factors of the owning Kalkulation.
 */
using System;
using System.Collections;
using PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkEinkaufspreisGrundlagen;
using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// One quantity tier of a calculation, backed by a FenvitoDataRow whose object slot points back
	/// to this instance; all values live in the row, so the wrapper and row must stay paired.
	/// </summary>
	public class KalkMengenStaffel : IDatensatz, IDatabaseRow
	{
        #region Membervariablen

        /// <summary>
        /// True for objects made by the collection constructor until their first successful Save;
        /// Save uses it to choose between insert and update.
        /// </summary>
        private bool isnew;
        /// <summary>
        /// Taken from the current user at construction; Save and Delete fetch it again if it is
        /// null.
        /// </summary>
        private DB_Connection dbConn;
        /// <summary>
        /// Holds every value of this tier; the property getters and setters read and write its
        /// columns directly.
        /// </summary>
        private FenvitoDataRow zdr;
        /// <summary>
        /// Owning calculation; supplies the percentage surcharges and the KalkulationsID written by
        /// Save.
        /// </summary>
        private Kalkulation kalkulation;
        private KalkEKPCollection kalkEKPCollection;


        public bool WurdeÜbernommen;

        /// <summary>
        /// Created on first access with this tier as its owner and kept afterwards, so repeated
        /// reads return the same collection.
        /// </summary>
        public KalkEKPCollection KalkEKPCollection
        {
            get
            {
                if (kalkEKPCollection == null)
                    kalkEKPCollection = new KalkEKPCollection(this);
                return kalkEKPCollection;
            }
        }
        #endregion

        #region Membereigenschaften

        /// <summary>
        /// Stored and returned rounded to six decimal places; the other cost properties backed by
        /// the row follow the same rule.
        /// </summary>
        public decimal GesamtKostenMaterial
        {
            get { return FMath.Round(zdr.GetDecimal("fpGesamtKostenMaterial"), 6); }
            set { zdr["fpGesamtKostenMaterial"] = FMath.Round(value, 6); }
        }

        /// <summary>
        /// Adds the calculation's material surcharge as a percentage: with costs 200 and
        /// FaktorMaterial 15 the result is 200 * (115 / 100) = 230, rounded to six places. It is
        /// computed on every read and never stored.
        /// </summary>
        public decimal GesamtKostenMaterialMitZuschlag
        {
            get { return FMath.Round(GesamtKostenMaterial * ((100 + kalkulation.FaktorMaterial) / 100),6); }
        }

        public decimal GesamtKostenLohn
        {
            get { return FMath.Round(zdr.GetDecimal("fpGesamtKostenLohn"), 6); }
            set { zdr["fpGesamtKostenLohn"] = FMath.Round(value, 6); }
        }

        /// <summary>
        /// Same percentage surcharge as for material, using FaktorPersonal.
        /// </summary>
        public decimal GesamtKostenLohnMitZuschlag
        {
            get { return FMath.Round(GesamtKostenLohn*((100 + kalkulation.FaktorPersonal)/100),6); }
        }

        public decimal GesamtKostenMaschine
        {
            get { return FMath.Round(zdr.GetDecimal("fpGesamtKostenMaschine"), 6); }
            set { zdr["fpGesamtKostenMaschine"] = FMath.Round(value, 6); }
        }

        public decimal GesamtKostenMaschineMitZuschlag
        {
            get { return FMath.Round(GesamtKostenMaschine * ((100 + kalkulation.FaktorRessourcen) / 100),6); }
        }

        public decimal GesamtKostenFremdleistung
        {
            get { return FMath.Round(zdr.GetDecimal("fpGesamtKostenFremdleistung"), 6); }
            set { zdr["fpGesamtKostenFremdleistung"] = FMath.Round(value, 6); }
        }

        public decimal GesamtKostenFremdleistungMitZuschlag
        {
            get { return FMath.Round(GesamtKostenFremdleistung * ((100 + kalkulation.FaktorFremdleistung) / 100),6); }
        }

        /// <summary>
        /// Kept in the fpVK column, which Save also writes under that name.
        /// </summary>
        public decimal SelbstkostenMitZuschlag
        {
            get { return FMath.Round(zdr.GetDecimal("fpVK"), 6); }
            set { zdr["fpVK"] = FMath.Round(value, 6); }
        }

        public decimal Selbstkosten
        {
            get { return FMath.Round(zdr.GetDecimal("fpSelbstkosten"), 6); }
            set { zdr["fpSelbstkosten"] = FMath.Round(value, 6); }
        }

        /// <summary>
        /// Not rounded, unlike the cost properties.
        /// </summary>
        public decimal FaktorVK
        {
            get { return zdr.GetDecimal("fpKalkVKFaktor"); }
            set { zdr["fpKalkVKFaktor"] = value; }
        }

        /// <summary>
        /// The three lead-time properties read their column as Int32 and cast it to uint, and store
        /// the uint directly.
        /// </summary>
        public uint GesamtDurchlaufzeit
        {
            get { return (uint)zdr.GetInt32("fpGesamtDurchlaufzeit"); }
            set { zdr["fpGesamtDurchlaufzeit"] = value; }
        }

        public uint GesamtDurchlaufzeitNetto
        {
            get { return (uint)zdr.GetInt32("DurchlaufzeitNetto"); }
            set { zdr["DurchlaufzeitNetto"] = value; }
        }

        public uint DurchlaufzeitAnteilFL
        {
            get { return (uint)zdr.GetInt32("DurchlaufzeitNurFL"); }
            set { zdr["DurchlaufzeitNurFL"] = value; }

        }



        /// <summary>
        /// The getter builds amount and unit from the MengeAb column pair via WE. The setter writes
        /// the amount to MengeAb and the unit's ID to MengeAbWE, so the value and its AktEinheit
        /// must not be null.
        /// </summary>
        public WertEinheit MengeAb
        {
            get { return WE.GetWertEinheit(zdr, "MengeAb"); }
            set
            {
                zdr["MengeAb"] = value.Wert;
                zdr["MengeAbWE"] = value.AktEinheit.ID;
            }
        }
        
        #region IDatensatz Members
        /// <summary>
        /// Primary key; for a new tier it is filled in by Save from the insert.
        /// </summary>
        public int ID
        {
            get { return zdr.GetInt32("KalkMengenStaffelID"); }
            set { zdr["KalkMengenStaffelID"] = value; }
        }

        public FenvitoDataRow Row
        {
            get { return zdr; }
        }

        #endregion

        #endregion

        /// <summary>
        /// Adds a new row to the collection's table and links it to this object before any property
        /// is set, because the setters write into that row. The start quantity is zero in the lot
        /// size's unit when one is known, otherwise in the unit looked up by ID 32.
        /// </summary>
        public KalkMengenStaffel(KalkulationCollection kalkCollection, Kalkulation kalkulation)
		{
		    this.kalkulation = kalkulation;
            dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            zdr = kalkCollection.Table.AddDataRow();
            zdr[zdr.ObjektIndex] = this;
            Selbstkosten = 0;
            if (this.kalkulation.Losgröße != null  && this.kalkulation.Losgröße.AktEinheit != null)
            {
                MengeAb = new WertEinheit(0,kalkulation.Losgröße.AktEinheit);
            } 
            else
            {
                MengeAb = new WertEinheit(0,Einheiten.GetEinheitByID(32));
            }
            FaktorVK = 0;
            SelbstkostenMitZuschlag = 0;
            GesamtKostenFremdleistung = 0;
            GesamtKostenLohn = 0;
            GesamtKostenMaschine = 0;
            GesamtKostenMaterial = 0;
            GesamtDurchlaufzeit = 0;
            isnew = true;
		}

        /// <summary>
        /// Wraps an already loaded row; isnew stays false, so Save updates the record with the
        /// row's ID.
        /// </summary>
        public KalkMengenStaffel(FenvitoDataRow zdr, Kalkulation kalkulation)
        {
            this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            this.zdr = zdr;
            this.zdr[this.zdr.ObjektIndex] = this;
            this.kalkulation = kalkulation;
        }
		/// <summary>
		/// Collects all persisted columns, then inserts or updates in one transaction; an insert
		/// stores the generated key into ID. isnew is cleared only after Commit succeeds, so a
		/// failed insert is tried again as an insert. Any error rolls back and is rethrown as
		/// ApplicationException carrying only the original message.
		/// </summary>
		public void Save()
		{
			try
			{
                if (dbConn == null) dbConn = User.Current.Datenbankverbindung;
                dbConn.BeginTransaction();
				ArrayList parameterList = new ArrayList();
				// MengeAb is passed twice: once as value parameter and once as unit parameter for
				// the MengeAbWE column.
				parameterList.Add(new WertParameter("MengeAb",MengeAb));
				parameterList.Add(new EinheitParameter("MengeAbWE",MengeAb));
                parameterList.Add(new Parameter("fpVK", SelbstkostenMitZuschlag));
                parameterList.Add(new Parameter("fpSelbstkosten", Selbstkosten));
                parameterList.Add(new Parameter("fpKalkVKFaktor", FaktorVK));
                parameterList.Add(new Parameter("KalkulationsID", kalkulation.ID));
                parameterList.Add(new Parameter("fpGesamtkostenMaterial", GesamtKostenMaterial));
                parameterList.Add(new Parameter("fpGesamtkostenLohn", GesamtKostenLohn));
                parameterList.Add(new Parameter("fpGesamtkostenMaschine", GesamtKostenMaschine));
                parameterList.Add(new Parameter("fpGesamtkostenFremdleistung", GesamtKostenFremdleistung));
                parameterList.Add(new Parameter("fpGesamtDurchlaufzeit", GesamtDurchlaufzeit));
                parameterList.Add(new Parameter("DurchlaufzeitNetto", GesamtDurchlaufzeitNetto));
                parameterList.Add(new Parameter("DurchlaufzeitNurFL", DurchlaufzeitAnteilFL));
                
				Parameter[] parray = new Parameter[parameterList.Count];
				parameterList.CopyTo(parray);
                if (isnew)
                {
                    ID =  dbConn.InsertValues_ID("kalkMengenStaffel", parray);
                }
                else
                {
                    dbConn.UpdateValues("kalkMengenstaffel", "KalkMengenStaffelID = " + ID, parray);
                }
                dbConn.Commit();
                isnew = false;
			}
			catch (Exception e)
			{
                dbConn.Rollback();
				throw new ApplicationException(e.Message);
			}
		}

        /// <summary>
        /// Deletes the record with this ID inside a transaction; the in-memory row and the isnew
        /// flag are left unchanged. Errors roll back and are rethrown with a translated message
        /// that includes the original one.
        /// </summary>
        public void Delete()
        {
            if (dbConn == null) dbConn = User.Current.Datenbankverbindung;
            try
            {
                dbConn.BeginTransaction();
                string strSQL = "DELETE FROM KalkMengenStaffel WHERE KalkMengenStaffelID = " + ID;
                dbConn.nonquery(strSQL);
                dbConn.Commit();
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler beim Löschen aufgetreten!\nWeitere Informationen: {0}",e.Message));
            }
        }


        #region IDatensatz Members
        public void SetModified()
        {
            throw new NotImplementedException(Sprachtools.Translate("Wurde noch nicht implementiert"));
        }

        public void Reject()
        {
            throw new NotImplementedException(Sprachtools.Translate("Wurde noch nicht implementiert"));
        }

        public bool Modified
        {
            get { throw new NotImplementedException(Sprachtools.Translate("Wurde noch nicht implementiert")); }
        }

        /// <summary>
        /// True from the collection constructor until the first successful Save; false for wrapped
        /// rows.
        /// </summary>
        public bool IsNew
        {
            get { return this.isnew; }
        }

        #endregion

    }
}
