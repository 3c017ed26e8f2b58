/*
 * Gathers raw material price records into the Rohstoffpreis table of an in-memory
 * StammdatenDataSet. It passes them to StammdatenImport.ImportiereRohstoffpreise when Save is
 * called. Each record's values are written by target column index, with numeric text coerced to a
 * parseable form or replaced by "0". The table keeps growing with every record until Delete clears
 * it.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Fenvito.Globalization;

using Import.ImportFactorys.Stammdaten;
using Benutzerimport.Log;
using Benutzerimport.Base;
using Import.DataSetKlassen.Stammdaten;

namespace Benutzerimport.Importklassen
{
	public class RohstoffpreisImport : Basis
	{
		/// <summary>
		/// This holds only the row being filled by the current call; each call creates a fresh one.
		/// </summary>
		Import.DataSetKlassen.Stammdaten.StammdatenDataSet.RohstoffpreisRow rohstoffRow;
		StammdatenDataSet stammDS = new Import.DataSetKlassen.Stammdaten.StammdatenDataSet();

		public RohstoffpreisImport(Profil profil): base(profil,true)
		{
		}

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
            rohstoffRow = stammDS.Rohstoffpreis.NewRohstoffpreisRow();
			try
			{	
				string feldwert;

				foreach( FeldinhaltUndIndex feldinhaltUndIndex in datensatz )
				{
					// Values for target indices past the last column are ignored.
					if ( stammDS.Rohstoffpreis.Columns.Count >= feldinhaltUndIndex.ZielIndex+1 )
					{
                        if (stammDS.Rohstoffpreis.Columns[feldinhaltUndIndex.ZielIndex].DataType.Name == "Decimal")
                        {
                            string feldtext = feldinhaltUndIndex.FeldInhalt.Trim().Replace('.', ',');
                            // Prepending "0" after any minus sign makes empty text "0" and ",5"
                            // become "0,5". Text that still fails to parse becomes "0", so a
                            // decimal column never receives unparseable text.
                            feldwert = (feldtext.Length > 0 && feldtext[0] == '-') ? "-0" + feldtext.Substring(1) : "0" + feldtext;

                            try
                            {
                                Decimal.Parse(feldwert);
                            }
                            catch
                            {
                                feldwert = "0";
                            }
                        }
                        else if (stammDS.Rohstoffpreis.Columns[feldinhaltUndIndex.ZielIndex].DataType.Name == "Int32")
                        {
                            string feldtext = feldinhaltUndIndex.FeldInhalt.Trim();
                            // Whole numbers pass unchanged, except for the added zero. Other
                            // numbers are rounded half away from zero: with a comma separator,
                            // "3,5" gives 3.5 + 0.5 = 4.0, and ToInt32 yields 4. A number too
                            // large for Int32, or text that no parse accepts, is stored as "0".
                            feldwert = (feldtext.Length > 0 && feldtext[0] == '-') ? "-0" + feldtext.Substring(1) : "0" + feldtext;
                            try
                            {
                                Int32.Parse(feldwert);
                            }
                            catch
                            {
                                try
                                {
                                    decimal runden = Decimal.Parse(feldwert);
                                    
                                    if (runden < 0)
                                        runden = runden - new Decimal(0.5);
                                    else
                                        runden = runden + new Decimal(0.5);

                                    feldwert = "" + Decimal.ToInt32(runden);
                                }
                                catch
                                {
                                    feldwert = "0";
                                }
                            }
                        }
                        else
                            feldwert = feldinhaltUndIndex.FeldInhalt; 
						
						rohstoffRow[feldinhaltUndIndex.ZielIndex] = feldwert;
					}
				}
			
				// The row joins the table only once every mapped field has been set.
				stammDS.Rohstoffpreis.Rows.Add(rohstoffRow);
				
			}
			catch(Exception)
			{
				throw;
			}
		}

		public override string Save()
		{
			try 
			{
				// The whole dataset is passed, and the importer's returned string goes back to the
				// caller unchanged.
				return StammdatenImport.ImportiereRohstoffpreise(stammDS);
			}
			catch(Exception)
			{
				throw;
			}
		}

		public override bool Delete()
		{
			try 
			{
				stammDS.Rohstoffpreis.Clear();
			}
			catch(Exception)
			{
				throw;
			}

			return true;
		}
	}
}
