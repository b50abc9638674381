/*
 * Describes a graph table's layout: its titles, the X and Y1 axes (range, unit, exponent, scale),
 * the X column, Y1 plots, further columns, named parameters, four Y1 spec flags and the pass/fail
 * column choice.
 */
using TelbeRen.ValiFrame.Base;


namespace TelbeRen.ValiFrame.Data
{
    public interface IVFGraphTable
    {
        string Title { get; set; }
        string SubTitle { get; set; }
        string Caption { get; set; }

        void DefineXAxis(string name, double start, double end, UnitType unit, int exponent, ScaleType scale);
        void DefineY1Axis(string name, double start, double end, UnitType unit, int exponent, ScaleType scale);

        void AddXColumn(string name, int precision, int width);

        void AddY1Plot(string name, int precision, int width, bool uncertain, bool visibleInEssentialGraphTable);

        void AddFurtherColumn(string name, int width, bool visibleInEssentialGraphTable, bool isLinkColumn);

	    void AddParameter(string parameterName, string parameterValue, bool visibleInEssentialGraphTable);

        /// <summary>
        /// Same as the overload above, plus a category name for the parameter.
        /// </summary>
        void AddParameter(string parameterName, string parameterValue, bool visibleInEssentialGraphTable, string categoryName);

        /// <summary>
        /// The four spec flags are independent booleans: upper, lower, customer upper and customer
        /// lower, each for Y1.
        /// </summary>
        bool UpperSpecY1 { get; set; }

        bool LowerSpecY1 { get; set; }

        bool CustomerUpperSpecY1 { get; set; }

        bool CustomerLowerSpecY1 { get; set; }

        /// <summary>
        /// Takes one PassFailColumnType layout, from None (0) up to one column for all Y plus one
        /// for each Y (3).
        /// </summary>
        PassFailColumnType PassFailColumn { get; set; }
    }
}
