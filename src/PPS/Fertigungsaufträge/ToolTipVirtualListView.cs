/*
 * Adds a per-row tooltip to the virtual list view. Mouse moves and TTN_NEEDTEXT notifications both
 * call OnNeedTooltipText, which hit-tests the cursor and queries QueryTooltipText only when the
 * cell under it changes. old_iItem, old_iSubItem and oldtext keep the last cell and text between
 * calls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge
{
    public class ToolTipVirtualListView : FenvitoVirtualListView
	{
		
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		static extern IntPtr SendMessage(IntPtr hWnd, int uMsg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// These are standard Win32 codes: LVM_SUBITEMHITTEST is sent to find the cell under a
		/// point, and TTN_NEEDTEXT arrives inside WM_NOTIFY when a tooltip asks for text.
		/// </summary>
		const int LVM_FIRST = 0x1000;
		const int LVM_SUBITEMHITTEST = (LVM_FIRST + 57);
		const int WM_NOTIFY = 0x4E;
		const int TTN_FIRST = -520;
		const int TTN_NEEDTEXT = (TTN_FIRST - 10);
	
		ToolTip tooltip;
		private System.ComponentModel.IContainer components = null;

		
		public ToolTipVirtualListView()
			: base()
		{
		
			InitializeComponent();
			tooltip = new ToolTip();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// The tooltip is created in the constructor and not added to components, so it is
			// disposed separately.
			if (disposing && (tooltip != null))
			{
				tooltip.Dispose();
			}
			base.Dispose(disposing);
		}
	

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			OnNeedTooltipText();
		}

		protected void OnSetTooltip(bool display, ListViewItem lvi)
		{

		}
		
		protected override void SetTooltips(System.Drawing.Point p)
		{
		}

		int old_iItem = -1;
		int old_iSubItem = -1;
		string oldtext = "";

		
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.ResumeLayout(false);
		}

		public int InitialDelay
		{
			get { return tooltip.InitialDelay; }
			set { tooltip.InitialDelay = value; }
		}

		public int ReshowDelay
		{
			get { return tooltip.ReshowDelay; }
			set { tooltip.ReshowDelay = value; }
		}

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			bool hide = false;

			try
			{
				// When OnNeedTooltipText shows new text, the notification is not passed to the
				// base. Exceptions while reading the header are swallowed, and the message then
				// goes to the base as usual.
				if (m.Msg == WM_NOTIFY)
				{
					WindowsControlLibrary.Interop.NMHDR hdr = (WindowsControlLibrary.Interop.NMHDR)m.GetLParam(typeof(WindowsControlLibrary.Interop.NMHDR));


					int code = hdr.code;
					if (code == TTN_NEEDTEXT)
						hide = OnNeedTooltipText();
				}
			

			}
			catch (Exception) { }

			if (!hide)
				base.WndProc(ref m);
		}

		/// <summary>
		/// With several subscribers, the out value of the last one invoked is used.
		/// </summary>
		public delegate void QueryTooltipTextHandler(ListViewItem lvi, out string text);

		[Category("Data")]
		public event QueryTooltipTextHandler QueryTooltipText;

		protected bool OnNeedTooltipText()
		{
			LVHITTESTINFO lvhi = new LVHITTESTINFO();

			lvhi.pt = this.PointToClient(ToolTipVirtualListView.MousePosition);

			ListView_SubItemHitTest(ref lvhi);
			// Outside any cell the tooltip is cleared and the remembered state is reset, so
			// entering a cell again always queries.
			if (lvhi.iItem < 0 || lvhi.iSubItem < 0)
			{
			
				tooltip.SetToolTip(this, null);
				tooltip.ShowAlways = false;
				old_iItem = -1;
				old_iSubItem = -1;
				oldtext = "";
				return false;
			}

		
		
			// Staying in the same cell neither queries nor changes the tooltip.
			if (lvhi.iItem == old_iItem && lvhi.iSubItem == old_iSubItem)
				return false;
			
			old_iItem = lvhi.iItem;
			old_iSubItem = lvhi.iSubItem;

			if (QueryTooltipText != null)
			{
				string text;

				

				System.Windows.Forms.ListViewItem lvi = this.Items2[lvhi.iItem];
				if (lvi != null)
				{

					QueryTooltipText(lvi, out text);
					if (text != null && text.Length > 0 && oldtext != text)
					{
					
						// The tooltip is cleared before the new text is set. True is returned only
						// here, when non-empty text differs from the last shown text.
						tooltip.SetToolTip(this, null);
						tooltip.ShowAlways = false;
						tooltip.SetToolTip(this, text);
						tooltip.ShowAlways = true;
						oldtext = text;
						return true;
					}
					else        
					{
						oldtext = "";
					}
				

					// After the else branch above, oldtext is always empty, so a null text clears
					// the tooltip, while empty or unchanged text leaves it as it is.
					if (text == null && oldtext == "")
					{
						tooltip.SetToolTip(this, null);
						tooltip.ShowAlways = false;
						return false;
					}
				

				}

			
			}

			return false;
		}

		void ListView_SubItemHitTest(ref LVHITTESTINFO lvhi)
		{
			// The struct is copied to unmanaged memory, filled by the control through SendMessage,
			// copied back into lvhi and then freed.
			IntPtr ptrStruct = Marshal.AllocHGlobal(Marshal.SizeOf(lvhi));
			Marshal.StructureToPtr(lvhi, ptrStruct, true);
			SendMessage(Handle, LVM_SUBITEMHITTEST, IntPtr.Zero, ptrStruct);
			lvhi = (LVHITTESTINFO)Marshal.PtrToStructure(ptrStruct, typeof(LVHITTESTINFO));
			Marshal.FreeHGlobal(ptrStruct);
		}

	}
}
