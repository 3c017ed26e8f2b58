using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PPS.Ressourcen
{
	/// <summary>
	/// Search panel of the worker mask: like the machine panel's list (Nummer, Bezeichnung,
	/// MatchCode, Untertyp), tagged with the worker IDs. Workers who have left (exit date of their
	/// employee or temporary-staff record passed) are listed only on request; workers linked to no
	/// employee, temporary staff or supplier only with NichtzugeordneteAnzeigen.
	/// </summary>
	public class ArbeitskraftSuchPanel : MaschinenSuchPanel
	{
		private readonly CheckBox cbAusgeschieden = new CheckBox();

		public ArbeitskraftSuchPanel()
		{
			lvErgebnis.MultiSelect = true;
			cbAusgeschieden.Text = Fenvito.Globalization.Sprachtools.Translate("auch ausgeschiedene");
			cbAusgeschieden.Dock = DockStyle.Bottom;
			cbAusgeschieden.CheckedChanged += delegate { SucheBeginnen(); };
			Controls.Add(cbAusgeschieden);
		}

		/// <summary>Workers who have left are listed too.</summary>
		public bool CbAusgeschiedenChecked
		{
			get { return cbAusgeschieden.Checked; }
			set { cbAusgeschieden.Checked = value; }
		}

		/// <summary>Workers linked to no employee, temporary staff or supplier are listed too.</summary>
		public bool NichtzugeordneteAnzeigen { get; set; }

		protected override string Abfrage
		{
			get
			{
				return "SELECT a.ArbeitskraftID, h.aNummer, h.aBezeichnung, h.aMatchCode, st.aBezeichnung AS Untertyp FROM Arbeitskraft a"
					+ " JOIN RessourcenHeader h ON h.RessourcenHeaderID = a.RessourcenHeaderID"
					+ " LEFT JOIN StrukturTyp st ON st.StrukturTypID = a.UntertypID"
					+ " LEFT JOIN Personal p ON p.PersID = a.PersID"
					+ " LEFT JOIN Leiharbeiter l ON l.LeiharbID = a.LeiharbeiterID"
					+ " WHERE (h.aNummer LIKE @s OR h.aBezeichnung LIKE @s OR h.aMatchCode LIKE @s)"
					+ (CbAusgeschiedenChecked ? "" : " AND COALESCE(p.dateAustritt, l.dateAustritt, NOW()) >= CURDATE()")
					+ (NichtzugeordneteAnzeigen ? "" : " AND (a.PersID IS NOT NULL OR a.LeiharbeiterID IS NOT NULL OR a.LieferantID IS NOT NULL)")
					+ " ORDER BY h.aNummer";
			}
		}

		/// <summary>The workers of the selected rows.</summary>
		public ArrayList GewählteArbeitskräfte()
		{
			ArrayList liste = new ArrayList();
			foreach (ListViewItem item in lvErgebnis.SelectedItems)
				liste.Add(new Arbeitskraft((int)item.Tag));
			return liste;
		}
	}
}
