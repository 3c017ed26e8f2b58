using System;

namespace WindowsControlLibrary
{
	/// <summary>A control that reports when the user changed its content.</summary>
	public interface IContentchangeableControl
	{
		event EventHandler ContentChanged;
	}
}
