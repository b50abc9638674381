/*
 * Describes one plot series: references to an X, a Y and an uncertainty column, plus color, line
 * style, thickness and marker. The three references are added as child objects, the four style
 * objects go into Properties, and the public style properties read and write straight through to
 * them. Columns are attached by ID with the Set methods, after which the Add methods append values
 * to the columns' entry lists. Columns must be attached before data is added, because each Add
 * method fails while a column it needs is null.
 */
using System;
using System.Drawing;

using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Data
{
    #region VFPlotData
    public class VFPlotData : VFPropertyOwner
    {
        private readonly VFReference m_xColumn = new VFReference("X Column Reference", null);
        private readonly VFReference m_yColumn = new VFReference("Y Column Reference", null);
        private readonly VFReference m_uncertaintyColumn = new VFReference("Uncertainty Column Reference", null);
        private readonly VFColor m_plotColor = new VFColor(Color.Black);
        private readonly VFLineStyle m_lineStyle = new VFLineStyle(LineStyleType.Continuous);
        private readonly VFLineThickness m_lineThickness = new VFLineThickness(LineThicknessType.Thin);
        private readonly VFMarker m_marker = new VFMarker(MarkerType.Square);

        public VFPlotData(string name)
            : base(name)
        {
            Add(m_xColumn);
            Add(m_yColumn);
            Add(m_uncertaintyColumn);

            Properties.Add(m_plotColor);
            Properties.Add(m_lineStyle);
            Properties.Add(m_lineThickness);
            Properties.Add(m_marker);
        }

        public long PlotID { get { return UniqueRuntimeID; } }

        #region  X Column
        public bool SetXColumn(long columnID)
        {
            // The reference is assigned before the checks, so after a false return the rejected
            // column, or null for an unknown ID, stays stored.
            m_xColumn.Value = VFColumnData.GetObject(columnID) as VFColumnData;
            
            if (XColumn == null)
            {
                Log.Critical(string.Format("A column with ID {0} does not exist.", columnID));
                return false;
            }

            // A non-number column still passes if every entry is a string that converts to a
            // double. For example, "1.5" and "2" pass, "abc" throws FormatException and a
            // non-string entry throws InvalidCastException, and both reject the column. An empty
            // column passes.
            if (XColumn.EntryType != ColumnEntryType.Number)
            {
                try
                {
                    foreach (object value in XColumn.EntryList)
                    {
                        double dummy = System.Convert.ToDouble((string)value);
                    }
                }
                catch (System.InvalidCastException)
                {
                    Log.Critical("X-column is not a number column");
                    return false;
                }
                catch (System.FormatException)
                {
                    Log.Critical("X-column is not a number column");
                    return false;
                }
            }

            return true;
        }
        public VFColumnData XColumn
        {
            get { return m_xColumn.Value as VFColumnData; }
        }
        #endregion

        public bool SetYColumn(long columnID)
        {
            m_yColumn.Value = VFColumnData.GetObject(columnID) as VFColumnData;

            if (YColumn == null)
            {
                Log.Critical(string.Format("A column with ID {0} does not exist.", columnID));
                return false;
            }

            // Unlike the X column, the Y column must be typed Number; convertible text entries do
            // not count.
            if (YColumn.EntryType != ColumnEntryType.Number)
            {
                Log.Critical("y column is not a number column");
                return false;
            }

            return true;
        }
        public VFColumnData YColumn
        {
            get { return m_yColumn.Value as VFColumnData; }
        }


        public bool SetUncertaintyColumn(long columnID)
        {
            m_uncertaintyColumn.Value = VFColumnData.GetObject(columnID) as VFColumnData;

            if (UncertaintyColumn == null)
            {
                Log.Critical(string.Format("A column with ID {0} does not exist.", columnID));
                return false;
            }

            if (UncertaintyColumn.EntryType != ColumnEntryType.Number)
            {
                Log.Critical("Uncertainty column is not a number column");
                return false;
            }

            return true;
        }
        public VFColumnData UncertaintyColumn
        {
            get { return m_uncertaintyColumn.Value as VFColumnData; }
            // The setter stores any column without the ID lookup or the number check done by
            // SetUncertaintyColumn.
            set { m_uncertaintyColumn.Value = value; }
        }

        public Color PlotColor
        {
            get { return m_plotColor.Value; }
            set { m_plotColor.Value = value; }
        }
        public LineStyleType LineStyle
        {
            get { return m_lineStyle.Value; }
            set { m_lineStyle.Value = value; }
        }
        public LineThicknessType LineThickness
        {
            get { return m_lineThickness.Value; }
            set { m_lineThickness.Value = value; }
        }
        public MarkerType Marker
        {
            get { return m_marker.Value; }
            set { m_marker.Value = value; }
        }

        public bool AddY(VFValue y)
        {
            if (YColumn == null)
            {
                Log.Critical("No y column found");
                return false;
            }

            // A value tagged NoUnit fits a column of any unit; otherwise the two units must be
            // equal.
            if (YColumn.Unit != y.Unit && y.Unit != UnitType.NoUnit)
            {
                Log.Critical("y column unit mismatch");
                return false;
            }

            YColumn.EntryList.Add(y.Value);

            return true;
        }

        public bool AddYdY(VFUncertainValue y)
        {
            // The uncertainty column is checked before anything is added, so a missing one leaves
            // both lists untouched. After that, the Y value and its uncertainty are appended
            // together, which keeps the two lists the same length.
            if (UncertaintyColumn == null)
            {
                Log.Critical("No uncertainty column found");
                return false;
            }

            if (!AddY(y))
            {
                Log.Critical("Could not add y value");
                return false;
            }

            UncertaintyColumn.EntryList.Add(y.Uncertainty);
            return true;
        }

        public bool AddXY(VFValue x, VFValue y)
        {
            // These are the same checks AddX makes, so X is validated before Y is appended. Once
            // they pass, AddX passes on the same column and value, and the X and Y lists grow
            // together.
            if (XColumn == null || (XColumn.Unit != x.Unit && x.Unit != UnitType.NoUnit))
            {
                Log.Critical("Could not add x value");
                return false;
            }

            if (!AddY(y))
            {
                Log.Critical("Could not add y value");
                return false;
            }

            if (!AddX(x))
            {
                Log.Critical("Could not add x value");
                return false;
            }

            return true;
        }

        public bool AddXYdY(VFValue x, VFUncertainValue y)
        {
            // As in AddXY, X is checked before AddYdY appends anything, so a bad X adds no Y or
            // uncertainty entry.
            if (XColumn == null || (XColumn.Unit != x.Unit && x.Unit != UnitType.NoUnit))
            {
                Log.Critical("Could not add x value");
                return false;
            }

            if (!AddYdY(y))
            {
                Log.Critical("Could not add uncertain y value");
                return false;
            }

            if (!AddX(x))
            {
                Log.Critical("Could not add x value");
                return false;
            }

            return true;
        }

        protected bool AddX(VFValue x)
        {
            if (XColumn == null)
            {
                Log.Critical("No x-column found");
                return false;
            }

            if (XColumn.Unit != x.Unit && x.Unit != UnitType.NoUnit)
            {
                Log.Critical("X-column unit mismatch");
                return false;
            }

            XColumn.EntryList.Add(x.Value);

            return true;
        }

        /// <summary>
        /// This appends through AddX; it does not replace an existing entry.
        /// </summary>
        public bool SetX(VFValue x)
        {
            return AddX(x);
        }

        /// <summary>
        /// Both properties dereference the column directly, so reading them before the matching Set
        /// call succeeds throws NullReferenceException.
        /// </summary>
        public UnitType XUnit { get { return XColumn.Unit; } }
        public UnitType YUnit { get { return YColumn.Unit; } }
    }
    #endregion //VFPlotData
}
