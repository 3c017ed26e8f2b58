/*
 * Binds the generic customizing window to DynMenu records: it supplies DynMenuSuchPanel, the title
 * and the field names, and loads a record by ID or creates a new one for the user passed in.
 */
using System;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Fenvito.Customizing
{
	/// <summary>The window that maintains the main window's extra menu entries (table DynMenu).</summary>
	public class DynMenuForm : CustomizingMaske
	{
		public DynMenuForm(User user)
			: base(user, new DynMenuSuchPanel(), "Dynamische Menüeinträge", "aMenuPath", "bAlignment", "aText", "aDll", "aClass")
		{
		}

		protected override Type DatensatzTyp { get { return typeof(DynMenu); } }

		protected override ILockableDatensatz Laden(int id)
		{
			return new DynMenu(user, id);
		}

		protected override ILockableDatensatz Erstellen()
		{
			return new DynMenu(user);
		}
	}
}
