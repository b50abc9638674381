using System;
using TelbeRen.ValiFrame.Base;
using System.Linq;

namespace TelbeRen.ValiFrame.Data
{
    ////////////////  CLASS VFAxisData ////////////////
    /// <summary>
    /// This class is used to render axes in a chart window.
    /// </summary>
    public class VFAxisData : VFPropertyOwner, IVFAxisData
    {
        private readonly UnitType m_Unit;            // Never change this due to invariance with axis start and end value
        private readonly VFInteger m_Exponent = new VFInteger("Exponent", 0);       // The axis exponent is the chart unit for the axis with multiplicator 10^unit
        private bool m_FirstSetExponentAccess = true;

        private VFValue m_Start = new VFValue(0, UnitType.CBASE_NONE, false);       // Get and set the first possible axis value
        private VFValue m_MinStart = new VFValue(0, UnitType.CBASE_NONE, false);    // Get and set the minimal value for the axis start
        private VFValue m_End = new VFValue(1, UnitType.CBASE_NONE, false);         // The axis end value
        private VFValue m_MaxEnd = new VFValue(1, UnitType.CBASE_NONE, false);      // Get and set the maximal value for the axis end
        private readonly VFScale m_Scale = new VFScale(ScaleType.LINEAR);           // Set the type of axis scale (logarithmic, linear)

        /// <summary>
        /// Constructor for axis data object
        /// </summary>
        public VFAxisData(string name, UnitType unit) : base(name)
        {
            m_Unit = unit;
            m_Start.Name = "Axis Start";
            m_End.Name = "Axis End";
            m_MinStart.Name = "Axis Min Start";
            m_MaxEnd.Name = "Axis Max End";
            Properties.Add(m_Start);
            Properties.Add(m_End);
            Properties.Add(m_Exponent);
            Properties.Add(m_Scale);
            Properties.Add(m_MinStart);
            Properties.Add(m_MaxEnd);
        }

        /// <summary>
        /// Get and set the axis label (inherited from IVFAxisData)
        /// </summary>
        public virtual string Label
        {
            get
            {
                if (Unit.Value == UnitType.CBASE_NONE)
                    return Name;
                return Name + " [" + AxisUnitText + "]";
            }
            set => this.Name = value; // Set the name of the base object
        }

        /// <summary>
        /// Get and set the exponent for the axis (inherited from IVFAxisData)
        /// </summary>
        public int Exponent
        {
            get => m_Exponent.Value;
            set
            {
                if (m_Exponent.Value != value)
                {
                    if (m_FirstSetExponentAccess)
                    {
                        m_Exponent.Value = value;
                    }
                    else
                    {
                        Log.Critical("Programmatic error: The axis exponent property can be set only once!");
                    }
                }
                m_FirstSetExponentAccess = false;
            }
        }

        /// <summary>
        /// Get the current multiplier
        /// </summary>
        public double Multiplier => Math.Pow(10, -Exponent);

        /// <summary>
        /// Get the unit text of the axis label
        /// </summary>
        protected string AxisUnitText
        {
            get
            {
                if (VFMath.AlmostEqual(Multiplier, 0))
                    return "";
                VFParameter.Formatter.FindSuitableUnitPrefix(1.0 / Multiplier, out string suitablePrefix, out double suitableFactor);
                if (VFMath.AlmostEqual(suitableFactor, 0))
                    return "";
                string factorString = "";
                if (suitableFactor < 0.999 || suitableFactor > 1001)
                {
                    factorString = string.Format("{0}", suitableFactor);
                }
                else
                {
                    int roundedFactor = (int)(suitableFactor + 0.01);
                    if (roundedFactor > 1)
                        factorString = string.Format("{0}", roundedFactor);
                }
                return factorString + suitablePrefix + VFParameter.Formatter.GetUnitText(Unit);
            }
        }
        /// <summary>
        /// Get the axis unit
        /// </summary>
        public UnitType Unit
        {
            get
            {
                if (Start != null)
                    return Start.Unit;
                if (End != null)
                    return End.Unit;
                return m_Unit;
            }
        }
        /// <summary>
        /// Get the axis identifier
        /// </summary>
        public long AxisId => UniqueRuntimeID;

        /// <summary>
        /// Get and set the axis start value
        /// </summary>
        public VFValue Start
        {
            get => m_Start;
            set
            {
                m_Start = new VFValue(value)
                {
                    Name = "Axis Start"
                };
                Properties[0] = m_Start;
            }
        }

        /// <summary>
        /// Get and set the minimal axis start value
        /// </summary>
        public VFValue MinStart
        {
            get => m_MinStart;
            set
            {
                m_MinStart = new VFValue(value);
                m_MinStart.Name = "Axis Min Start";
                Properties[4] = m_MinStart;
            }
        }

        /// <summary>
        /// Get and set axis end.
        /// </summary>
        public VFValue End
        {
            get => m_End;
            set
            {
                m_End = new VFValue(value);  // Create new copy
                m_End.Name = "Axis End";
                Properties[1] = m_End;
            }
        }
        /// <summary>
        /// Get and set the maximal value for axis end
        /// </summary>
        public VFValue MaxEnd
        {
            get => m_MaxEnd;
            set
            {
                m_MaxEnd = new VFValue(value);
                m_MaxEnd.Name = "Axis Max End";
                Properties[5] = m_MaxEnd;
            }
        }
        /// <summary>
        /// Get and set the axis scale type
        /// </summary>
        public ScaleType Scale
        {
            get => m_Scale.Value;
            set => m_Scale.Value = value;
        }
    }
}
