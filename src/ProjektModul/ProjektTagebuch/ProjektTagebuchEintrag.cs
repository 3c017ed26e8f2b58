using System;
using WindowsControlLibrary;

namespace ProjektModul.ProjektTagebuch
{
	/// <summary>
	/// Zusammenfassung für ProjektTagebuchTeil.
	/// </summary>
	public class ProjektTagebuchEintrag
	{
		/// <summary>
		/// Stays 0 for entries made with the constructor that takes no ID.
		/// </summary>
		int projektTagebuchEintragID;

		string aName = string.Empty;
		string aBeschreibung = string.Empty;
		int tagebuchEintragTypID;
		int userID;
		FenvitoDate dateEintrag;
		bool isnew;
		bool isModified;

		/// <summary>
		/// Initialisierung eines ProjektTagebuchEintrags aus Übergabewerten
		/// </summary>
		/// <param name="EintragID">Eindeutiger Primärschlüssel des Eintrags, bezieht sich auf den gesamten Tagebucheintrag, nicht auf einzelne Felder (wie z.B. den Eintrag im Feld Beschreibung)</param>
		/// <param name="Name">Name des Tagebucheintrags</param>
		/// <param name="Beschreibung">Gesamte Beschreibung des Eintrags</param>
		/// <param name="Date">Datum des Eintrags</param>
		/// <param name="TagebuchEintragTypID">Type des Tagebuch-Eintrags</param>
		/// <param name="UserID">User, der den Eintrag erstellt hat.</param>
		public ProjektTagebuchEintrag(int EintragID, string Name, string Beschreibung, FenvitoDate Date, int TagebuchEintragTypID, int UserID)
		{
			projektTagebuchEintragID = EintragID;
			aName			= Name;
			// The description is always stored as RTF, whatever form it had when passed in.
			aBeschreibung	= Converter.ConvertToRtfIfNot(Beschreibung);
			dateEintrag		= Date;
			tagebuchEintragTypID = TagebuchEintragTypID;
			userID			= UserID;

			isnew = false;
			isModified = false;
		}
		/// <summary>
		/// Initialisierung eines neuen, noch nicht gespeicherten ProjektTagebuchEintrags
		/// </summary>
		/// <param name="Name">Name des Tagebucheintrags</param>
		/// <param name="Beschreibung">Gesamte Beschreibung des Eintrags</param>
		/// <param name="Date">Datum des Eintrags</param>
		/// <param name="TagebuchEintragTypID">Type des Tagebuch-Eintrags</param>
		/// <param name="UserID">User, der den Eintrag erstellt hat.</param>
		public ProjektTagebuchEintrag(string Name, string Beschreibung, FenvitoDate Date, int TagebuchEintragTypID, int UserID)
		{
			aName = Name;
			aBeschreibung = Converter.ConvertToRtfIfNot(Beschreibung);
			dateEintrag = Date;
			tagebuchEintragTypID = TagebuchEintragTypID;
			userID = UserID;

			// Both flags are true, so Save inserts this entry instead of updating it.
			isnew = true;
			isModified = true;
		}

		#region Properties

		/// <summary>
		/// ID des Tagebucheintrags
		/// </summary>
		public int ProjektTagebuchEintragID{
			get{
				return this.projektTagebuchEintragID;
			}
		}

		/// <summary>
		/// Name des Tagebucheintrags
		/// </summary>
		public string Name{
			set{
				this.aName = value;
			}
			get{
				return this.aName;
			}
		}

		/// <summary>
		/// Gesamte Beschreibung des Tagebucheintrags
		/// </summary>
		public string Beschreibung{
			set{
				// Setter and getter both convert, so callers always get RTF back.
				this.aBeschreibung = Converter.ConvertToRtfIfNot(value);
			}
			get{
				return Converter.ConvertToRtfIfNot(this.aBeschreibung);
			}
		}

		/// <summary>
		/// Datum des Tagebucheintrags
		/// </summary>
		public FenvitoDate DateEintrag{
			set{
				this.dateEintrag = value;
			}
			get{
				return this.dateEintrag;
			}
		}

		/// <summary>
		/// Type des Tagebucheintrags (enthält Info über Art des Eintrags)
		/// </summary>
		public int TagebuchEintragTypID{
			set{
				this.tagebuchEintragTypID = value;
			}
			get{
				return this.tagebuchEintragTypID;
			}
		}

		/// <summary>
		/// ID of the user who made the entry. It is overwritten when a diary is copied or an entry
		/// is updated through the public overload.
		/// </summary>
		public int UserID{
			set{
				this.userID = value;
			}
			get{
				return this.userID;
			}
		}

		/// <summary>
		/// Rückgabe von true falls der Datensatz neu erstellt, aber noch nicht gespeichert wurde
		/// </summary>
		public bool IsNew{
			set{
				this.isnew = value;
			}
			get{
				return this.isnew;
			}
		}
		
		/// <summary>
		/// Rückgabe von true falls der Datensatz geändert, aber noch nicht gespeichert wurde
		/// </summary>
		public bool IsModified{
			set{
				this.isModified = value;
			}
			get{
				return this.isModified;
			}
		}
		#endregion
	}
}
