using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using PPS.Enumerations;

namespace PPS.Ressourcen
{
	/// <summary>
	/// The dialog in which a machine message (standstill, fault, repair, maintenance, inspection)
	/// is entered or edited, opened by the MeldungControl. No part of the first commit holds it: a
	/// plain dialog with its type, period and text; OK stores the message through Meldung.
	/// </summary>
	public class MeldeDialog : Form
	{
		private readonly IRessourcenInterface ressource;
		private readonly Meldung meldung;
		private readonly ComboBox cbTyp = new ComboBox();
		private readonly DateTimePicker dtVon = new DateTimePicker();
		private readonly DateTimePicker dtBis = new DateTimePicker();
		private readonly CheckBox cbOffen = new CheckBox();
		private readonly TextBox tbText = new TextBox();
		private readonly Button buOK = new Button();
		private readonly Button buAbbrechen = new Button();

		private MeldeDialog(IRessourcenInterface ressource, Meldung meldung)
		{
			this.ressource = ressource;
			this.meldung = meldung;
			Text = "Meldung";
			cbTyp.DropDownStyle = ComboBoxStyle.DropDownList;
			cbTyp.Items.AddRange(MeldungsTyp.GetValues());
			dtVon.Format = dtBis.Format = DateTimePickerFormat.Custom;
			dtVon.CustomFormat = dtBis.CustomFormat = "dd.MM.yyyy HH:mm";
			cbOffen.Text = "noch offen";
			tbText.Multiline = true;
			buOK.Text = "OK";
			buAbbrechen.Text = "Abbrechen";
			buAbbrechen.DialogResult = DialogResult.Cancel;
			buOK.Click += new EventHandler(buOK_Click);
			FlowLayoutPanel inhalt = new FlowLayoutPanel();
			inhalt.Dock = DockStyle.Fill;
			inhalt.Controls.AddRange(new Control[] { cbTyp, dtVon, dtBis, cbOffen, tbText, buOK, buAbbrechen });
			Controls.Add(inhalt);
			AcceptButton = buOK;
			CancelButton = buAbbrechen;

			if (meldung != null)
			{
				cbTyp.SelectedItem = meldung.MeldungsTyp;
				if (meldung.DatetimeVon != null)
					dtVon.Value = meldung.DatetimeVon.Date;
				cbOffen.Checked = meldung.DatetimeBis == null;
				if (meldung.DatetimeBis != null)
					dtBis.Value = meldung.DatetimeBis.Date;
				tbText.Text = meldung.Bemerkung;
			}
			else if (cbTyp.Items.Count > 0)
				cbTyp.SelectedIndex = 0;
		}

		private void buOK_Click(object sender, EventArgs e)
		{
			FenvitoDate bis = cbOffen.Checked ? null : new FenvitoDate(dtBis.Value);
			try
			{
				if (meldung == null)
					Meldung.SaveNewMeldung(ressource.RessourcenHeaderID, Benutzerverwaltung.User.Current.PersID,
						new FenvitoDate(dtVon.Value), bis, tbText.Text, (MeldungsTyp)cbTyp.SelectedItem);
				else
					meldung.UpdateMeldung(meldung, meldung.BearbeiterID, bis, new FenvitoDate(dtVon.Value), tbText.Text, (MeldungsTyp)cbTyp.SelectedItem);
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>Enters a new message for the resource.</summary>
		public static DialogResult MeldungDialog(IRessourcenInterface ressource)
		{
			return MeldungDialog(ressource, null);
		}

		/// <summary>Edits the given message of the resource (a new one when it is null).</summary>
		public static DialogResult MeldungDialog(IRessourcenInterface ressource, Meldung meldung)
		{
			using (MeldeDialog dlg = new MeldeDialog(ressource, meldung))
				return dlg.ShowDialog();
		}
	}
}
