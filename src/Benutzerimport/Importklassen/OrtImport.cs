/*
 * Buffers Ort records as rows of a StammdatenDataSet and imports them together through
 * StammdatenImport.ImportiereOrte. Each record arrives as a list of field values with target
 * column indices. Text for Decimal and Int32 columns is normalized before it is stored, and other
 * columns take the text unchanged. Save passes all buffered rows at once, and Delete empties the
 * Ort table so that a later Save no longer includes them.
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
	public class OrtImport : Basis
	{
		Import.DataSetKlassen.Stammdaten.StammdatenDataSet.OrtRow ortRow;
		StammdatenDataSet stammDS = new Import.DataSetKlassen.Stammdaten.StammdatenDataSet();

		public OrtImport(Profil profil): base(profil,true)
		{
		}

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			ortRow = stammDS.Ort.NewOrtRow();
			try
			{	
				string feldwert;

				foreach( FeldinhaltUndIndex feldinhaltUndIndex in datensatz )
				{
					// A target index at or beyond the column count is skipped instead of throwing.
					if ( stammDS.Ort.Columns.Count >= feldinhaltUndIndex.ZielIndex+1 )
					{
                        if (stammDS.Ort.Columns[feldinhaltUndIndex.ZielIndex].DataType.Name == "Decimal")
                        {
                            // The leading "0" turns an empty field into "0". The dot becomes a
                            // comma so the culture-dependent parse reads it as the decimal
                            // separator. Example: " 12.5" becomes "012,5". A minus sign stays in
                            // front of the "0". Text that does not parse is stored as "0".
                            string feldtext = feldinhaltUndIndex.FeldInhalt.Trim().Replace('.',',');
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
                        else if (stammDS.Ort.Columns[feldinhaltUndIndex.ZielIndex].DataType.Name == "Int32")
                        {
                            string feldtext = feldinhaltUndIndex.FeldInhalt.Trim();
                            // This uses the same zero prefix as the Decimal branch, but dots are
                            // not turned into commas. If Int32.Parse rejects the text, it is read
                            // as a decimal and moved 0.5 away from zero before ToInt32 truncates.
                            // With a comma separator, "7,5" gives 8.0, and "8" is stored.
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

                                    // ToInt32 throws for values outside the Int32 range, and the
                                    // catch below turns them into "0".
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
						
						ortRow[feldinhaltUndIndex.ZielIndex] = feldwert;
					}
				}
			
				// Rows accumulate in stammDS across calls until Delete clears the table.
				stammDS.Ort.Rows.Add(ortRow);
				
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
				// Every row added since the last Delete is passed in this single call.
				return StammdatenImport.ImportiereOrte(stammDS);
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
				stammDS.Ort.Clear();
			}
			catch(Exception)
			{
				throw;
			}

			return true;
		}
	}
}
