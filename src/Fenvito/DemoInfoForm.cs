using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fenvito
{
	/// <summary>
	/// Tells the user at the start that this is the demo version and until when it runs; OK
	/// closes it. It is shown while the registry value "Show Info" is "1" or missing.
	/// </summary>
	public class DemoInfoForm : Form
	{
		public DemoInfoForm()
		{
			Text = "FENVITO Avenue DEMO";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(380, 140);
			Label info = new Label();
			info.Text = "Dies ist die Demoversion von FENVITO Avenue.\r\n\r\nSie läuft bis zum " + MainWindow.DemoEnde_Str + ".";
			info.SetBounds(12, 12, 356, 80);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(293, 105, 75, 25);
			Controls.Add(info);
			Controls.Add(ok);
			AcceptButton = ok;
			CancelButton = ok;
		}
	}
}
