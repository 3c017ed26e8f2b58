using System;
using System.Collections;
using DublettenModul.Base;
using WindowsControlLibrary;
using Fenvito.Dal.Schema;

namespace DublettenModul.LieferantenKatalogDubl
{
	/// <summary>
	/// Duplicate search over the supplier catalogue items (table lieferantenartikelstamm), of one
	/// supplier when Append limits it; the groups are shown in the LieferantenKatalogFundFormular.
	/// </summary>
	public class DubletteLieferantenKatalog : Basis
	{
		private ArrayList[] textColumns;
		private LieferantenartikelstammTable las = Tables.Lieferantenartikelstamm;
		private string lieferantenName = "";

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

		public DubletteLieferantenKatalog()
		{
			if (!setTableSinglePrimary(las.TableName))
				throw new ArgumentException(Fenvito.Globalization.Sprachtools.Translate("setTable -> Fehler"));
			textColumns = this.getNonKeyColumns("a");
			ThreadExit += new Basis.threadexEH(DublettenTestExit);
		}

		/// <summary>[0] the column names, [1] their shortened display names.</summary>
		public ArrayList[] TextColumns
		{
			get { return textColumns; }
		}

		/// <summary>The where clause of the search ("" for the whole catalogue table).</summary>
		public string Append
		{
			get { return append; }
			set { append = value; }
		}

		/// <summary>The supplier searched, shown in the result window's title.</summary>
		public string LieferantenName
		{
			get { return lieferantenName; }
			set { lieferantenName = value; }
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
				if (MdiHelper.BeginAddChild(typeof(LieferantenKatalogFundFormular)) == false)
					return;
				LieferantenKatalogFundFormular datv = new LieferantenKatalogFundFormular(Dubletten, lieferantenName);
				datv.objErstellt += new LieferantenKatalogFundFormular.eh(objErstellt);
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
