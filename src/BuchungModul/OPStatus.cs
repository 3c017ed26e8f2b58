/*
 * Enumeration with two values: ausgeglichen is zero, offen is one.
 */
namespace BuchungModul
{
	public enum OPStatus{

    ausgeglichen,
		offen
	};

}
