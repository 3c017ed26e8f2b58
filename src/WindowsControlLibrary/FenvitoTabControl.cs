using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A tab control of the program's masks.</summary>
	public class FenvitoTabControl : TabControl
	{
		/// <summary>Whether the tenant may add pages of own fields to the control (kept; none are added).</summary>
		public bool Customizable { get; set; }

		/// <summary>Identifies the tab control for the customizing of its pages.</summary>
		public System.Guid ControlGuid { get; set; }

		/// <summary>
		/// Mono's tab control sizes its pages to itself when its font is set, also before it has a
		/// handle: a designer that sets the font after adding the pages and before the control's size
		/// left them at the control's first size (about 193 x 95), and each page's ResumeLayout took
		/// its controls' anchors from that. Until the handle sizes them, the pages keep their size.
		/// </summary>
		protected override void OnFontChanged(EventArgs e)
		{
			Rectangle[] seiten = TabPages.Cast<TabPage>().Select(p => p.Bounds).ToArray();
			base.OnFontChanged(e);
			if (!IsHandleCreated)
				for (int i = 0; i < seiten.Length; i++)
					TabPages[i].Bounds = seiten[i];
		}

		/// <summary>
		/// Mono scales a window (AutoScaleBaseSize) with the tab control first: its new size resizes the
		/// pages, whose anchored controls follow, and then they are scaled as well, so they moved and
		/// grew twice. The pages' layout waits until their controls are scaled.
		/// </summary>
		protected override void ScaleCore(float dx, float dy)
		{
			foreach (TabPage page in TabPages)
				page.SuspendLayout();
			base.ScaleCore(dx, dy);
			foreach (TabPage page in TabPages)
			{
				page.ResumeLayout(false);
				page.PerformLayout();
			}
		}
	}
}
