using System;
using System.Collections.Generic;
using Fenvito.Base;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;

namespace Fenvito.Änderungsverfolgung
{
	/// <summary>
	/// The change history of one record: the changes a data class reports (field, old and new
	/// value) while it is edited, kept until the record is saved or dropped.
	/// </summary>
	public class History
	{
		public class Eintrag
		{
			public string Feld;
			public object AlterWert;
			public object NeuerWert;
		}

		private readonly IDatensatz datensatz;
		private readonly EntityParams entityParams;
		private readonly Column datensatzSpalte;
		private readonly Column historySpalte;
		private readonly List<Eintrag> einträge = new List<Eintrag>();

		public bool Enabled = true;

		public History(IDatensatz datensatz, EntityParams entityParams, Column datensatzSpalte, Column historySpalte)
		{
			this.datensatz = datensatz;
			this.entityParams = entityParams;
			this.datensatzSpalte = datensatzSpalte;
			this.historySpalte = historySpalte;
		}

		public IList<Eintrag> Einträge
		{
			get { return einträge; }
		}

		/// <summary>Notes a changed value; equal values and a disabled history note nothing.</summary>
		public void OnUpdateValue(string feld, object alterWert, object neuerWert)
		{
			if (!Enabled || Equals(alterWert, neuerWert))
				return;
			einträge.Add(new Eintrag { Feld = feld, AlterWert = alterWert, NeuerWert = neuerWert });
		}

		public void LogUpdate(string feld, object wert)
		{
			if (Enabled)
				einträge.Add(new Eintrag { Feld = feld, NeuerWert = wert });
		}

		public void LogCreation()
		{
			if (Enabled)
				einträge.Add(new Eintrag { Feld = entityParams.EntityBezeichnung });
		}

		/// <summary>The record is saved: its noted changes are done with.</summary>
		public void Save()
		{
			einträge.Clear();
		}

		public void Delete()
		{
			einträge.Clear();
		}
	}
}
