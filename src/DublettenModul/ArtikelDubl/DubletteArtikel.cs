using System;
using System.Collections;
using DublettenModul.Base;
using WindowsControlLibrary;
using Fenvito.Dal.Schema;

namespace DublettenModul.ArtikelDubl
{
	/// <summary>
	/// Duplicate search over the articles (table basisartikel with their variants); the groups
	/// found are shown in the ArtikelFundFormular.
	/// </summary>
	public class DubletteArtikel : Basis
	{
		/// <summary>
		/// [0] holds the real column names and [1] their shortened display names, at matching
		/// indices.
		/// </summary>
		public ArrayList[] textColumns;
		private BasisartikelTable batab = Tables.Basisartikel;
		private VariantenTable vtab = Tables.Varianten;

		public delegate void listeEH(int aktuell, int anzahl);
		private listeEH objerstelltHandler;

		/// <summary>Raised for every row the result window builds.</summary>
		public event listeEH objerstellt
		{
			add { lock (this) { objerstelltHandler += value; } }
			remove { lock (this) { objerstelltHandler -= value; } }
		}

		public delegate void thexeh();
		private thexeh thexitHandler;

		/// <summary>Raised when a search has ended.</summary>
		public event thexeh thexit
		{
			add { lock (this) { thexitHandler += value; } }
			remove { lock (this) { thexitHandler -= value; } }
		}

		public DubletteArtikel()
		{
			if (!setTableSinglePrimary(batab.TableName))
				throw new ArgumentException(Fenvito.Globalization.Sprachtools.Translate("setTable -> Fehler"));
			join = "left join " + vtab.TableName + " on " + vtab.TableName + "." + vtab.BasisArtikelID.ColumnName + " = " + batab.TableName + "." + batab.PrimaryKey.ColumnName;
			textColumns = this.getNonKeyColumns("a");
			textColumns = this.joinTable(textColumns, vtab.TableName);
			ThreadExit += new Basis.threadexEH(DublettenTestExit);
		}

		/// <summary>Runs the search on the calling thread; the suchfelder list is empty afterwards.</summary>
		public void Testen(int gleichheit, ArrayList suchfelder)
		{
			this.gleichheit = gleichheit;
			this.suchfelder = suchfelder;
			CancelableTest();
		}

		public void SetExit()
		{
			isexit = true;
		}

		/// <summary>Shows the groups found in the result window; nothing when none were found.</summary>
		public void ShowForm()
		{
			if (Dubletten.Count > 0)
			{
				if (MdiHelper.BeginAddChild(typeof(ArtikelFundFormular)) == false)
					return;
				ArtikelFundFormular datv = new ArtikelFundFormular(Dubletten);
				datv.objErstellt += new ArtikelFundFormular.eh(objErstellt);
				datv.ListViewFüllen();
				MdiHelper.EndAddChild(datv);
			}
		}

		private void objErstellt(int aktuell, int gesamt)
		{
			objerstelltHandler(aktuell, gesamt);
		}

		private void DublettenTestExit()
		{
			thexeh handler = thexitHandler;
			if (handler != null)
				handler();
			isexit = false;
		}
	}
}
