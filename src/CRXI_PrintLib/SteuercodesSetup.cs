using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace CRXI_PrintLib
{
	/// <summary>
	/// The control codes of dot-matrix printers (not in the first commit): the code sets stored in
	/// table Steuerbefehle, each built on one of the built-in sets; a new set starts with its base
	/// set's codes, and a set's codes, description, printers and code page are edited and saved
	/// through CC_Custom.
	/// </summary>
	public class SteuercodesSetup : FenvitoBaseForm
	{
		private readonly ListBox lbSets = new ListBox();
		private readonly ComboBox cbBasis = new ComboBox();
		private readonly TextBox tbBeschreibung = new TextBox();
		private readonly TextBox tbDrucker = new TextBox();
		private readonly CheckBox ckbCP850 = new CheckBox();
		private readonly DataGridView dgCodes = new DataGridView();
		private CC_Custom cc;

		public SteuercodesSetup(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = Sprachtools.Translate("Steuercodes");
			cbBasis.DropDownStyle = ComboBoxStyle.DropDownList;
			cbBasis.Items.AddRange(Basissätze());
			cbBasis.SelectedIndex = 0;
			tbDrucker.Multiline = true;
			ckbCP850.Text = "Codepage 850";
			dgCodes.AllowUserToAddRows = false;
			dgCodes.Columns.Add("Code", Sprachtools.Translate("Code"));
			dgCodes.Columns.Add("Wert", Sprachtools.Translate("Wert"));
			dgCodes.Columns[0].ReadOnly = true;
			lbSets.Dock = DockStyle.Left;
			Panel rechts = new Panel();
			rechts.Dock = DockStyle.Fill;
			foreach (Control c in new Control[] { dgCodes, ckbCP850, tbDrucker, tbBeschreibung, cbBasis })
			{
				c.Dock = c == dgCodes ? DockStyle.Fill : DockStyle.Top;
				rechts.Controls.Add(c);
			}
			Controls.Add(rechts);
			Controls.Add(lbSets);
			rechts.BringToFront();
			lbSets.SelectedIndexChanged += delegate { Laden(lbSets.SelectedItem as string); };
			lbSets.Items.AddRange(Namen());
		}

		/// <summary>The built-in sets a stored set can build on.</summary>
		public static CC[] Basissätze()
		{
			return new CC[] { new CC_ESC_P2(), new CC_Epson_FX_LX(), new CC_DPL24C_PLUS(), new CC_PCL_III() };
		}

		/// <summary>The names of the stored sets.</summary>
		public static string[] Namen()
		{
			ArrayList l = new ArrayList(User.Current.Datenbankverbindung.getSingleColumn("SELECT aName FROM Steuerbefehle ORDER BY aName"));
			return (string[])l.ToArray(typeof(string));
		}

		/// <summary>The codes a set holds (all but its name, description, printers, code page and base set).</summary>
		private static FieldInfo[] Codefelder()
		{
			ArrayList l = new ArrayList();
			foreach (FieldInfo f in typeof(CC).GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.FieldType != typeof(bool) && f.FieldType != typeof(CC) && f.Name != "Name" && f.Name != "Comment" && f.Name != "AsgPrinter")
					l.Add(f);
			return (FieldInfo[])l.ToArray(typeof(FieldInfo));
		}

		/// <summary>Stores a new set under the name with every code of its base set.</summary>
		public static CC_Custom Anlegen(string name, CC basis)
		{
			CC_Custom neu = new CC_Custom(name, false);
			neu.BaseCC = basis;
			foreach (FieldInfo f in Codefelder())
				f.SetValue(neu, f.GetValue(basis));
			neu.SaveConfig();
			return new CC_Custom(name, true);
		}

		/// <summary>Takes the codes (code name → text) into the set and saves it.</summary>
		public static void Speichern(CC_Custom cc, IDictionary werte)
		{
			foreach (FieldInfo f in Codefelder())
				if (werte.Contains(f.Name))
					f.SetValue(cc, Convert.ChangeType(werte[f.Name], f.FieldType));
			cc.SaveConfig();
		}

		/// <summary>Deletes the stored set of the name.</summary>
		public static void Löschen(string name)
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM Steuerbefehle WHERE aName=@name", new Parameter("name", name));
		}

		private void Laden(string name)
		{
			cc = name == null ? null : new CC_Custom(name, true);
			dgCodes.Rows.Clear();
			if (cc == null)
				return;
			tbBeschreibung.Text = cc.Comment;
			tbDrucker.Text = cc.AsgPrinter.Replace("\n", Environment.NewLine);
			ckbCP850.Checked = cc.CP850;
			foreach (FieldInfo f in Codefelder())
				dgCodes.Rows.Add(f.Name, Convert.ToString(f.GetValue(cc)));
		}

		protected override void Neu()
		{
			string name = Microsoft.VisualBasic.Interaction.InputBox(Sprachtools.Translate("Name der Steuercodes"), Text, "", -1, -1);
			if (name.Trim() == "")
				return;
			Anlegen(name.Trim(), (CC)cbBasis.SelectedItem);
			lbSets.Items.Clear();
			lbSets.Items.AddRange(Namen());
			lbSets.SelectedItem = name.Trim();
		}

		protected override bool Speichern()
		{
			if (cc == null)
				return true;
			cc.Comment = tbBeschreibung.Text;
			cc.AsgPrinter = tbDrucker.Text.Replace(Environment.NewLine, "\n");
			cc.CP850 = ckbCP850.Checked;
			Hashtable werte = new Hashtable();
			foreach (DataGridViewRow r in dgCodes.Rows)
				werte[r.Cells[0].Value] = Convert.ToString(r.Cells[1].Value);
			Speichern(cc, werte);
			return true;
		}

		protected override void Löschen()
		{
			if (cc == null || MessageBox.Show(Sprachtools.Translate("Wollen Sie diese Steuercodes wirklich löschen?"), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			Löschen(cc.Name);
			lbSets.Items.Remove(cc.Name);
			Laden(null);
		}

		protected override void UpdateButtons()
		{
			buSpeichern.Enabled = cc != null;
			buLöschen.Enabled = cc != null;
			buBearbeiten.Enabled = false;
			buVerwerfen.Enabled = false;
		}
	}
}
