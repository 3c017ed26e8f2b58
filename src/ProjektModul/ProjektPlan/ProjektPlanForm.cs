using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace ProjektModul.ProjektPlan
{
	/// <summary>
	/// The steps of a project's plan (the plan has the project's ID): the list of its search panel
	/// and a new step by its name.
	/// </summary>
	public class ProjektPlanForm : Form
	{
		private readonly Projekt projekt;
		private readonly ProjektplanSuchpanel suchpanel = new ProjektplanSuchpanel();
		private readonly TextBox tbBezeichnung = new TextBox();
		private readonly Button buNeu = new Button();

		public ProjektPlanForm(User user, Projekt projekt)
		{
			this.projekt = projekt;
			Text = Sprachtools.Translate("Projektplan {0}", projekt.Nummer);
			Size = new System.Drawing.Size(760, 520);

			Panel unten = new Panel { Dock = DockStyle.Bottom, Height = 32 };
			tbBezeichnung.SetBounds(8, 6, 400, 21);
			buNeu.SetBounds(416, 4, 120, 24);
			buNeu.Text = Sprachtools.Translate("Neuer Schritt");
			buNeu.Click += buNeu_Click;
			buNeu.Enabled = !projekt.Sperre;
			unten.Controls.Add(tbBezeichnung);
			unten.Controls.Add(buNeu);

			suchpanel.Dock = DockStyle.Fill;
			suchpanel.User = user;
			suchpanel.ProjektPlanID = projekt.ID;
			Controls.Add(suchpanel);
			Controls.Add(unten);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			suchpanel.SucheBeginnen();
		}

		/// <summary>Adds a step with the entered name; it gets the plan's next number.</summary>
		private void buNeu_Click(object sender, EventArgs e)
		{
			ProjektSchritt schritt = new ProjektSchritt { ProjektPlanID = projekt.ID, Bezeichnung = tbBezeichnung.Text, Notizen = "" };
			schritt.Save();
			tbBezeichnung.Text = "";
			suchpanel.SucheBeginnen();
		}
	}
}
