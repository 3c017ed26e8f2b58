/*
 * Keeps one technology-position condition, keyed by TPBedienungID, in step with its data row. The
 * row constructor reads the columns into properties, and WriteData later pushes the properties
 * back into the same row. The copying constructor adds a new row to a BedingungCollection's table,
 * fills it from another condition and saves it before reading the new ID. The condition type
 * decides which values take part: the percentage only for ProzentFertig, and the transfer quantity
 * and maximum transport for every type except Gleichzeitig. SaveUpdateZuordnung bypasses the row
 * and updates two columns through the database connection directly.
 */
namespace PPS.Planung.Technologien {
	using System;

	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;

	/// <summary>
	/// One condition between technology positions. It is held in a FenvitoDataRow and stores itself
	/// in that row's object slot, so the row and the object always point at each other.
	/// </summary>
	public class BedingungPosition {
		#region membervariables
			private	int	id;
			private int	positionID;
			private int	posNr;
			private decimal bedWertProzent;
			private WertEinheit	bedWert;
			private WertEinheit	übergabemenge;
			private WertEinheit	maxTransport;
			private	BedingungsTyp bedTyp;
			private string bezeichnung;
			private	FenvitoDataRow zdr;
			private int aktPositionID;
			private User user = Benutzerverwaltung.User.Current;
			private DB_Connection dbConn = User.Current.Datenbankverbindung;
		#endregion

		#region construtDestruct
			public BedingungPosition() {
			}			

			public BedingungPosition(FenvitoDataRow row) {
				zdr = row;
				// The object is placed in the row's object slot before any column is read, so code
				// holding only the row can reach it.
				zdr[zdr.ObjektIndex] = this;

				ID = row.GetInt32("TPBedienungID");
				PositionID = row.GetInt32("PositionID");
				BedTyp = BedingungsTyp.GetByID(row.GetInt32("eBedienungsTyp"));
				PosNummer = row.GetInt32("PosNummer");
				Bezeichnung = row.GetString("Bezeichnung");

				#region beDingungsTyp = prozentFertig
					// Only ProzentFertig reads a percentage; for other types BedWertProzent keeps
					// its default of 0.
					if (BedTyp  == BedingungsTyp.ProzentFertig)
						BedWertProzent = row.GetDecimal("BedienungWert");
					
					// For Gleichzeitig both quantities stay null, whatever the row holds.
					if (BedTyp != BedingungsTyp.Gleichzeitig) {
						#region Übergabemenge
							// A unit id of 0 counts as no quantity, so Übergabemenge stays null
							// and WriteData leaves those columns alone. Otherwise the value and
							// the unit found by that id are combined into one WertEinheit.
							if (row.GetNullsafeInt("UebergabeMengeWE") != 0)
								Übergabemenge = new WertEinheit(row.GetDecimal("UebergabeMenge"), Einheiten.GetEinheitByID(row.GetNullsafeInt("UebergabeMengeWE")));
						#endregion

						#region MaxTransport
							if (row.GetNullsafeInt("MaxTransportWE") != 0)
								MaxTransport = new WertEinheit(row.GetDecimal("MaxTransport"), Einheiten.GetEinheitByID(row.GetNullsafeInt("MaxTransportWE")));
						#endregion
					}
				#endregion
			}

			public BedingungPosition(BedingungPosition bedPos, BedingungCollection bdColl, int techPosID) {
				// The new row is created in the collection's table and linked to this object
				// before any value is set, as in the row constructor.
				zdr = bdColl.Table.AddDataRow();
				zdr[zdr.ObjektIndex] = this;

				PositionID = bedPos.PositionID;

				BedTyp = bedPos.BedTyp;
				PosNummer = bedPos.PosNummer;
				Bezeichnung = bedPos.Bezeichnung;
				// The copy gets its AktPositionID from techPosID instead of from bedPos; ID is not
				// copied but read back after the save.
				AktPositionID = techPosID;

				#region bedingungstypen
					if (BedTyp == BedingungsTyp.ProzentFertig)
						BedWertProzent = bedPos.BedWertProzent;

					if (BedTyp != BedingungsTyp.Gleichzeitig) {
						// Both are taken from bedPos as they are, null included, and the null
						// checks below then skip the matching columns.
						Übergabemenge = bedPos.Übergabemenge;
						MaxTransport = bedPos.MaxTransport;
					}
				#endregion

				// Same column writes as WriteData, except that AktPositionID is taken straight
				// from techPosID.
				zdr["PositionID"] = PositionID;
				zdr["PosNummer"] = PosNummer;
				zdr["Bezeichnung"] = Bezeichnung;
				zdr["eBedienungstyp"] = BedTyp.ID;
				zdr["AktPositionID"] = techPosID;

				#region bedingungstypen
					if (BedTyp == BedingungsTyp.ProzentFertig)
						zdr["BedienungWert"] = BedWertProzent;

					if (BedTyp != BedingungsTyp.Gleichzeitig) {
						#region Übergabemenge etc.
							if (Übergabemenge != null) {
								zdr["UebergabeMenge"] = Übergabemenge.Wert;
								zdr["UebergabeMengeWE"] = Übergabemenge.AktEinheit.ID;
							}

							if (MaxTransport != null) {
								zdr["MaxTransport"] = MaxTransport.Wert;
								zdr["MaxTransportWE"] = MaxTransport.AktEinheit.ID;
							}
						#endregion
					}
				#endregion

				// The row is saved first, and TPBedienungID is read into ID only afterwards, so ID
				// reflects the saved row.
				bdColl.Table.Update();

				ID = zdr.GetInt32("TPBedienungID");
			}
		#endregion

		#region propertys
			public int AktPositionID {
				get {
					return aktPositionID;
				}
				set {
					aktPositionID = value;
				}
			}

			public int PositionID {
				get {
					return positionID;
				}
				set {
					positionID = value;
				}
			}

			public int ID {
				get {
					return id;
				}
				set {
					id = value;
				}
			}

			public decimal BedWertProzent {
				get {
					return bedWertProzent;
				}
				set {
					bedWertProzent = value;
				}
			}

			public WertEinheit BedWert {
				get {
					return bedWert;
				}
				set {
					bedWert = value;
				}
			}

			public WertEinheit Übergabemenge {
				get {
					return übergabemenge;
				}
				set {
					übergabemenge = value;
				}
			}

			public WertEinheit MaxTransport {
				get {
					return maxTransport;
				}
				set {
					maxTransport = value;
				}
			}

			public BedingungsTyp BedTyp {
				get {
					return bedTyp;
				}
				set {
					bedTyp = value;
				}
			}

			public int PosNummer {
				get {
					return posNr;
				}
				set {
					posNr = value;
				}
			}

			public string Bezeichnung {
				get {
					return bezeichnung;
				}
				set {
					bezeichnung = value;
				}
			}

			/// <summary>
			/// Setting Row swaps the backing row without putting this object into the new row's
			/// object slot, unlike both filling constructors.
			/// </summary>
			public FenvitoDataRow Row {
				get {
					return zdr;
				}
				set {
					zdr = value;
				}
			}
		#endregion

		#region methods
			/// <summary>
			/// Copies the properties into the current row without saving it; ID and BedWert are not
			/// written. A null Übergabemenge or MaxTransport leaves those columns with their
			/// earlier values, and a switch to Gleichzeitig does not clear them either.
			/// </summary>
			public void WriteData() {
				zdr["PositionID"] = PositionID;
				zdr["PosNummer"] = PosNummer;
				zdr["Bezeichnung"] = Bezeichnung;
				zdr["eBedienungstyp"] = BedTyp.ID;
				zdr["AktPositionID"] = AktPositionID;

				if (BedTyp == BedingungsTyp.ProzentFertig)
					zdr["BedienungWert"] = BedWertProzent;
		
				if (BedTyp != BedingungsTyp.Gleichzeitig) {
					#region übergabemenge etc.
						if (Übergabemenge != null) {
							zdr["UebergabeMenge"] = Übergabemenge.Wert;
							zdr["UebergabeMengeWE"] = Übergabemenge.AktEinheit.ID;
						}

						if (MaxTransport != null) {
							zdr["MaxTransport"] = MaxTransport.Wert;
							zdr["MaxTransportWE"] = MaxTransport.AktEinheit.ID;
						}
					#endregion
				}
			}

			/// <summary>
			/// Writes AktPositionID and PositionID for the record whose TPBedienungID equals ID,
			/// independent of the data row, so ID must already be set. Any exception from the call
			/// goes on to the caller.
			/// </summary>
			public void SaveUpdateZuordnung() {
				try {
					User.Current.Datenbankverbindung.nonquery("update techPositionBedienung set AktPositionID =" + AktPositionID + ", PositionID= " + PositionID + " where TPBedienungID =" + ID);
				} catch (Exception ex) {
					throw ex;
				}
			}
			#endregion
		}
	}
