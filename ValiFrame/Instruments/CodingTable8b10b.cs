using System.Collections.Generic;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// The 8b/10b code (IEEE 802.3 clause 36): every data symbol Dx.y and the twelve control symbols, in both running
    /// disparities. A 10-bit symbol is written in the order its bits are sent, abcdei fghj.
    /// </summary>
    public static class CodingTable8b10b
    {
        /// <summary> The control symbols, in the order of their byte values 0x1C, 0x3C, ... 0xFC, 0xF7, 0xFB, 0xFD, 0xFE. </summary>
        public static readonly string[] KCodeNames =
        {
            "K28.0", "K28.1", "K28.2", "K28.3", "K28.4", "K28.5", "K28.6", "K28.7", "K23.7", "K27.7", "K29.7", "K30.7"
        };

        // 5b/6b codes (EDCBA -> abcdei) for negative running disparity; the positive one is the complement where it differs
        private static readonly string[] s_Codes6b =
        {
            "100111", "011101", "101101", "110001", "110101", "101001", "011001", "111000",
            "111001", "100101", "010101", "110100", "001101", "101100", "011100", "010111",
            "011011", "100011", "010011", "110010", "001011", "101010", "011010", "111010",
            "110011", "100110", "010110", "110110", "001110", "101110", "011110", "101011"
        };

        // 3b/4b codes (HGF -> fghj) for negative running disparity: D.x.0 ... D.x.P7, then D.x.A7
        private static readonly string[] s_Codes4b = { "1011", "1001", "0101", "1100", "1101", "1010", "0110", "1110", "0111" };
        // 3b/4b codes of the control symbols K28.y for negative running disparity
        private static readonly string[] s_ControlCodes4b = { "1011", "0110", "1010", "1100", "1101", "0101", "1001", "0111" };

        private static readonly Dictionary<string, KeyValuePair<string, int>> s_Symbols = CreateSymbols();

        /// <summary>
        /// Decodes a 10-bit symbol: name gets its name ("D21.5", "K28.5"), value its byte value and bitCount the number of
        /// bits it takes (10). False where the bits are no symbol of the code.
        /// </summary>
        public static bool Get8bSymbol(string symbol, ref string name, ref int value, ref int bitCount)
        {
            if (symbol == null || !s_Symbols.TryGetValue(symbol, out KeyValuePair<string, int> decoded))
                return false;
            name = decoded.Key;
            value = decoded.Value;
            bitCount = symbol.Length;
            return true;
        }

        private static Dictionary<string, KeyValuePair<string, int>> CreateSymbols()
        {
            var symbols = new Dictionary<string, KeyValuePair<string, int>>();
            foreach (bool positive in new[] { false, true })
            {
                for (int value = 0; value < 256; value++)
                    symbols[Encode(value & 31, value >> 5, false, positive)] = new KeyValuePair<string, int>("D" + (value & 31) + "." + (value >> 5), value);
                foreach (string name in KCodeNames)
                {
                    int x = int.Parse(name.Substring(1, 2)), y = name[4] - '0';
                    symbols[Encode(x, y, true, positive)] = new KeyValuePair<string, int>(name, (y << 5) | x);
                }
            }
            return symbols;
        }

        private static string Encode(int x, int y, bool control, bool positive)
        {
            string code6 = control && x == 28 ? "001111" : s_Codes6b[x];
            if (positive && (Ones(code6) != 3 || code6 == "111000"))
                code6 = Complement(code6);
            if (Ones(code6) != 3)
                positive = !positive;
            bool alternate = y == 7 && (control || !positive && (x == 17 || x == 18 || x == 20) || positive && (x == 11 || x == 13 || x == 14));
            string code4 = control && x == 28 ? s_ControlCodes4b[y] : s_Codes4b[alternate ? 8 : y];
            if (positive && (Ones(code4) != 2 || code4 == "1100" || control && x == 28))
                code4 = Complement(code4);
            return code6 + code4;
        }

        private static int Ones(string bits)
        {
            int ones = 0;
            foreach (char bit in bits)
                if (bit == '1') ones++;
            return ones;
        }

        private static string Complement(string bits)
        {
            var complement = bits.ToCharArray();
            for (int i = 0; i < complement.Length; i++)
                complement[i] = complement[i] == '1' ? '0' : '1';
            return new string(complement);
        }
    }
}
