using System;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Ein Eintrag im <c>PropertyHistory</c>-Objekt.
	/// Enthält Informationen über Änderungen einer Eigenschaft.
	/// </summary>
	public class PropertyHistoryEntry
	{
		private string	propertyname;
		private string	oldvalue;
		private string  newvalue;
		private bool	changed;

		/// <summary>
		/// Erstellt einen neuen Eintrag in der PropertyHistory
		/// </summary>
		/// <param name="pname">Name der Eigenschaft</param>
		public PropertyHistoryEntry(string pname)
		{
			// All fields are cleared first, so the overload with an old value sets it afterwards.
			Initialize(pname);
		}

		/// <summary>
		/// Erstellt einen neuen Eintrag in der PropertyHistory
		/// </summary>
		/// <param name="pname">Name der Eigenschaft</param>
		/// <param name="oldvalue">Alter Wert</param>
		public PropertyHistoryEntry(string pname, string oldvalue)
		{
			Initialize(pname);
			this.oldvalue = oldvalue;
		}

		private void Initialize(string pname)
		{
			propertyname = pname;
			changed		 = false;
			oldvalue	 = null;
			newvalue     = null;
		}

		/// <summary>
		/// Änderung als String umschreiben
		/// </summary>
		public override string ToString()
		{
			// IsRemoved is tested before IsNew because a removed entry also has no old value and
			// would otherwise read as newly created.
			if(IsRemoved)
			{
				return propertyname + " wurde entfernt";
			}
			if(IsNew)
			{
				return propertyname + " wurde mit \"" + newvalue + "\" angelegt";
			}
			if(HasChanged)
			{
				return propertyname + " wurde von \""+oldvalue+"\" auf \""+newvalue+"\" geändert";
			}
			// An unchanged property yields an empty string, not null.
			return "";
		}

		/// <summary>
		/// Änderung als String umschreiben. Diese Variante erzeugt genauso verständliche Sätze wie ToString,
		/// nur dass sie weniger Zeichen verwendet (Nachteil: ist nicht ganz so sprachunrein)
		/// </summary>
		public string ToShortString()
		{
			if(IsRemoved)
			{
				return propertyname + " wurde entfernt";
			}
			if(IsNew)
			{
				return propertyname + " wurde angelegt";
			}
			if(HasChanged)
			{
				return propertyname + " wurde geändert";
			}
			return "";
		}

		/// <summary>
		/// Wert wurde geändert
		/// </summary>
		public void ChangeProperty(string newvalue)
		{
			// A null new value with a non-null old value also counts as a change, because
			// Equals(null) is false.
			if(oldvalue!=null && !oldvalue.Equals(newvalue))
			{
				// Vorher Wert war da, neuer Wert jetzt anders als vorher
				this.newvalue=newvalue;
				changed	 = true;
			}
			else if(oldvalue!=null && oldvalue.Equals(newvalue))
			{
				// Vorher Wert war da, neuer Wert ist gleich dem vorher
				this.newvalue=null;
				changed	 = false;
			}
			else if(oldvalue==null)
			{
				// Vorher Wert war nicht da, neuer Wert ist neu
				this.newvalue=newvalue;
				changed	 = (newvalue!=null);
			}
		}

		/// <summary>
		/// Die Eigenschaft wurde entfernt
		/// </summary>
		public void RemoveProperty()
		{
			// Clearing both values while changed is true is what IsRemoved tests for.
			oldvalue = null;
			newvalue = null;
			changed  = true;
		}

		public bool HasChanged
		{
			get
			{
				// Requires an old value, so a created property never reports HasChanged.
				return (oldvalue!=null && changed);
			}
		}
		public bool IsNew
		{
			get
			{
				return (changed && oldvalue==null);
			}
		}
		public bool IsRemoved
		{
			get
			{
				return (changed && oldvalue==null && newvalue==null);
			}
		}

		/// <summary>
		/// Etwas hat sich geändert: wert geändert oder es wurde etwas angelegt oder entfernt
		/// </summary>
		public bool HasMessage
		{
			get{
				return (IsNew || IsRemoved || HasChanged);
			}
		}

	}
}
