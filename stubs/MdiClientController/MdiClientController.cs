// Stand-in for Slusser.Components.MdiClientController (a component that paints the background of
// a form's MDI client area): called members only. It colours the MDI client area of its
// ParentForm; the image is kept but not drawn.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Slusser.Components
{
	public class MdiClientController : Component
	{
		private Form parentForm;
		private Color backColor = SystemColors.AppWorkspace;

		public Image Image { get; set; }

		public Color BackColor
		{
			get { return backColor; }
			set
			{
				backColor = value;
				Apply();
			}
		}

		/// <summary>The form whose MDI client area is painted; null switches the painting off.</summary>
		public Form ParentForm
		{
			get { return parentForm; }
			set
			{
				parentForm = value;
				Apply();
			}
		}

		private void Apply()
		{
			if (parentForm == null)
				return;
			foreach (Control c in parentForm.Controls)
				if (c is MdiClient)
					c.BackColor = backColor;
		}
	}
}
