using System;

namespace Plugin_Channel_SimpleNoise
{
    public class Uniform : RNG
    {
        private uint v1 = 1, v2 = 1;

        public void Reset(int Seed1, int Seed2)
        {
            // A zero state stays zero, so a zero seed starts from a nonzero state.
            v1 = Seed1 != 0 ? (uint)Seed1 : uint.MaxValue;
            v2 = Seed2 != 0 ? (uint)Seed2 : uint.MaxValue;
        }

        /// <summary>
        /// Each state keeps its low 16 bits times a multiplier plus its high 16 bits. The output
        /// combines v1 shifted into the upper bits with v2.
        /// </summary>
        public uint GetNextInt()
        {
            v1 = 36969 * (v1 & 65535) + (v1 >> 16);
            v2 = 18000 * (v2 & 65535) + (v2 >> 16);
            return (v1 << 16) + v2;
        }

        public double GetNext()
        {
            UInt32 x = GetNextInt();
            // Adding 1 keeps the result strictly above zero, even when x is 0.
            return (x + 1.0) * 2.328306435454494e-10;
        }
    }
}
