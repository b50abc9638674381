/*
 * Line thicknesses with explicit values, so Hairline is 2 and Medium is 3.
 */
namespace TelbeRen.ValiFrame.Data
{
    public enum LineThicknessType
    {
        Thin = 0,
        Thick = 1,
        Hairline = 2,
        Medium = 3,
    }
}
