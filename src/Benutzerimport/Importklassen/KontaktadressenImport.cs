/*
 * Collects contact address records as rows of a StammdatenDataSet and hands them to
 * StammdatenImport in one call. Each call of DatensatzAnDataTableÜbergeben turns one record of
 * mapped field values into a new row, converting text for Decimal and Int32 columns first. Rows
 * accumulate until Delete clears the table. Save passes the whole dataset and returns the string
 * the importer gives back.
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
	public class KontaktadressenImport : Basis
	{
		Import.DataSetKlassen.Stammdaten.StammdatenDataSet.KontaktadressenRow kontaktadressenRow;
		StammdatenDataSet stammDS = new Import.DataSetKlassen.Stammdaten.StammdatenDataSet();

		public KontaktadressenImport(Profil profil): base(profil,true)
		{
		}

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			kontaktadressenRow = stammDS.Kontaktadressen.NewKontaktadressenRow();
			try
			{	
				string feldwert;

				foreach( FeldinhaltUndIndex feldinhaltUndIndex in datensatz )
				{
					// Only values whose target index lies within the table's columns are stored.
					// With 10 columns, index 9 is kept and index 10 is dropped without error.
					if ( stammDS.Kontaktadressen.Columns.Count >= feldinhaltUndIndex.ZielIndex+1 )
					{
                        if (stammDS.Kontaktadressen.Columns[feldinhaltUndIndex.ZielIndex].DataType.Name == "Decimal")
                        {
                            string feldtext = feldinhaltUndIndex.FeldInhalt.Trim().Replace('.',',');
                            // The "0" prefix turns empty text into "0", and a leading minus stays
                            // in front, so "-5" becomes "-05". Dots become commas so that a
                            // culture with a comma decimal separator parses them as decimals.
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
                        else if (stammDS.Kontaktadressen.Columns[feldinhaltUndIndex.ZielIndex].DataType.Name == "Int32")
                        {
                            string feldtext = feldinhaltUndIndex.FeldInhalt.Trim();
                            // No dot replacement happens here. Text that is not a whole number is
                            // parsed as a decimal and moved 0.5 away from zero, then ToInt32
                            // truncates. With a comma separator, "-2,5" becomes "-02,5", then -2.5
                            // - 0.5 = -3, and "-3" is stored. A value beyond Int32, such as
                            // "99999999999", makes ToInt32 throw and ends up as "0".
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
						
						kontaktadressenRow[feldinhaltUndIndex.ZielIndex] = feldwert;
					}
				}
			
				// The row is added only after all its fields are set, so an exception while
				// filling leaves no partial row in the table.
				stammDS.Kontaktadressen.Rows.Add(kontaktadressenRow);
				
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
				return StammdatenImport.ImportiereKontaktadressen(stammDS);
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
				stammDS.Kontaktadressen.Clear();
			}
			catch(Exception)
			{
				throw;
			}

			return true;
		}
	}
}
