using System;
using System.Collections;
using System.Windows.Forms;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
	/// Button row of the withdrawal dialog when it runs through several materials: a button of
	/// its own for each registered dialog button (or the given ControlButton), clicking it clicks
	/// the dialog's button; it follows the dialog button's enabled state, and unless OnlyUnAble
	/// also its visibility. The panel sits at the dialog's bottom right.
	/// </summary>
	public class MaterialEntnahmeDialogButtonPanel : FlowLayoutPanel
	{
		private Button weiter;
		private Button expand;

		public MaterialEntnahmeDialogButtonPanel(ArrayList buttons, Form dialog, int gesamtindex, int matindex, string weiterText)
		{
			this.FlowDirection = FlowDirection.RightToLeft;
			this.AutoSize = true;
			foreach (ButtonZuordnung bz in buttons)
			{
				Button parent = bz.ParentButton;
				Button b = bz.ControlButton ?? new Button();
				b.Text = parent.Text;
				b.Size = parent.Size;
				b.Enabled = parent.Enabled;
				parent.EnabledChanged += delegate { b.Enabled = parent.Enabled; };
				if (!bz.OnlyUnAble)
				{
					b.Visible = parent.Visible;
					parent.VisibleChanged += delegate { b.Visible = parent.Visible; };
				}
				b.Click += delegate { parent.PerformClick(); };
				this.Controls.Add(b);
				if (weiter == null && this.Controls.Count == 2)
					weiter = b;
				if (b.Name == "buExpand")
					expand = b;
			}
			if (weiter != null && !string.IsNullOrEmpty(weiterText))
				weiter.Text = weiterText;
			this.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			dialog.Controls.Add(this);
			this.Location = new System.Drawing.Point(dialog.ClientSize.Width - this.Width, dialog.ClientSize.Height - this.Height);
			this.BringToFront();
		}

		/// <summary>The button that goes on to the next material (the second registered, the dialog's OK).</summary>
		public Button Weiter { get { return weiter; } }

		/// <summary>The panel's copy of the dialog's expand button.</summary>
		public Button Expand { get { return expand; } }
	}
}
