/*
 * Sets up the duplicate search of Basis for the customer table joined to the address table,
 * limited to rows whose eTyp column equals 2. Setup, the synchronous Testen, cancelling through
 * SetExit and the thexit event at the end follow the same sequence as the customer search.
 * ShowForm hands the found groups to LieferantenFundFormular.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DublettenModul.Base;
using WindowsControlLibrary;
using Fenvito.Dal.Schema;

namespace DublettenModul.LieferantenDubl
{
	/// <summary>
	/// Summary description for DublettenTest.
	/// </summary>
	public class DubletteLieferanten : Basis
	{
		#region Attribute

        public ArrayList[] textColumns;
        /// <summary>
        /// The searched rows differ from those of DubletteKunden only by the eTyp filter set in the
        /// constructor.
        /// </summary>
        private KundenTable ktab = Tables.Kunden;
        private AnschriftTable atab = Tables.Anschrift;

		#endregion

		#region RowEvent im Objectobject Dublette


		public delegate void listeEH(int aktuell, int anzahl);
		private listeEH objerstelltHandler;

		/// <summary>
		/// Event, das von LieferantenFundFormular für die Anzeige im
		/// FortschrittBar aufgerufen wird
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

		#region Threading Event in DubletteLieferanten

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

		#region Konstruktoren

		/// <summary>
		/// Initialisiert Dublettentest-Thread
		/// </summary>
		public DubletteLieferanten() 
		{
			// Sets the table, its primary key and the where clause that Test appends after the
			// join.
			setTableSinglePrimary(ktab.TableName, " where " + ktab.eTyp.ColumnName + " = 2");
			join = "left join "+atab.TableName+" on "+atab.TableName+"."+atab.AnschriftID.ColumnName+" = "+ktab.TableName+"."+ktab.AnschriftID.ColumnName;

			textColumns = new ArrayList[2];
			textColumns[0] = new ArrayList();
			textColumns[1] = new ArrayList();

			textColumns = this.getNonKeyColumns("a");
			// Leaves the prefixed names of both tables' "a" columns, sorted, in element 0. Element
			// 1 gets the same names without their first character.
			textColumns = this.joinTable(textColumns, atab.TableName);
			ThreadExit += new DublettenModul.Base.Basis.threadexEH(DublettenTestExit);
		}

		#endregion

		#region Testen mit zu allgemein

		public void Testen (int gleichheit, System.Collections.ArrayList suchfelder)
		{
			this.gleichheit = gleichheit;
			this.suchfelder = suchfelder;
			// Runs on the caller's thread. Progress reports and cancellation depend on Test
			// pumping UI messages for each row.
			this.CancelableTest();
		}

		public void SetExit()
		{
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
				if(MdiHelper.BeginAddChild(typeof(LieferantenFundFormular)) == false)
					return;
				LieferantenFundFormular datv = new LieferantenFundFormular(Dubletten);
				// Relays the form's progress counts to subscribers of objerstellt.
				datv.objErstellt += new LieferantenFundFormular.eh(objErstellt);
				datv.ListViewFüllen();
				MdiHelper.EndAddChild(datv);
			}
		} 

		#region Objekt objErstellt EndInvoke
		
		private void objErstellt (int aktuell, int anzahl)
		{
			objerstelltHandler(aktuell,anzahl);
		}

		#endregion

		#region Exiteh für DublettenTest

		private void DublettenTestExit ()
		{
			// Copying the delegate first means that a handler removed after the null check still
			// leaves a non-null reference to call.
			thexeh handler = thexitHandler;
			if (handler != null)
				handler();
			isexit = false;
		}
		#endregion
	}
}
