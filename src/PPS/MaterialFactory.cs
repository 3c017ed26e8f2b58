/*
 * Creates a material object for an ID and structure type. Only StrukturTyp.Material yields a
 * PPS.Stammdaten.Material; any other type returns null, and so does a NullReferenceException or
 * FormatException raised during construction.
 */
using System;
using ArtikelModul;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;


namespace PPS
{
    public abstract class MaterialFactory
    {
        public static IMaterialInterface CreateMaterial(int materialID, StrukturTyp strukturTyp)
        {
            try
            {
                switch (strukturTyp)
                {
                    case StrukturTyp.Material: { return new PPS.Stammdaten.Material(materialID); }
                    default: { return null; }
                }
            }
            catch (NullReferenceException) { return null; }
            catch (FormatException) { return null; }
        }
    }
}
