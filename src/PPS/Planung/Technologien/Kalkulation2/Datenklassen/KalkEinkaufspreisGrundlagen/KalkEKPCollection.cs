/*
 * Holds the purchase-price entries of one quantity scale. The constructor reads their IDs from the
 * Kalkekp table and builds a KalkEKP for each one. The Find methods then look an entry up by the
 * foundation ID it refers to.
 */
using WindowsControlLibrary.Data;
using Fenvito.Dal.Schema;
using Fenvito.Base;
using PPS.Planung.Technologien.Kalkulation;

namespace PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkEinkaufspreisGrundlagen
{
	public class KalkEKPCollection : FenvitoBaseCollection
	{
		KalkMengenStaffel kms;
		public KalkEKPCollection(KalkMengenStaffel kms)
		{
			this.kms = kms;

			// Only the IDs are selected here, and each KalkEKP is constructed from kms and its ID,
			// in the order the reader returns the rows.
			string sql = "";
			sql += "SELECT " + Tables.Kalkekp.KalkEKPID.ColumnName + " ";
			sql += "FROM " + Fenvito.Dal.Schema.Tables.Kalkekp.TableName + " ";
			sql += "WHERE " + Tables.Kalkekp.KalkMengenStaffelID.ColumnName + " = " + this.kms.ID;

			FenvitoDataTable zdt = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, sql);
			while (!zdt.EOF)
			{
				this.BaseList.Add(new KalkEKP(this.kms, zdt.GetInt32(Tables.Kalkekp.KalkEKPID.ColumnName)));
				zdt.Next();
			}
		}

		// strongly typed 
		public KalkEKP this[int index]
		{
			get { return (KalkEKP) this.BaseList[index]; }
			set { this.BaseList[index] = value; }
		}

		public override System.Collections.IEnumerator GetEnumerator()
		{
			return this.BaseList.GetEnumerator();
		}
		
		public int Add(KalkEKP value)
		{
			return this.BaseList.Add(value);
		}
		
		public void Remove(KalkEKP value)
		{
			this.BaseList.Remove(value);
		}

		/// <summary>
		/// Scans the list and returns the first entry whose KalkBGGundlagenID matches, or null when
		/// none does. The two Find methods below work the same way on their own IDs.
		/// </summary>
		public KalkEKP FindEKByKalkBGGrundlagenID(int kalkBGGrundlagenID)
		{
			foreach (KalkEKP ekp in this)
			{
				if (kalkBGGrundlagenID == ekp.KalkBGGundlagenID)
				{
					return ekp;
				}
			}
			return null;
		}

		public KalkEKP FindEKByKalkMatGrundlagenID(int kalkMatGrundlagenID)
		{
			foreach (KalkEKP ekp in this)
			{
				if (kalkMatGrundlagenID == ekp.KalkMatGrundlagenID)
				{
					return ekp;
				}
			}
			return null;
		}

		public KalkEKP FindEKByKalkFLGrundlagenID(int kalkFLGrundlagenID)
		{
			foreach (KalkEKP ekp in this)
			{
				if (kalkFLGrundlagenID == ekp.KalkFLGrundlagenID)
				{
					return ekp;
				}
			}
			return null;
		}
	}
}
