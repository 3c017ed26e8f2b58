using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// The search window of the P&amp;L positions (licence RW): its search panel lists the positions
	/// with their lines; OK, or activating a line, returns the chosen line's position (a header of
	/// several lines carries none).
	/// </summary>
	public class GuVSuchDialog : FenvitoBaseForm
	{
		private GuVSuchPanel ucSuchPanel;

		public GuVSuchDialog(User user)
			: base(user, CallaTia.LizenzTyp.RW)
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, null, true);
			PrepareButtons(true);
			// The positions are only picked here, not edited.
			foreach (ToolBarButton b in new ToolBarButton[] { buNeu, buBearbeiten, buSpeichern, buVerwerfen, buLöschen, buKopieren, buDrucken, buSchnelldrucken, buÄnderungen })
				toolBar.Buttons.Remove(b);
			buOK.Enabled = false;
			ucSuchPanel.GuVListView.SelectedIndexChanged += new EventHandler(GuVListView_SelectedIndexChanged);
			ucSuchPanel.GuVListView.ItemActivate += delegate
			{
				if (buOK.Enabled)
				{
					DialogResult = DialogResult.OK;
					Close();
				}
			};
		}

		public GuVPosition AusgewähltePosition { get; private set; }

		private void GuVListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.GuVListView;
			AusgewähltePosition = lv.SelectedItems.Count == 1 && lv.SelectedItems[0].Tag != null
				? new GuVPosition(user, int.Parse((string)lv.SelectedItems[0].Tag)) : null;
			buOK.Enabled = AusgewähltePosition != null;
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new GuVSuchPanel();
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 688, 400);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			ClientSize = new System.Drawing.Size(688, 496);
			Controls.Add(ucSuchPanel);
			UpdateButtonLocation();
			Name = "GuVSuchDialog";
			Text = Fenvito.Globalization.Sprachtools.Translate("GuV-Positionen");
			ResumeLayout(false);
		}
	}
}
