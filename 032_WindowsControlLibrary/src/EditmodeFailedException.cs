using System;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>The record is being edited by another user (User).</summary>
	public class EditmodeFailedException : ApplicationException
	{
		private readonly User user;

		public EditmodeFailedException(User user) : base("Der Datensatz wird bereits bearbeitet.")
		{
			this.user = user;
		}

		public User User { get { return user; } }
	}
}
