/*
 * Names the two sides of a balance sheet, Aktiva and Passiva.
 */
namespace WindowsControlLibrary
{
    public enum BilanzSeite
    {
        Aktiva,
        Passiva
    }
}
