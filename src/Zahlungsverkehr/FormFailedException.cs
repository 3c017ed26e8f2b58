/*
 * Signals that payment processing is already locked by another user, naming that user in the
 * German message and exposing the User object.
 */
using System;

namespace Zahlungsverkehr
{
	public class FormFailedException : System.ApplicationException
	{
		public readonly Benutzerverwaltung.User User;
		
        public FormFailedException(Benutzerverwaltung.User user)
            :base("Der Zahlungsverkehr wird bereits vom Benutzer "+user.Username
            +" ("+user.Vorname+ " "+user.Nachname+") bearbeitet und ist somit gesperrt.")
        {
            
			User = user;
        }
    }
}
