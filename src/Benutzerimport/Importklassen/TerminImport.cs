/*
 * Turns imported appointment records into rows of the Termine table of a StammdatenDataSet. It
 * submits them together through StammdatenImport.ImportiereTermine. For each mapped field, text
 * for Decimal columns and Int32 columns is forced into a parseable number or "0" before it is
 * stored by target index. Rows stay buffered until Delete clears the table, so Save sends
 * everything collected since then.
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
	public class TerminImport : Basis
	{
		Import.DataSetKlassen.Stammdaten.StammdatenDataSet.TermineRow terminRow;
		StammdatenDataSet stammDS = new Import.DataSetKlassen.Stammdaten.StammdatenDataSet();

		public TerminImport(Profil profil): base(profil,true)
		{
		}

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
            terminRow = stammDS.Termine.NewTermineRow();
			try
			{	
				string feldwert;

				foreach( FeldinhaltUndIndex feldinhaltUndIndex in datensatz )
				{
                       // A target index outside the table's columns causes that value to be
                       // skipped silently.
                       if (stammDS.Termine.Columns.Count >= feldinhaltUndIndex.ZielIndex + 1)
                       {
                           if (stammDS.Termine.Columns[feldinhaltUndIndex.ZielIndex].DataType.Name == "Decimal")
                           {
                               string feldtext = feldinhaltUndIndex.FeldInhalt.Trim().Replace('.', ',');
                               // Dots become commas for parsing, and a "0" is inserted after an
                               // optional minus. For example, "-.25" becomes "-0,25", and an empty
                               // field becomes "0". If parsing still fails, "0" is stored.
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
                           else if (stammDS.Termine.Columns[feldinhaltUndIndex.ZielIndex].DataType.Name == "Int32")
                           {
                               string feldtext = feldinhaltUndIndex.FeldInhalt.Trim();
                               // Without dot replacement, text that Int32.Parse rejects is tried
                               // as a decimal, moved 0.5 away from zero and truncated by ToInt32.
                               // With a comma separator, "-1,2" gives -1.7, so "-1" is stored. An
                               // overflow or a second parse failure stores "0".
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

                           terminRow[feldinhaltUndIndex.ZielIndex] = feldwert;
                       }
				}
                // A row is added only after all of its fields are set, so a failing record adds
                // nothing.
                stammDS.Termine.Rows.Add(terminRow);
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
				return StammdatenImport.ImportiereTermine(stammDS);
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
				// After this, Save no longer includes any rows added before the clear.
				stammDS.Termine.Clear();

				return true;
			}
			catch(Exception)
			{
				throw;
			}
		}
	}
}
