/*
 * Kind of raw material, with Unknown as the zero default; Result2D prices SheetMetal at separate
 * rates.
 */
namespace Calronia.Optimize.Enumeration
{
    public enum RawMaterialType
    {
        Unknown = 0,
        SheetWood = 1,
        SheetMetal = 2,
        SheetPlastic = 3,
        Profile = 4,
    }

}
