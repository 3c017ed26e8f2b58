/*
 * Declares RessourcenDetail, a class with no fields and only an empty parameterless constructor.
 */
namespace PPS.Ressourcen
{
    public class RessourcenDetail
    {
        #region Constructors

        public RessourcenDetail()
        {
        }
        #endregion
    }
}
