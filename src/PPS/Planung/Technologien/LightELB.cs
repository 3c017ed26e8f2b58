/*
 * Carries quantities, flags, material factor, reference and remark of an assembly position between
 * BaugruppenPosition objects through its LightELB property.
 */
namespace PPS.Planung.Technologien
{
    public class LightELB
    {
        internal WindowsControlLibrary.WertEinheit MengeFix;
        internal WindowsControlLibrary.WertEinheit MengeVar;
        internal WindowsControlLibrary.WertEinheit EntnommeneMenge;
        internal bool CanEigen;
        internal bool CanLager;
        internal decimal MaterialFaktor;
        internal bool IsOptional;
        internal PPS.Enumerations.MatBgBezug MaterialBaugruppenBezug;
        internal string Bemerkung;
    }
}
