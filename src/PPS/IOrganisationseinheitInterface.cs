namespace PPS
{
	/// <summary>
	/// An organisational unit a resource can be assigned to (the work area, Werkbereich), as the
	/// OrganisationseinheitPicker hands it out. No part of the first commit holds it.
	/// </summary>
	public interface IOrganisationseinheitInterface
	{
	}
}
