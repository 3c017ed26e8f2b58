/*
 * Keeps the current item's business partner in step with the form. A bank connection change saves
 * the partner, and leaving edit mode, explicitly or automatically, first ends the partner's edit
 * mode and then runs the base form's handling.
 */
using System;
using System.Windows.Forms;

using Microsoft.Win32;

using CallaTia;
using Fenvito.Globalization;

using WindowsControlLibrary;


namespace Zahlungsverkehr
   {
   public partial class ZahlungsverkehrFormular : WindowsControlLibrary.FenvitoBaseForm
     {
     private void ucBankverbindung_AuswahlGeändert(object sender, System.EventArgs e)
       {
       try
         {
         // Skipped while the control is protected or no item is selected. An ApplicationException
         // from saving is shown as a notification instead of propagating.
         if(!ucBankverbindung.Protected && aktOP!=null)
           aktOP.Geschäftspartner.Save ();               
         }
       catch(System.ApplicationException exApp)
         {
         FenvitoEvents.Notification(exApp);
         }
       }

     protected override void BearbeitenVerlassen(bool setprotected)
       {
       if(aktOP!=null && aktOP.Geschäftspartner!=null)
         {
         aktOP.Geschäftspartner.LeaveEditmode ();
         }
       base.BearbeitenVerlassen (setprotected);
       }

     protected override void OnAutoLeaveEditmode()
       {
       if(aktOP!=null && aktOP.Geschäftspartner!=null)
         {
         aktOP.Geschäftspartner.LeaveEditmode ();
         }
       base.OnAutoLeaveEditmode ();
       }

     }

   }
