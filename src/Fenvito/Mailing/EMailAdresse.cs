using System;

namespace Fenvito.Mailing
{
	/// <summary>
	/// A mail address with its display name, written as "Name &lt;address&gt;" (just the address
	/// when there is no name).
	/// </summary>
	public class EMailAdresse
	{
		private readonly string name;
		private readonly string adresse;

		public EMailAdresse(string name, string adresse)
		{
			this.name = name;
			this.adresse = adresse;
		}

		public string Name { get { return name; } }
		public string Adresse { get { return adresse; } }

		public override string ToString()
		{
			if (String.IsNullOrEmpty(name))
				return adresse;
			return name + " <" + adresse + ">";
		}
	}
}
