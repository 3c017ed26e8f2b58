/*
 * Contract for objects that draw themselves onto a Graphics at the given x and y.
 */
using System.Drawing;


namespace PPS.Planung.Kapazitätsplanung
{
	public interface IZeichenobjekt
	{
		void Draw(Graphics g, int x, int y);
    }
}
