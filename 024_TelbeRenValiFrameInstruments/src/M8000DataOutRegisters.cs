/*
 * Holds two fixed tables of equalization cursor pairs, one row per entry and two cursor values per
 * row. GetPresetRegisterDefaultValues returns the 10-row preset table and
 * GetRegistersDefaultValues returns the 31-row register table. Both getters return the shared
 * static array itself rather than a copy.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000DataOutRegisters
    {
        public const int RegisterCount = 31;
        public const int PresetCount = 10;
        public const int EqCursorsCount = 2;

        /// <summary>
        /// Rows of the result are indexed by register, from 0 to RegisterCount - 1, and columns by
        /// cursor, 0 or 1.
        /// </summary>
        public static double[,] GetRegistersDefaultValues()
        {
            return EqRegistersValues;
        }

        public static double[,] GetPresetRegisterDefaultValues()
        {
            return EqPresetRegistersValues;
        }

        /// <summary>
        /// The first column is zero or positive and the second is zero or negative in every row.
        /// </summary>
        private static readonly double[,] EqPresetRegistersValues = new double[PresetCount, EqCursorsCount]
        {
            {0,     -6},
            {0,   -3.5},
            {0,   -4.4},
            {0,   -2.5},
            {0,  0},
            {1.9,0},
            {2.5,0},
            {3.5,-6},
            {3.5,-3.5},
            {3.5,0}
        };

        /// <summary>
        /// Rows 0 to 9 are identical to the preset table, so preset n and register n give the same
        /// cursor pair for n below 10.
        /// </summary>
        private static readonly double[,] EqRegistersValues = new double[RegisterCount, EqCursorsCount]{
            {0,    -6.0},
            {0,    -3.5},
            {0,    -4.4},
            {0,    -2.5},
            {0,    0   },
            {1.9,  0   },
            {2.5,  0   },
            {3.5,  -6.0},
            {3.5,  -3.5},
            {3.5,  0   },
            {5.4,  0   },
            {1.1,  -0.9},
            {2.77, -1.02},
            {4.5,  -1.2},
            {0.3,  -1.7},
            {1.94, -1.94},
            {3.7,  -2.3},
            {7.4,  -2.55},
            {1.02, -2.77},
            {6.55, -3.81},
            {2.3,  -3.8},
            {6.02, -6.02},
            {1.3,  -4.5},
            {4.86, -7.04},
            {3.52, -7.96},
            {1.8,  -7.8},
            {0,    -8.55},
            {0,    -0.83},
            {4.1,  -5.1},
            {5.1,  -3.8},
            {0.8, 0   }
        };
    }
}
