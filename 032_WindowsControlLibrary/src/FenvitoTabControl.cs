using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A tab control; its Guid names it in the stored window layouts.</summary>
	public class FenvitoTabControl : TabControl
	{
		public Guid ControlGuid { get; set; }
	}
}
