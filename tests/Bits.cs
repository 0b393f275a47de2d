using System.Collections;
using System.Linq;
using System.Text;
using CodeChannelTester;

namespace CodeChannelTester.Tests
{
    /// <summary>
    /// Writes bursts the way MainWindow's exporters do: bits as "0"/"1" from beginning to end.
    /// </summary>
    static class Bits
    {
        public static string Text(BitArray ba)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < ba.Count; i++)
                result.Append(ba[i] ? "1" : "0");
            return result.ToString();
        }

        public static BitArray Parse(string s)
        {
            return new BitArray(s.Select(c => c == '1').ToArray());
        }

        public static SoftBurst Burst(params double[] values)
        {
            return new SoftBurst() { BurstData = values };
        }
    }
}
