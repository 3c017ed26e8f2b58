/*
 * Turns one Stichprobe into two printable DataSets, each holding one table: a single summary row,
 * and one row per measured value. The constructor creates the sets, attaches the tables, then adds
 * columns to each table and fills it. All data is therefore captured at construction, and the two
 * properties only return these sets.
 */
using System.Data;

using QMModul.QDE;

namespace QMModul.Drucken
{
	/// <summary>
	/// Quelle für Stichprobe drucken.
	/// </summary>
	public class StichprobeDruck
	{
		private Stichprobe stichprobe;
		private DataSet dsStichprobe;
		private DataTable dtStichprobe;
		private DataSet dsMesswerte;
		private DataTable dtMesswerte;

		public StichprobeDruck(Stichprobe stichprobe)
		{
			this.stichprobe = stichprobe;

			this.dsStichprobe = new DataSet("Stichprobe");
			this.dtStichprobe = new DataTable("Stichprobe");
			this.dsMesswerte = new DataSet("Messwerte");
			this.dtMesswerte = new DataTable("Messwerte");

			dsStichprobe.Tables.Add(this.dtStichprobe);
			dsMesswerte.Tables.Add(this.dtMesswerte);

			InitStichprobenTable();
			InitMesswertTable();
		}

		private void InitStichprobenTable()
		{
			dtStichprobe.Columns.Add("Nummer", typeof (string));
			dtStichprobe.Columns.Add("Datum", typeof (string));
			dtStichprobe.Columns.Add("Prüfer", typeof (string));
			dtStichprobe.Columns.Add("Messwerte", typeof (int));
			dtStichprobe.Columns.Add("MesswerteIO", typeof (int));
			dtStichprobe.Columns.Add("MesswerteNIO", typeof (int));

			// Filling must come after the column setup, because the row array is matched to the
			// columns by position.
			FillStichprobenTable();
		}

		private void InitMesswertTable()
		{
			dtMesswerte.Columns.Add("Nummer", typeof(string));
			dtMesswerte.Columns.Add("Messwert", typeof(string));
			dtMesswerte.Columns.Add("Ergebnis", typeof(string));

			FillMesswertTable();
		}

		private void FillStichprobenTable()
		{
			int anzMesswerte = stichprobe.Messwerte.Count;
			int fehler = stichprobe.Statistik.Fehler;
			// Good values are the total count minus the error count, e.g. 10 values with 2 errors
			// gives 8.
			int io = anzMesswerte - fehler;

			dtStichprobe.Rows.Add(new object[] {stichprobe.Nummer.ToString(), 
												  stichprobe.Datum.ToShortDateString(),
												  stichprobe.Prüfer.VollName,
												  anzMesswerte, io, fehler});
		}

		private void FillMesswertTable()
		{
			string wert = "";

			foreach(Messwert mw in stichprobe.Messwerte)
			{
				// Attributive values are already text and variable values are formatted numbers,
				// so both fit the string column Messwert.
				if(mw.Attributiv)
				{
					wert = mw.IstWertAttributiv; 
				}
				else
				{
					wert = Fenvito.Format.NKSMinAnzeige(mw.IstWertVariabel);
				}
				
				dtMesswerte.Rows.Add(new object[] {mw.Nummer.ToString(),
													wert,
													mw.Ergebnis.ToString() });
			}
		}

		public DataSet Stichproben
		{
			get {return dsStichprobe;}
		}

		public DataSet Messwerte
		{
			get { return dsMesswerte;}
		}
	}
}
