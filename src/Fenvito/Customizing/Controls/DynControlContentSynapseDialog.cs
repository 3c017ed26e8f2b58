/*
 * Opens the control's DynSynapse entry by the tag's DynSynapseID for the current user and fills
 * the path box, the class box and the enabled box from it. On OK, the three values are written
 * back into that object, the object is saved, and the tag's SynapseEnabled is brought into line
 * with it.
 */
using WindowsControlLibrary;

namespace Fenvito.Customizing.Controls
{
	/// <summary>
	/// Edits the hook of a dynamic control: its row of DynSynapse (plugin file, class, switched on),
	/// saved with OK.
	/// </summary>
	public class DynControlContentSynapseDialog : FenvitoDialog
	{
		private readonly DynSynapse synapse;
		private readonly FenvitoTextBox tbPfad = new FenvitoTextBox();
		private readonly FenvitoTextBox tbKlasse = new FenvitoTextBox();
		private readonly FenvitoCheckBox cbAktiv = new FenvitoCheckBox();

		public DynControlContentSynapseDialog(DynControlTag tag)
		{
			Text = Fenvito.Globalization.Sprachtools.Translate("Synapse");
			ClientSize = new System.Drawing.Size(360, 130);
			synapse = new DynSynapse(Benutzerverwaltung.User.Current, tag.DynSynapseID);
			tbPfad.SetBounds(8, 8, 344, 20);
			tbPfad.Text = synapse.aPfad;
			tbKlasse.SetBounds(8, 34, 344, 20);
			tbKlasse.Text = synapse.aKlasse;
			cbAktiv.SetBounds(8, 60, 344, 20);
			cbAktiv.Text = Fenvito.Globalization.Sprachtools.Translate("Aktiv");
			cbAktiv.Checked = synapse.bSynapseEnabled;
			Controls.Add(tbPfad);
			Controls.Add(tbKlasse);
			Controls.Add(cbAktiv);
			// The handler runs on the OK click; if Save throws, the tag stays unchanged, because
			// it is set only afterwards.
			buOK.Click += delegate
			{
				synapse.aPfad = tbPfad.Text;
				synapse.aKlasse = tbKlasse.Text;
				synapse.bSynapseEnabled = cbAktiv.Checked;
				synapse.Save();
				// The value is taken from the saved object, so the tag matches what was written.
				tag.SynapseEnabled = synapse.bSynapseEnabled;
			};
		}
	}
}
