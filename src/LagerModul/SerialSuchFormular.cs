using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace LagerModul
{
	public class SerialSuchFormular : FenvitoBaseForm
	{
		public SerialSuchFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "Seriennummern";
		}

		/// <summary>Names the search request the caller is told about when the window closes.</summary>
		public Guid CloseNotificationID { get; set; }

		/// <summary>Raised when the window closes.</summary>
		public event EventHandler<CloseNotificationEventArgs> CloseNotification;

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (CloseNotification != null)
				CloseNotification(this, new CloseNotificationEventArgs());
			base.OnFormClosed(e);
		}

		/// <summary>Searches the serial numbers of the stock item.</summary>
		public void LagerSuche(object lagerEinzelobjekt)
		{
		}
	}
}
