/*
 * Keeps an account's debit (Soll) and credit (Haben) turnovers, plus a prior-year balance, as
 * pairs of a base value and a pending difference. The totals cover the previous, current and next
 * period, the fiscal year, the prior year and the prior year's last month. Load sets the bases
 * from a reader row and clears the differences. The protected setters record changes only as
 * differences. PreSave turns non-zero differences into "column=column+difference" assignments in
 * the caller's StringBuilder, and PostSave folds the differences into the bases and clears them.
 * The intended order is Load, setters, PreSave, then PostSave once the caller has written the
 * change.
 */
using System.Data;
using System.Text;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace FiBuModul
{
	#region public abstract class KontoBase

	/// <summary>
	/// Die abstrakte Klasse für die Klasse Konto.
	/// Sie enthält die Variablen für Umsätze Saldi und Saldi im Vorjahr.
	/// Ausserdem werden hier Methoden definiert die Client- wie Server-seitig benötigt werden.
	/// </summary>
	public abstract class KontoBase1
	{
		#region Felder

		/// <summary>
		/// Base is the value last loaded or saved, and Diff is the change not yet saved; each
		/// public property returns their sum.
		/// </summary>
		protected decimal umsatzSollAktPeriodeBase;
		protected decimal umsatzSollAktPeriodeDiff;
		protected decimal umsatzHabenAktPeriodeBase;
		protected decimal umsatzHabenAktPeriodeDiff;
		protected decimal umsatzSollFolgePeriodeBase;
		protected decimal umsatzSollFolgePeriodeDiff;
		protected decimal umsatzHabenFolgePeriodeBase;
		protected decimal umsatzHabenFolgePeriodeDiff;
		protected decimal umsatzSollVorPeriodeBase;
		protected decimal umsatzSollVorPeriodeDiff;
		protected decimal umsatzHabenVorPeriodeBase;
		protected decimal umsatzHabenVorPeriodeDiff;
		protected decimal umsatzSollJahrBase;
		protected decimal umsatzSollJahrDiff;
		protected decimal umsatzHabenJahrBase;
		protected decimal umsatzHabenJahrDiff;
		protected decimal umsatzSollVorJahrBase;
		protected decimal umsatzSollVorJahrDiff;
		protected decimal umsatzHabenVorJahrBase;
		protected decimal umsatzHabenVorJahrDiff;
		protected decimal umsatzSollLMVorJahrBase;
		protected decimal umsatzSollLMVorJahrDiff;
		protected decimal umsatzHabenLMVorJahrBase;
		protected decimal umsatzHabenLMVorJahrDiff;
		/// <summary>
		/// Saldo2VorJahr has no column in Load or PreSave, so its base changes only when PostSave
		/// adds the difference.
		/// </summary>
		protected decimal saldo2VorJahrBase;
		protected decimal saldo2VorJahrDiff;
		#endregion

		/// <summary>
		/// Reads twelve turnover columns by name. ResetDiff then drops any difference from before
		/// the reload, so each property equals the stored value.
		/// </summary>
		protected virtual void Load(IDataReaderEx reader)
		{
			umsatzSollVorPeriodeBase = reader.GetDecimal("fpUmsatzSollVorPeriode");
			umsatzHabenVorPeriodeBase = reader.GetDecimal("fpUmsatzHabenVorPeriode");
			umsatzSollAktPeriodeBase = reader.GetDecimal("fpUmsatzSollAktPeriode");
			umsatzHabenAktPeriodeBase = reader.GetDecimal("fpUmsatzHabenAktPeriode");
			umsatzSollFolgePeriodeBase = reader.GetDecimal("fpUmsatzSollFolgePeriode");
			umsatzHabenFolgePeriodeBase = reader.GetDecimal("fpUmsatzHabenFolgePeriode");
			umsatzSollJahrBase = reader.GetDecimal("fpUmsatzSollJahr");
			umsatzHabenJahrBase = reader.GetDecimal("fpUmsatzHabenJahr");
			umsatzSollVorJahrBase = reader.GetDecimal("fpUmsatzSollVorJahr");
			umsatzHabenVorJahrBase = reader.GetDecimal("fpUmsatzHabenVorJahr");
			umsatzSollLMVorJahrBase = reader.GetDecimal("fpUmsatzSollLMVorJahr");
			umsatzHabenLMVorJahrBase = reader.GetDecimal("fpUmsatzHabenLMVorJahr");
			ResetDiff();
		}

		
		/// <summary>
		/// Each assignment adds the difference to the stored column instead of overwriting it.
		/// Example: base 100 set to 130 gives a difference of 30. That appends
		/// "fpUmsatzSollJahr=fpUmsatzSollJahr+" followed by 30 as DbTools.ValueToDBValue formats
		/// it. A difference of 0 appends nothing, so an unchanged account adds no text.
		/// </summary>
		protected virtual void PreSave(ref StringBuilder sb)
		{
			// Each fragment starts a new line and ends with a comma, so the caller must handle the
			// comma after the last assignment.
			string format = "\r\n {0}={0}+{1},";

			if (umsatzHabenVorPeriodeDiff != 0)
				sb.AppendFormat(format, "fpUmsatzHabenVorPeriode", DbTools.ValueToDBValue(umsatzHabenVorPeriodeDiff));

			if (umsatzSollVorPeriodeDiff != 0)
				sb.AppendFormat(format, "fpUmsatzSollVorPeriode", DbTools.ValueToDBValue(umsatzSollVorPeriodeDiff));

			if (umsatzHabenAktPeriodeDiff != 0)
				sb.AppendFormat(format, "fpUmsatzHabenAktPeriode", DbTools.ValueToDBValue(umsatzHabenAktPeriodeDiff));

			if (umsatzSollAktPeriodeDiff != 0)
				sb.AppendFormat(format, "fpUmsatzSollAktPeriode", DbTools.ValueToDBValue(umsatzSollAktPeriodeDiff));

			if (umsatzHabenFolgePeriodeDiff != 0)
				sb.AppendFormat(format, "fpUmsatzHabenFolgePeriode", DbTools.ValueToDBValue(umsatzHabenFolgePeriodeDiff));

			if (umsatzSollFolgePeriodeDiff != 0)
				sb.AppendFormat(format, "fpUmsatzSollFolgePeriode", DbTools.ValueToDBValue(umsatzSollFolgePeriodeDiff));

			if (umsatzHabenJahrDiff != 0)
				sb.AppendFormat(format, "fpUmsatzHabenJahr", DbTools.ValueToDBValue(umsatzHabenJahrDiff));

			if (umsatzSollJahrDiff != 0)
				sb.AppendFormat(format, "fpUmsatzSollJahr", DbTools.ValueToDBValue(umsatzSollJahrDiff));

			if (umsatzHabenVorJahrDiff != 0)
				sb.AppendFormat(format, "fpUmsatzHabenVorJahr", DbTools.ValueToDBValue(umsatzHabenVorJahrDiff));

			if (umsatzSollVorJahrDiff != 0)
				sb.AppendFormat(format, "fpUmsatzSollVorJahr", DbTools.ValueToDBValue(umsatzSollVorJahrDiff));

			if (umsatzHabenLMVorJahrDiff != 0)
				sb.AppendFormat(format, "fpUmsatzHabenLMVorJahr", DbTools.ValueToDBValue(umsatzHabenLMVorJahrDiff));
			if (umsatzSollLMVorJahrDiff != 0)
				sb.AppendFormat(format, "fpUmsatzSollLMVorJahr", DbTools.ValueToDBValue(umsatzSollLMVorJahrDiff));
		}

		/// <summary>
		/// The property values stay the same; only the split moves, for example base 100 and
		/// difference 30 become base 130 and difference 0. A second PreSave after this adds nothing
		/// until a setter runs again.
		/// </summary>
		protected virtual void PostSave()
		{
			umsatzSollAktPeriodeBase += umsatzSollAktPeriodeDiff;
			umsatzHabenAktPeriodeBase += umsatzHabenAktPeriodeDiff;
			umsatzSollFolgePeriodeBase += umsatzSollFolgePeriodeDiff;
			umsatzHabenFolgePeriodeBase += umsatzHabenFolgePeriodeDiff;
			umsatzSollVorPeriodeBase += umsatzSollVorPeriodeDiff;
			umsatzHabenVorPeriodeBase += umsatzHabenVorPeriodeDiff;
			umsatzSollJahrBase += umsatzSollJahrDiff;
			umsatzHabenJahrBase += umsatzHabenJahrDiff;
			umsatzSollVorJahrBase += umsatzSollVorJahrDiff;
			umsatzHabenVorJahrBase += umsatzHabenVorJahrDiff;					
			umsatzSollLMVorJahrBase += umsatzSollLMVorJahrDiff;			
			umsatzHabenLMVorJahrBase += umsatzHabenLMVorJahrDiff;
			saldo2VorJahrBase += saldo2VorJahrDiff;
			ResetDiff();
		}

		/// <summary>
		/// Sets all thirteen differences to zero, the twelve turnovers and the Saldo2VorJahr one.
		/// </summary>
		private void ResetDiff()
		{
			umsatzSollAktPeriodeDiff = 0;
			umsatzHabenAktPeriodeDiff = 0;
			umsatzSollFolgePeriodeDiff = 0;
			umsatzHabenFolgePeriodeDiff = 0;
			umsatzSollVorPeriodeDiff = 0;
			umsatzHabenVorPeriodeDiff = 0;
			umsatzSollJahrDiff = 0;
			umsatzHabenJahrDiff = 0;
			umsatzSollVorJahrDiff = 0;
			umsatzHabenVorJahrDiff = 0;			
			umsatzSollLMVorJahrDiff = 0;
			umsatzHabenLMVorJahrDiff = 0;			
			saldo2VorJahrDiff = 0;
		}
		
		#region public decimal Saldo2VorJahr
		/// <summary>
		/// Gib den Saldo2 des Vorjahres zurück
		/// </summary>
		public decimal Saldo2VorJahr
		{
			get
			{
				return saldo2VorJahrBase + saldo2VorJahrDiff;
			}
			protected set
			{
				// Only the change is stored: setting 250 on a base of 200 gives a difference of
				// 50, and setting 200 again gives 0.
				saldo2VorJahrDiff = value - saldo2VorJahrBase;
			}
		}
		#endregion
	
		#region public decimal UmsatzHabenVorJahr
		/// <summary>
		/// Haben-Seitige Umsätze des Vorjahres im Geschäftsjahr
		/// </summary>
		public decimal UmsatzHabenVorJahr
		{
			get
			{
				return umsatzHabenVorJahrBase + umsatzHabenVorJahrDiff;
			}
			protected set
			{
				// A later set replaces the earlier difference rather than adding to it, because it
				// is always measured from the base.
				umsatzHabenVorJahrDiff = value - umsatzHabenVorJahrBase;
			}
		}
		#endregion
	
		#region public decimal UmsatzSollVorJahr
		/// <summary>
		/// Soll-Seitige Umsätze des Vorjahres im Geschäftsjahr
		/// </summary>
		public decimal UmsatzSollVorJahr
		{
			get
			{
				return umsatzSollVorJahrBase + umsatzSollVorJahrDiff;
			}
			protected set
			{
				umsatzSollVorJahrDiff = value - umsatzSollVorJahrBase;
			}
		}
		#endregion
		
		#region public decimal UmsatzSollLMVorJahr
		/// <summary>
		/// Soll-Seitige Umsätze des Vorjahres im letzen Monat der Buchungsstelle im Vorjahr
		/// </summary>
		public decimal UmsatzSollLMVorJahr
		{
			get
			{
				return umsatzSollLMVorJahrBase + umsatzSollLMVorJahrDiff;
			}
			protected set
			{
				// Setting the value the base already holds makes the difference 0, which PreSave
				// skips.
				umsatzSollLMVorJahrDiff = value - umsatzSollLMVorJahrBase;
			}
		}
		#endregion

		#region public decimal UmsatzHabenLMVorJahr
		/// <summary>
		/// Haben-Seitige Umsätze des Vorjahres im letzen Monat der Buchungsstelle im Vorjahr
		/// </summary>
		public decimal UmsatzHabenLMVorJahr
		{
			get
			{
				return umsatzHabenLMVorJahrBase + umsatzHabenLMVorJahrDiff;
			}
			protected set
			{
				umsatzHabenLMVorJahrDiff = value - umsatzHabenLMVorJahrBase;
			}
		}
		#endregion

		#region public decimal UmsatzHabenJahr
		/// <summary>
		/// Haben-Seitige Gesamtumsätze des Geschäftsjahres zurück
		/// </summary>
		public decimal UmsatzHabenJahr
		{
			get
			{
				return umsatzHabenJahrBase + umsatzHabenJahrDiff;
			}
			protected set
			{
				// The setter is protected, so only derived classes can change this total.
				umsatzHabenJahrDiff = value - umsatzHabenJahrBase;
			}
		}
		#endregion

		#region public decimal UmsatzSollJahr
		/// <summary>
		/// Soll-Seitige Gesamtumsätze des Geschäftsjahres
		/// </summary>
		public decimal UmsatzSollJahr
		{
			get
			{
				return umsatzSollJahrBase + umsatzSollJahrDiff;
			}
			protected set
			{
				umsatzSollJahrDiff = value - umsatzSollJahrBase;
			}
		}
		#endregion

		#region public decimal UmsatzSollAktPeriode
		/// <summary>
		/// Soll-Seitige Gesamtumsätze der aktuellen Buchungsstelle
		/// </summary>
		public decimal UmsatzSollAktPeriode
		{
			get
			{
				return umsatzSollAktPeriodeBase + umsatzSollAktPeriodeDiff;
			}
			protected set
			{
				// Reading the property right after setting it returns exactly the value that was
				// set.
				umsatzSollAktPeriodeDiff = value - umsatzSollAktPeriodeBase;
			}
		}
		#endregion
		#region public decimal UmsatzHabenAktPeriode
		/// <summary>
		/// Haben-Seitige Gesamtumsätze der aktuellen Buchungsstelle
		/// </summary>
		public decimal UmsatzHabenAktPeriode
		{
			get
			{
				return umsatzHabenAktPeriodeBase + umsatzHabenAktPeriodeDiff;
			}
			protected set
			{
				umsatzHabenAktPeriodeDiff = value - umsatzHabenAktPeriodeBase;
			}
		}
		#endregion

		#region public decimal UmsatzSollFolgePeriode
		/// <summary>
		/// Soll-Seitige Gesamtumsätze der Folgebuchungsstelle
		/// </summary>
		public decimal UmsatzSollFolgePeriode
		{
			get
			{
				return umsatzSollFolgePeriodeBase + umsatzSollFolgePeriodeDiff;
			}
			protected set
			{
				// The base stays fixed until PostSave runs, however often the value is set.
				umsatzSollFolgePeriodeDiff = value - umsatzSollFolgePeriodeBase;
			}
		}
		#endregion
		#region public decimal UmsatzHabenFolgePeriode
		/// <summary>
		/// Haben-Seitige Gesamtumsätze der Folgebuchungsstelle
		/// </summary>
		public decimal UmsatzHabenFolgePeriode
		{
			get
			{
				return umsatzHabenFolgePeriodeBase + umsatzHabenFolgePeriodeDiff;
			}
			protected set
			{
				umsatzHabenFolgePeriodeDiff = value - umsatzHabenFolgePeriodeBase;
			}
		}
		#endregion

		#region public decimal UmsatzSollVorPeriode
		/// <summary>
		/// Soll-Seitige Gesamtumsätze der Vorbuchungsstelle
		/// </summary>
		public decimal UmsatzSollVorPeriode
		{
			get
			{
				return umsatzSollVorPeriodeBase + umsatzSollVorPeriodeDiff;
			}
			protected set
			{
				umsatzSollVorPeriodeDiff = value - umsatzSollVorPeriodeBase;
			}
		}
		#endregion
		#region public decimal UmsatzHabenVorPeriode
		/// <summary>
		/// Haben-Seitige Gesamtumsätze der Vorbuchungsstelle
		/// </summary>
		public decimal UmsatzHabenVorPeriode
		{
			get
			{
				return umsatzHabenVorPeriodeBase + umsatzHabenVorPeriodeDiff;
			}
			protected set
			{
				// The difference written here is the first one PreSave checks when it builds its
				// assignments.
				umsatzHabenVorPeriodeDiff = value - umsatzHabenVorPeriodeBase;
			}
		}
		#endregion

	}
	#endregion
}
