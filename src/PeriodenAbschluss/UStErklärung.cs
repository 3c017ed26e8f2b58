/*
 * Builds the yearly VAT return from Elster position entries and records it as a yearly record in
 * the ustva table. The constructor loads one ElsterPosition per 'USt2A' row of the given year, in
 * Zeile/Feld order, into UStEListPos. It then runs the calculation method for that year, which
 * fills derived totals from other positions' Umsatz strings in the same list. Save runs separately
 * and does not read the position list. Inside one transaction it deletes any yearly record already
 * stored for Jahr and inserts a fresh header row, whose key ID then returns.
 */
using System;
using System.Collections;
using System.Data;
using Benutzerverwaltung;
using FiBuModul;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PeriodenAbschluss
{

	/// <summary>
	/// Summary description for UStErklärung.
	/// </summary>
	public  class UStErklärung
	{
		private DB_Connection dbConn;
		private User user;
		/// <summary>
		/// Holds 1 until Save replaces it with the key of the inserted ustva row, so ID reads 1 on
		/// an unsaved instance.
		/// </summary>
		private int UStVAID = 1;
		private bool isnew;
		
		public decimal UStZahllast;
		public decimal AnlageUR13;
		public decimal AnlageUR20;
		public decimal AnlageUR30;
		public decimal VerbleibenderBetrag;
		public decimal Umsatzsteuer;
		public decimal VerbleibendeUmsatzsteuer;
		public decimal Zwischensumme;

		/// <summary>
		/// Filled by the constructor with ElsterPosition objects in Zeile/Feld order. The year
		/// calculations read and overwrite their Umsatz strings in place.
		/// </summary>
		public IList UStEListPos = new ArrayList();
		public int Jahr;
		public bool Berichtigt;

		public int ID { get { return UStVAID; } }

		public FenvitoDate DatumVon1;
		public FenvitoDate DatumVon2;
		public FenvitoDate DatumBis1;
		public FenvitoDate DatumBis2;

        public bool is371;
        public bool isVeräußerung;
        public bool isLieferung;
        public bool isÜbergang;
        public bool isVermietung;
        public bool isÄnderung;
        public bool isSonstiges;
        public bool isAnlageUR;
        public string Sonstiges;

        public bool BerichtigteGemeldet;
        public bool Gemeldet;
		public UStVoranmeldungArt Typ;

        /// <summary>
        /// Set to true at the end of the constructor; the shown Save leaves it unchanged.
        /// </summary>
        public bool IsNew { get { return isnew; } set { isnew = value; } }

		public UStErklärung(User user,int jahr)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			
			Jahr = jahr;
			Typ = UStVoranmeldungArt.Jährliche;
			Jahr = jahr;

            // The Elster rows are ordered by Zeile and Feld, and that order is the order in which
            // the year calculation visits the positions.
            string SQL = "SELECT * FROM elsternummern WHERE Jahr="+ jahr +" AND Vordruck='USt2A' ORDER BY Zeile, Feld";

            using (IDataReaderEx rdEster = dbConn.getResultReaderEx(SQL))
            {
                while (rdEster.Read())
                {
                    ElsterPosition ElsterPos = new ElsterPosition(user, rdEster.GetInt32("Zuordnungsnummer"), jahr);
                    this.UStEListPos.Add(ElsterPos);
                }
            }
		
			// Years other than 2003, 2004 and 2005 get no calculation, so their positions keep the
			// values they were loaded with. The 2003 method has an empty body.
			if(jahr == 2003)
			{
				this.AusrechnenUStE_2003();
			}
			else if(jahr == 2004)
			{
				this.AusrechnenUStE_2004();
			}
			else if(jahr == 2005)
			{
				this.AusrechnenUStE_2005();
			}
			isnew = true;
		}

		public void Save()
		{
			try
			{
				// The delete and the insert share this transaction, so a failure in either rolls
				// back both and leaves the previous yearly record in place.
				dbConn.BeginTransaction();

				//1. ist bereits ein Datensatz vorhanden, dann löschen
				string VAID = dbConn.gettext("SELECT UstVAID FROM ustva WHERE Jahr=" + Jahr + " AND eTyp=" + (int)UStVoranmeldungArt.Jährliche);
				// gettext yields null when no yearly record exists for Jahr; in that case only the
				// insert runs.
				if(VAID != null)
				{
					UStVoranmeldung USTVA = new UStVoranmeldung(user,int.Parse(VAID));
					USTVA.Delete();
				}
				// The header row stores zero for fpUmsatzZahllast and Periode, the database's
				// current date, and false for the three flags. The returned key becomes ID.
				this.UStVAID = dbConn.InsertValues_ID("ustva",
					new Parameter("fpUStZahllast", 0),
					new Parameter("dateDatum", dbConn.GetDate()),
					new Parameter("Periode", 0),
					new Parameter("Jahr", Jahr),
					new Parameter("eTyp", UStVoranmeldungArt.Jährliche),
					new Parameter("bBerichtigt", false),
                    new Parameter("bWiderrufEinzugerm", false),
                    new Parameter("bVerrechngErstattgsbetrag", false));

				dbConn.Commit();
			}
		
			catch(System.Exception)
			{
				dbConn.Rollback();
				// The bare throw rethrows the original exception with its stack trace after the
				// rollback.
				throw;
			}
		}

        /// <summary>
        /// Makes one pass over UStEListPos. Each position whose ID matches a derived total gets
        /// that total recomputed from the other positions. A total that reads another total, such
        /// as 3009201 from 3006001, sees the computed value only if its source appears earlier in
        /// the list; otherwise it reads the loaded value.
        /// </summary>
        public void AusrechnenUStE_2005()
        {
            foreach (ElsterPosition ustp in this.UStEListPos)
            {
                // Positions with an empty Umsatz are skipped. Non-empty ones go through
                // decimal.Parse with the current culture, so a string that does not parse throws
                // out of the calculation.
                decimal dSumUSt = 0;
                if (ustp.ID == 3006001)
                {
                    dSumUSt = 0;
                    foreach (ElsterPosition Pos in this.UStEListPos)
                    {
                        if (Pos.Umsatz != "")
                        {
                            // Every list entry whose ID is in this set adds its Umsatz once, for
                            // example 100 and 250 give 350.
                            if (Pos.ID == 3003302 || Pos.ID == 3003404 || Pos.ID == 3003504 || Pos.ID == 3003704 || Pos.ID == 3003804 ||
                                 Pos.ID == 3004402 || Pos.ID == 3005002 || Pos.ID == 3005302 || Pos.ID == 3005502 || Pos.ID == 3005502)
                            {
                                dSumUSt += decimal.Parse(Pos.Umsatz);
                            }
                        }
                    }
                    // The decimal total is turned back into a string through ConvertWert before it
                    // is stored. UstPositionID is then set to 1 on every derived position.
                    ustp.Umsatz = ustp.ConvertWert(dSumUSt.ToString());
                    ustp.UstPositionID = 1;
                }
                if (ustp.ID == 3006901)
                {
                    dSumUSt = 0;
                    foreach (ElsterPosition Pos in this.UStEListPos)
                    {
                        if (Pos.Umsatz != "")
                        {
                            if (Pos.ID == 3006201 || Pos.ID == 3006301 || Pos.ID == 3006401 || Pos.ID == 3006503 || Pos.ID == 3006502 ||
                                Pos.ID == 3006501 || Pos.ID == 3006601 || Pos.ID == 3006701 || Pos.ID == 3006801)
                            {
                                dSumUSt += decimal.Parse(Pos.Umsatz);
                            }
                        }
                    }
                    ustp.Umsatz = ustp.ConvertWert(dSumUSt.ToString());
                    ustp.UstPositionID = 1;
                }
                if (ustp.ID == 3009201)
                {
                    dSumUSt = 0;
                    foreach (ElsterPosition Pos in this.UStEListPos)
                    {
                        if (Pos.Umsatz != "")
                        {
                            // Copies the source's Umsatz string unchanged, without ConvertWert. If
                            // the source is empty, the target keeps its own loaded value.
                            if (Pos.ID == 3006001)
                            {
                                ustp.Umsatz = Pos.Umsatz;
                            }
                        }
                    }
                    ustp.UstPositionID = 1;
                }
                if (ustp.ID == 3009801)
                {
                    dSumUSt = 0;
                    foreach (ElsterPosition Pos in this.UStEListPos)
                    {
                        if (Pos.Umsatz != "")
                        {
                            if (Pos.ID == 3009201 || Pos.ID == 3009401 || Pos.ID == 3009501 || Pos.ID == 3009502 ||
                                Pos.ID == 3009602 || Pos.ID == 3009701)
                            {
                                dSumUSt += decimal.Parse(Pos.Umsatz);
                            }
                        }
                    }
                    ustp.Umsatz = ustp.ConvertWert(dSumUSt.ToString());
                    ustp.UstPositionID = 1;
                }
                if (ustp.ID == 3009901)
                {
                    dSumUSt = 0;
                    foreach (ElsterPosition Pos in this.UStEListPos)
                    {
                        if (Pos.Umsatz != "")
                        {
                            if (Pos.ID == 3006901)
                            {
                                ustp.Umsatz = Pos.Umsatz;
                            }
                        }
                    }
                    ustp.UstPositionID = 1;
                }
                if (ustp.ID == 3010201)
                {
                    dSumUSt = 0;
                    foreach (ElsterPosition Pos in this.UStEListPos)
                    {
                        if (Pos.Umsatz != "")
                        {
                            // Adds the two derived totals 3009801 and 3009901 to 3010001, so it
                            // depends on both appearing earlier in the list.
                            if (Pos.ID == 3009801 || Pos.ID == 3009901 || Pos.ID == 3010001)
                            {
                                dSumUSt += decimal.Parse(Pos.Umsatz);
                            }
                        }
                    }
                    ustp.Umsatz = ustp.ConvertWert(dSumUSt.ToString());
                    ustp.UstPositionID = 1;
                }
                if (ustp.ID == 3010601)
                {
                    dSumUSt = 0;
                    foreach (ElsterPosition Pos in this.UStEListPos)
                    {
                        if (Pos.Umsatz != "")
                        {
                            if (Pos.ID == 3010201 || Pos.ID == 3010401 || Pos.ID == 3010501)
                            {
                                dSumUSt += decimal.Parse(Pos.Umsatz);
                            }
                        }
                    }
                    ustp.Umsatz = ustp.ConvertWert(dSumUSt.ToString());
                    ustp.UstPositionID = 1;
                }
                if (ustp.ID == 3011101)
                {
                    dSumUSt = 0;
                    foreach (ElsterPosition Pos in this.UStEListPos)
                    {
                        if (Pos.Umsatz != "")
                        {
                            // Forms a difference: 3010601 minus 3011001, for example 500 − 120 =
                            // 380. An empty subtrahend counts as 0.
                            if (Pos.ID == 3010601)
                            {
                                dSumUSt += decimal.Parse(Pos.Umsatz);
                            }
                            if (Pos.ID == 3011001)
                            {
                                dSumUSt -= decimal.Parse(Pos.Umsatz);
                            }
                        }
                    }
                    ustp.Umsatz = ustp.ConvertWert(dSumUSt.ToString());
                    ustp.UstPositionID = 1;
                }
                if (ustp.ID == 3011401)
                {
                    dSumUSt = 0;
                    foreach (ElsterPosition Pos in this.UStEListPos)
                    {
                        if (Pos.Umsatz != "")
                        {
                            // Same difference pattern one step further: the just-derived 3011101
                            // minus 3011301.
                            if (Pos.ID == 3011101)
                            {
                                dSumUSt += decimal.Parse(Pos.Umsatz);
                            }
                            if (Pos.ID == 3011301)
                            {
                                dSumUSt -= decimal.Parse(Pos.Umsatz);
                            }
                        }
                    }
                    ustp.Umsatz = ustp.ConvertWert(dSumUSt.ToString());
                    ustp.UstPositionID = 1;
                }
            }
        }

        /// <summary>
        /// Same sequence of derived totals and position IDs as the 2005 calculation, with the same
        /// dependence on list order.
        /// </summary>
        public void AusrechnenUStE_2004()
		{
			foreach(ElsterPosition ustp in this.UStEListPos)
			{
				decimal dSumUSt = 0;
				if(ustp.ID == 3006001)
				{
					dSumUSt = 0;
					foreach(ElsterPosition Pos in this.UStEListPos)
					{
						if(Pos.Umsatz != "")
						{
							if(Pos.ID == 3003302 || Pos.ID == 3003404 || Pos.ID == 3003504 || Pos.ID == 3003704 || Pos.ID == 3003804 ||
								Pos.ID == 3004402 || Pos.ID == 3005002 || Pos.ID == 3005302 || Pos.ID == 3005502 || Pos.ID == 3005502)
							{
								dSumUSt += decimal.Parse(Pos.Umsatz);
							}
						}
					}
					ustp.Umsatz	= ustp.ConvertWert(dSumUSt.ToString());
					ustp.UstPositionID = 1;
				}
				if(ustp.ID == 3006901)
				{
					dSumUSt = 0;
					foreach(ElsterPosition Pos in this.UStEListPos)
					{
						if(Pos.Umsatz != "")
						{
							if(Pos.ID == 3006201 || Pos.ID == 3006301 || Pos.ID == 3006401 || Pos.ID == 3006503 || Pos.ID == 3006502 ||
								Pos.ID == 3006501 || Pos.ID == 3006601 || Pos.ID == 3006701 || Pos.ID == 3006801)
							{
								dSumUSt += decimal.Parse(Pos.Umsatz);
							}
						}
					}
					ustp.Umsatz	= ustp.ConvertWert(dSumUSt.ToString());
					ustp.UstPositionID = 1;
				}
				if(ustp.ID == 3009201)
				{
					dSumUSt = 0;
					foreach(ElsterPosition Pos in this.UStEListPos)
					{
						if(Pos.Umsatz != "")
						{
							if(Pos.ID == 3006001)
							{
								ustp.Umsatz	= Pos.Umsatz;
							}
						}
					}
					ustp.UstPositionID = 1;
				}
				if(ustp.ID == 3009801)
				{
					dSumUSt = 0;
					foreach(ElsterPosition Pos in this.UStEListPos)
					{
						if(Pos.Umsatz != "")
						{
							if(Pos.ID == 3009201 || Pos.ID == 3009401 || Pos.ID == 3009501 || Pos.ID == 3009502 ||
								Pos.ID == 3009602 || Pos.ID == 3009701)
							{
								dSumUSt += decimal.Parse(Pos.Umsatz);
							}
						}
					}
					ustp.Umsatz	= ustp.ConvertWert(dSumUSt.ToString());
					ustp.UstPositionID = 1;
				}
				if(ustp.ID == 3009901)
				{
					dSumUSt = 0;
					foreach(ElsterPosition Pos in this.UStEListPos)
					{
						if(Pos.Umsatz != "")
						{
							if(Pos.ID == 3006901)
							{
								ustp.Umsatz	= Pos.Umsatz;
							}
						}
					}
					ustp.UstPositionID = 1;
				}
				if(ustp.ID == 3010201)
				{
					dSumUSt = 0;
					foreach(ElsterPosition Pos in this.UStEListPos)
					{
						if(Pos.Umsatz != "")
						{
							if(Pos.ID == 3009801 || Pos.ID == 3009901 || Pos.ID == 3010001)
							{
								dSumUSt += decimal.Parse(Pos.Umsatz);
							}
						}
					}
					ustp.Umsatz	= ustp.ConvertWert(dSumUSt.ToString());
					ustp.UstPositionID = 1;
				}
				if(ustp.ID == 3010601)
				{
					dSumUSt = 0;
					foreach(ElsterPosition Pos in this.UStEListPos)
					{
						if(Pos.Umsatz != "")
						{
							if(Pos.ID == 3010201 || Pos.ID == 3010401 || Pos.ID == 3010501)
							{
								dSumUSt += decimal.Parse(Pos.Umsatz);
							}
						}
					}
					ustp.Umsatz	= ustp.ConvertWert(dSumUSt.ToString());
					ustp.UstPositionID = 1;
				}
				if(ustp.ID == 3011101)
				{
					dSumUSt = 0;
					foreach(ElsterPosition Pos in this.UStEListPos)
					{
						if(Pos.Umsatz != "")
						{
							if(Pos.ID == 3010601)
							{
								dSumUSt += decimal.Parse(Pos.Umsatz);
							}
							if(Pos.ID == 3011001)
							{
								dSumUSt -= decimal.Parse(Pos.Umsatz);
							}
						}
					}
					ustp.Umsatz	= ustp.ConvertWert(dSumUSt.ToString());
					ustp.UstPositionID = 1;
				}
				if(ustp.ID == 3011401)
				{
					dSumUSt = 0;
					foreach(ElsterPosition Pos in this.UStEListPos)
					{
						if(Pos.Umsatz != "")
						{
							if(Pos.ID == 3011101)
							{
								dSumUSt += decimal.Parse(Pos.Umsatz);
							}
							if(Pos.ID == 3011301)
							{
								dSumUSt -= decimal.Parse(Pos.Umsatz);
							}
						}
					}
					ustp.Umsatz	= ustp.ConvertWert(dSumUSt.ToString());
					ustp.UstPositionID = 1;
				}
			}
		}

		/// <summary>
		/// The empty body leaves the 2003 positions exactly as loaded.
		/// </summary>
		public void AusrechnenUStE_2003()
		{
		}
	}
}
