using System;
using System.Collections;

using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// The position's members no piece of the first commit holds: locking and the plain
	/// save of IDatensatz, written as the order itself does them.
	/// </summary>
	public partial class FertigungsauftragPosition
	{
		/// <summary>
		/// Locks the position for this user; a lock held by another user becomes an
		/// ApplicationException naming that user, as with the order.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if (rowVersionInfo == null)
				{
					rowVersionInfo = CreateDataRowLocker();
				}
				return rowVersionInfo.QueryEditmode();
			}
			catch (EditmodeFailedException ex)
			{
				throw new ApplicationException(
					Sprachtools.Translate("Die Position kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird!", ex.User.VollName));
			}
		}

		/// <summary>Releases the lock.</summary>
		public void LeaveEditmode()
		{
			if (rowVersionInfo != null)
			{
				rowVersionInfo.LeaveEditmode();
			}
		}

		/// <summary>Saves the position under its order.</summary>
		public void Save()
		{
			Save(this.AuftragID, false);
		}

		/// <summary>
		/// This position and all its sub-positions, depth first (the operations, their materials
		/// and resources, and the technology positions with theirs).
		/// </summary>
		public ArrayList GetPositionen()
		{
			ArrayList liste = new ArrayList();
			SammlePositionen(liste, false);
			return liste;
		}

		/// <summary>The positions of GetPositionen whose type is one of the given PositionsTyp.</summary>
		public ArrayList GetPositionen(ArrayList typen)
		{
			ArrayList liste = new ArrayList();
			foreach (FertigungsauftragPosition fap in GetPositionen())
			{
				if (typen == null || typen.Contains(fap.Typ))
				{
					liste.Add(fap);
				}
			}
			return liste;
		}

		/// <summary>GetPositionen with the deleted (hidden) sub-positions too.</summary>
		public ArrayList GetPositionenInclGelöschte()
		{
			ArrayList liste = new ArrayList();
			SammlePositionen(liste, true);
			return liste;
		}

		private void SammlePositionen(ArrayList liste, bool gelöschte)
		{
			liste.Add(this);
			if (UnterPositionen != null)
			{
				foreach (FertigungsauftragPosition fap in UnterPositionen)
				{
					fap.SammlePositionen(liste, gelöschte);
				}
			}
			if (gelöschte && VerdeckteUnterPositionen != null)
			{
				foreach (FertigungsauftragPosition fap in VerdeckteUnterPositionen)
				{
					fap.SammlePositionen(liste, gelöschte);
				}
			}
		}

		/// <summary>
		/// Puts finished goods of the order into stock on the position's storage place: a carried
		/// out storing entry (not a withdrawal), the stock of the place raised by the quantity in
		/// the article's sales unit, and with a serial or batch number a stock item tied to this
		/// position.
		/// </summary>
		public void ProduktEinlagern(WertEinheit menge, string serienNr, string chargenNr)
		{
			Einbuchen(menge, serienNr, chargenNr, "");
		}

		/// <summary>Returns material to stock on the position's storage place (with its remnant number).</summary>
		public void Materialrückgabe(WertEinheit menge, string reststücknummer)
		{
			Einbuchen(menge, "", "", reststücknummer);
		}

		/// <summary>The position's number and name, as the lists show an operation.</summary>
		public override string ToString()
		{
			return PositionsNummerText + " " + Bezeichnung;
		}

		/// <summary>Whether material has been withdrawn for this position.</summary>
		public bool MaterialEntnommen()
		{
			return Entnahme != null && Entnahme.Wert != 0;
		}

		private void Einbuchen(WertEinheit menge, string serienNr, string chargenNr, string reststücknummer)
		{
			if (menge == null || menge.Wert == 0)
			{
				return;
			}
			if (Lagerplatz == null)
			{
				DefaultLagerbereichÜbernehmen();
			}
			if (Lagerplatz == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Für die Position {0} ist kein Lagerplatz festgelegt.", PositionsNummer));
			}
			Lagerverwaltung.EntnahmeEinlagerungZuo zuo = new Lagerverwaltung.EntnahmeEinlagerungZuo(this, AuftragID, Lagerplatz.ID, menge);
			zuo.IstEntnahme = false;
			zuo.Serial = serienNr ?? "";
			zuo.Charge = chargenNr ?? "";
			zuo.Reststücknummer = reststücknummer ?? "";
			zuo.Eintrag = new FenvitoDate(User.Current.Datenbankverbindung.GetDateTime());
			zuo.WurdeDurchgeführt = true;
			zuo.Save();

			decimal vkMenge = menge.Wert;
			if (WaWiArtikel != null && WaWiArtikel.BasisArtikel != null)
			{
				vkMenge = WaWiArtikel.BasisArtikel.PpsEinheitZuVkEinheit(WaWiArtikel.BasisArtikel.PPSEinheit == null ? menge.Wert : menge.ConvertTo(WaWiArtikel.BasisArtikel.PPSEinheit, true).Wert);
			}
			User.Current.Datenbankverbindung.nonquery("UPDATE lagerplatz SET fpMenge = fpMenge + @m WHERE LagerplatzID = @p",
				new Parameter("m", vkMenge), new Parameter("p", Lagerplatz.ID));

			if (!string.IsNullOrEmpty(serienNr) || !string.IsNullOrEmpty(chargenNr))
			{
				LagerModul.LagerEinzelobjekt leo = new LagerModul.LagerEinzelobjekt();
				leo.VariantenID = WaWiArtikel == null ? 0 : WaWiArtikel.VariantenID;
				leo.FertigungsauftragpositionID = ID;
				leo.Serial = serienNr ?? "";
				leo.Charge = chargenNr ?? "";
				leo.Menge = menge.Wert;
				leo.Save();
			}

			Eingelagert = Eingelagert == null ? new WertEinheit(menge) : Eingelagert + menge;
			SetModified();
		}

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(User.Current, "Fertigungsauftragsposition", "PositionID", ID);
		}

		private DataRowLocker CreateDataRowLocker(ulong versionHash)
		{
			return new DataRowLocker(User.Current, "Fertigungsauftragsposition", "PositionID", ID, versionHash);
		}
	}
}
