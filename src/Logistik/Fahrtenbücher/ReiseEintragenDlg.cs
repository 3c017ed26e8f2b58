using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using Fenvito.Dal.Schema;
using Fenvito.Globalization;
using Logistik.Reisen;
using WindowsControlLibrary;

namespace Logistik.Fahrtenbücher
{
	/// <summary>
	/// Lays a trip template out in time from a start the user picks: each leg, in its order,
	/// departs when the previous one arrived and takes its driving time plus an equal share of the
	/// template's surcharge. LVReise holds two rows per leg: the leg (Tag: its ID; columns number,
	/// from, departure, to, arrival) and its stay.
	/// </summary>
	public class ReiseEintragenDlg : FenvitoDialog
	{
		private readonly int reiseID;
		private readonly FenvitoDatePicker pickDatum = new FenvitoDatePicker();
		private readonly FenvitoTimePicker pickZeit = new FenvitoTimePicker();
		private readonly FenvitoListView lvReise = new FenvitoListView();
		private readonly FahrtenbuchreisezuordnungTable reizutab = Tables.Fahrtenbuchreisezuordnung;

		public ReiseEintragenDlg(int reiseID)
		{
			this.reiseID = reiseID;
			Text = Sprachtools.Translate("Reise eintragen");
			ClientSize = new System.Drawing.Size(560, 320);
			pickDatum.SetBounds(10, 10, 140, 21);
			pickZeit.SetBounds(160, 10, 80, 21);
			lvReise.SetBounds(10, 40, 540, 235);
			lvReise.View = View.Details;
			lvReise.FullRowSelect = true;
			foreach (string spalte in new string[] { "Nr.", "Von", "Abfahrt", "Nach", "Ankunft" })
				lvReise.Columns.Add(Sprachtools.Translate(spalte), 105);
			Controls.Add(pickDatum);
			Controls.Add(pickZeit);
			Controls.Add(lvReise);
			DateTime jetzt = DateTime.Now;
			pickDatum.Value = jetzt.Date;
			pickZeit.DateTime = jetzt.Date + new TimeSpan(jetzt.Hour, 0, 0);
			pickDatum.ContentChanged += delegate { Auslegen(); };
			pickZeit.ValueChanged += delegate { Auslegen(); };
			Auslegen();
		}

		/// <summary>The legs laid out in time, two rows per leg.</summary>
		public ListView LVReise
		{
			get { return lvReise; }
		}

		/// <summary>The departure of the first leg.</summary>
		public DateTime Start
		{
			get { return pickDatum.Value.Date + pickZeit.TimeSpan; }
			set
			{
				pickDatum.Value = value.Date;
				pickZeit.DateTime = value;
			}
		}

		/// <summary>Fills the list from the template's legs and the start.</summary>
		public void Auslegen()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			Reise reise = new Reise(User.Current, reiseID);
			System.Collections.IList ids = db.getSingleColumn("SELECT " + reizutab.FahrtenbuchReiseZuordnungID.ColumnName + " FROM "
				+ reizutab.TableName + " WHERE " + reizutab.ReiseID.ColumnName + "=" + reiseID + " ORDER BY " + reizutab.Sequence.ColumnName);
			TimeSpan aufschlag = reise.Aufschlag == null ? TimeSpan.Zero : reise.Aufschlag.Date.TimeOfDay;
			long anteil = ids.Count == 0 ? 0 : aufschlag.Ticks / ids.Count;
			DateTime zeit = Start;
			lvReise.BeginUpdate();
			lvReise.Items.Clear();
			for (int i = 0; i < ids.Count; i++)
			{
				ReiseFahrt fahrt = new ReiseFahrt(reise, Convert.ToInt32(ids[i]));
				DateTime ankunft = zeit + (fahrt.Fahrtzeit == null ? TimeSpan.Zero : fahrt.Fahrtzeit.Date.TimeOfDay) + new TimeSpan(anteil);
				ListViewItem item = new ListViewItem(new string[] { (i + 1).ToString(), fahrt.AnschriftVon.Ort, zeit.ToString("g"),
					fahrt.AnschriftNach.Ort, ankunft.ToString("g") });
				item.Tag = fahrt.ID;
				lvReise.Items.Add(item);
				ListViewItem aufenthalt = new ListViewItem(new string[] { "", Sprachtools.Translate("Aufenthalt"), "", "", "" });
				lvReise.Items.Add(aufenthalt);
				zeit = ankunft;
			}
			lvReise.EndUpdate();
		}
	}
}
