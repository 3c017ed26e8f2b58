/*
 * Binds the generic customizing window to DynSynapse records with DynSynapseSuchPanel, its title
 * and eleven field names; Laden opens an existing record by ID and Erstellen makes a new one, both
 * for the user given to the constructor.
 */
using System;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Fenvito.Customizing
{
	/// <summary>The window that maintains the hooks of the dynamic controls (table DynSynapse).</summary>
	public class DynSynapseForm : CustomizingMaske
	{
		public DynSynapseForm(User user)
			: base(user, new DynSynapseSuchPanel(), "Dynamische Steuerelemente", "aModul", "aFormular", "aKartei", "aTyp", "aBeschriftung",
				"aDynControlSource", "aDynControlDestination", "aPfad", "aKlasse", "aBeschreibung", "bSynapseEnabled")
		{
		}

		protected override Type DatensatzTyp { get { return typeof(DynSynapse); } }

		protected override ILockableDatensatz Laden(int id)
		{
			return new DynSynapse(user, id);
		}

		protected override ILockableDatensatz Erstellen()
		{
			return new DynSynapse(user);
		}
	}
}
