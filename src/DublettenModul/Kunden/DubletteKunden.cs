/*
 * Sets up the duplicate search of Basis for customer rows joined to their address rows, and wraps
 * starting, cancelling and showing that search. The constructor fixes the table, the filter, the
 * join and the candidate columns. Testen then runs the search on the calling thread. When the
 * search ends, Basis raises ThreadExit; this class turns it into its own thexit event and resets
 * the cancel flag. ShowForm passes the found groups to a result form and relays that form's
 * progress through objerstellt.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DublettenModul.Base;
using WindowsControlLibrary;
using Fenvito.Dal.Schema;

namespace DublettenModul.Kunden
{
	/// <summary>
	/// Summary description for DublettenTest.
	/// </summary>
	public class DubletteKunden : Basis
	{
		#region Attribute

        public ArrayList[] textColumns;
        private KundenTable ktab = Tables.Kunden;
        private AnschriftTable atab = Tables.Anschrift;

		#endregion

        #region Event DubletteKunden

		public delegate void listeEH(int aktuell, int anzahl);
		private listeEH objerstelltHandler;

		/// <summary>
		/// Eevent, das von KundenFundFormular objErstellt aufgerufen wird
		/// </summary>
		public event listeEH objerstellt
		{
			add
			{
				lock(this)
				{
					objerstelltHandler += value;
				}
			}
			remove
			{
				lock(this)
				{
					objerstelltHandler -= value;
				}
			}
		}
		#endregion

		#region Threading Event in DubletteKunden

		public delegate void thexeh ();
		private thexeh thexitHandler;

		/// <summary>
		/// Setup für das Event das Thread beendet
		/// </summary>
		public event thexeh thexit
		{
			add
			{
				lock(this)
				{
					thexitHandler += value;
				}
			}
			remove
			{
				lock(this)
				{
					thexitHandler -= value;
				}
			}
		}

		#endregion

		#region Konstruktoren und setup

		/// <summary>
		/// Initialisiert Dublettentest-Thread
		/// </summary>
		public DubletteKunden() 
		{
			// Only rows whose eTyp column equals 1 are searched. Construction fails unless the
			// table has exactly one primary key.
			if (!setTableSinglePrimary(ktab.TableName,  " where "+ktab.eTyp.ColumnName+" = 1"))
				throw new ArgumentException(Fenvito.Globalization.Sprachtools.Translate("setTable -> Fehler"));
			join = "left join "+atab.TableName+" on "+atab.TableName+"."+atab.AnschriftID.ColumnName+" = "+ktab.TableName+"."+ktab.AnschriftID.ColumnName;

			textColumns = new ArrayList[2];
			textColumns[0] = new ArrayList();
			textColumns[1] = new ArrayList();

			// Afterwards element 0 holds the non-key column names starting with "a" from both
			// tables, sorted. Element 1 holds the same names without their first character, at the
			// same positions.
			textColumns = this.getNonKeyColumns("a");
			textColumns = this.joinTable(textColumns, atab.TableName);
			ThreadExit += new DublettenModul.Base.Basis.threadexEH(DublettenTestExit);
		}

		/// <summary>
		/// Testarten von Basis einstellen Suchfelder werden in KundenTesten angegeben
		/// </summary>
		/// <param name="gleichheit"></param>
		/// <param name="suchfelder"></param>
		public void Testen (int gleichheit, ArrayList suchfelder)
		{
			this.gleichheit = gleichheit;
			// The list is kept by reference. A completed search empties it, so the caller's list
			// is empty afterwards.
			this.suchfelder = suchfelder;
			CancelableTest();
		}

		public void SetExit()
		{
			// Test checks this flag once per row, after pumping pending UI messages. When it is
			// set, Test discards the groups found so far and stops.
			isexit = true;
		}
		#endregion

		/// <summary>
		/// Form für die Aufbretierung der Kundendubletten anzeigen
		/// </summary>
		public void ShowForm ()
		{
			if (Dubletten.Count > 0)
			{
				if(MdiHelper.BeginAddChild(typeof(KundenFundFormular)) == false)
					return;
				KundenFundFormular datv = new KundenFundFormular(Dubletten);
				datv.objErstellt += new KundenFundFormular.eh(objErstellt);
				datv.ListViewFüllen();
				MdiHelper.EndAddChild(datv);
			}
		} 

		#region Objekt objErstellt EndInvoke
		
		private void objErstellt (int aktuell, int gesamt)
		{
			objerstelltHandler(aktuell,gesamt);
		}

		#endregion

		#region Exiteh für DublettenTest

		private void DublettenTestExit ()
		{
			thexeh handler = thexitHandler;
			if (handler != null)
				handler();
			// The flag is reset after the subscribers have run, so the next Testen call is not
			// cancelled at its first row.
			isexit = false;
		}
		#endregion
	}
}
