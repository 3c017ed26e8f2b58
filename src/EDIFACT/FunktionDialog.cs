using System;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace EDIFACT
{
	/// <summary>
	/// Picks the function an EDIFACT element is mapped to (one of EdifactEnums.Funktionen), with the
	/// qualifier and code its format is looked up by; or takes a computed mapping as typed.
	/// </summary>
	public class FunktionDialog : FenvitoDialog
	{
		private readonly ComboBox cobFunktion = new ComboBox();
		private readonly TextBox tbQualifier = new TextBox();
		private readonly TextBox tbQualifierCode = new TextBox();
		private readonly TextBox tbBerechnung = new TextBox();
		private readonly string version;
		private readonly string strukturID;

		/// <param name="version">The message version the qualifiers are looked up in ("RAHM" for frames).</param>
		public FunktionDialog(string version) : this(version, "")
		{
		}

		/// <param name="strukturID">The interface path the function gets as argument.</param>
		public FunktionDialog(string version, string strukturID)
		{
			this.version = version;
			this.strukturID = strukturID;
			Text = Sprachtools.Translate("Funktion");
			ClientSize = new System.Drawing.Size(360, 170);
			cobFunktion.DropDownStyle = ComboBoxStyle.DropDownList;
			cobFunktion.Items.AddRange(Enum.GetNames(typeof(EdifactEnums.Funktionen)));
			Zeile(Sprachtools.Translate("Funktion"), cobFunktion, 12);
			Zeile(Sprachtools.Translate("Qualifier"), tbQualifier, 40);
			Zeile(Sprachtools.Translate("Code"), tbQualifierCode, 68);
			Zeile(Sprachtools.Translate("Berechnung"), tbBerechnung, 96);
		}

		private void Zeile(string text, Control c, int y)
		{
			Label l = new Label();
			l.Text = text;
			l.SetBounds(12, y + 3, 90, 20);
			c.SetBounds(110, y, 238, 20);
			Controls.Add(l);
			Controls.Add(c);
		}

		/// <summary>A computed mapping was typed instead of a function being picked.</summary>
		public bool Berechnet
		{
			get { return tbBerechnung.Text.Trim() != ""; }
		}

		/// <summary>The function's name, or the computed mapping; "" if none.</summary>
		public string GewählteFunktion
		{
			get
			{
				if (Berechnet)
					return tbBerechnung.Text.Trim();
				return cobFunktion.SelectedItem == null ? "" : cobFunktion.SelectedItem.ToString();
			}
			set { cobFunktion.SelectedItem = value; }
		}

		/// <summary>The qualifier (e.g. 2379) whose code list gives the format.</summary>
		public string GewählterQualifier
		{
			get { return tbQualifier.Text.Trim(); }
			set { tbQualifier.Text = value; }
		}

		/// <summary>The code of the qualifier (e.g. 102 for CCYYMMDD).</summary>
		public string GewählterQualifierCode
		{
			get { return tbQualifierCode.Text.Trim(); }
			set { tbQualifierCode.Text = value; }
		}
	}
}
