/*
 * Edits Synapse records in the shared customizing window, which calls back here for the record
 * type and to load or create one record.
 */
using System;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Fenvito.Customizing
{
	/// <summary>The window that maintains the hooks (table Synapse).</summary>
	public class SynapseForm : CustomizingMaske
	{
		public SynapseForm(User user)
			: base(user, new SynapseSuchPanel(), "Synapsen", "aModul", "aFormular", "aMethode", "aPfad", "aKlasse", "aBeschreibung", "bEnabled")
		{
		}

		protected override Type DatensatzTyp { get { return typeof(Synapse); } }

		/// <summary>
		/// Laden and Erstellen both pass the form's user on to Synapse, and Laden also passes the
		/// id of the record to open.
		/// </summary>
		protected override ILockableDatensatz Laden(int id)
		{
			return new Synapse(user, id);
		}

		protected override ILockableDatensatz Erstellen()
		{
			return new Synapse(user);
		}
	}
}
