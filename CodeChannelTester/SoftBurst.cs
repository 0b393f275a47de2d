using System;
using System.Collections;

namespace CodeChannelTester {
    /// <summary> A software analog to a soft-value transmission over a channel: a vector of real numbers associated with the result of
    /// transmitting a vector of electronic charges over a communications channel</summary>
    public class SoftBurst {

        /// <summary> Real number vector</summary>
        public double[] BurstData;

        /// <summary> Makes a deep copy of this burst</summary>
        /// <returns>The copied burst</returns>
        public SoftBurst Copy() {
            SoftBurst b = new SoftBurst();
            b.BurstData = new double[BurstData.Length];
            // A fresh array is allocated, so changing the copy leaves this burst's data untouched.
            // A null BurstData throws here.
            Array.Copy(BurstData, b.BurstData, b.BurstData.Length);
            return b ;
        }

        /// <summary> Encodes a bit sequence as a real number sequence</summary>
        /// <param name="bits">Bit sequence</param>
        /// <returns>Polar-encoded soft value transmission</returns>
        public static SoftBurst PolarEncode(BitArray bits) {
            SoftBurst b = new SoftBurst();
            b.BurstData = new double[bits.Count];
            // A true bit maps to +1 and a false bit to -1. This is the mapping QuantizeDecode
            // inverts by sign.
            for (int i = 0; i < bits.Count; i++) b.BurstData[i] = bits[i] ? 1 : -1;
            return b;
        }


        /// <summary> Decodes a soft-value transmission by inspecting the sign</summary>
        /// <param name="data">Soft-value transmission</param>
        /// <returns>Decided-on bit sequence</returns>
        public static BitArray QuantizeDecode(SoftBurst data) {

            BitArray bits = new BitArray(data.BurstData.Length);
            // Zero counts as a one bit, so a sample at exactly 0 after channel noise decodes as
            // true.
            for (int i = 0; i < data.BurstData.Length; i++) bits[i] = data.BurstData[i] >= 0;
            return bits;
        }

        /// <summary> Returns the difference between two arbitrary burst vectors, zero-extending if necessary </summary>
        /// <param name="b1">Burst 1</param>
        /// <param name="b2">Burst 2</param>
        /// <returns>Element-wise difference of burst 2 minus burst 1</returns>
        public static SoftBurst EditDifference(SoftBurst b1, SoftBurst b2) {
            // Bursts of unequal length are treated as if the shorter one were padded with zeros,
            // so the result always has the longer length. Example: b1 = {1, -1, 1}, b2 = {0.5, -1}
            // gives {-0.5, 0, -1}.
            SoftBurst ret = new SoftBurst();
            int maxLength = Math.Max(b1.BurstData.Length, b2.BurstData.Length);
            ret.BurstData = new double[maxLength];
            for (int i = 0; i < maxLength; i++) {
                if (i < b1.BurstData.Length && i < b2.BurstData.Length)
                    ret.BurstData[i] = b2.BurstData[i] - b1.BurstData[i];
                else if (i >= b1.BurstData.Length)
                    ret.BurstData[i] = b2.BurstData[i];
                else if (i >= b2.BurstData.Length)
                    ret.BurstData[i] = -b1.BurstData[i];
            }
            return ret;
        }
    }
}
