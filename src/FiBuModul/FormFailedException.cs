/*
 * Raised when another user holds the dunning-setup lock; it keeps that User and builds the German
 * message from their username, first name and last name.
 */
using System;
using Benutzerverwaltung;

namespace FiBuModul
{
	/// <summary>
	/// Summary description for FormFailedException.
	/// </summary>
	public class FormFailedException : System.ApplicationException
	{
		public readonly User User;

		public FormFailedException(User user) : 
			base("Das Mahnwesen wird bereits vom Benutzer " + user.Username 
				+ " (" + user.Vorname + " " + user.Nachname +
				") bearbeitet und ist somit gesperrt.")
		{
			this.User = user;
		}
	}
}
