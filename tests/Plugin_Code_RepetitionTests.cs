using System;
using Xunit;

namespace CodeChannelTester.Tests
{
    public class Plugin_Code_RepetitionTests
    {
        [Fact]
        public void EncodeBurst_RepeatsEachBitAsPolarValues()
        {
            Plugin_Code_Repetition.Plugin_Code_Repetition code = new Plugin_Code_Repetition.Plugin_Code_Repetition() { RepeatTimes = 3 };

            SoftBurst encoded = code.EncodeBurst(Bits.Parse("10"));

            Assert.Equal(new double[] { 1, 1, 1, -1, -1, -1 }, encoded.BurstData);
        }

        [Fact]
        public void HardDecode_OutvotesOneCorruptedValuePerGroup()
        {
            Plugin_Code_Repetition.Plugin_Code_Repetition code = new Plugin_Code_Repetition.Plugin_Code_Repetition() { RepeatTimes = 3 };
            SoftBurst received = code.EncodeBurst(Bits.Parse("10"));
            received.BurstData[1] = -0.4;
            received.BurstData[5] = 0.7;

            Assert.Equal("10", Bits.Text(code.DecodeBurst(received)));
        }

        [Fact]
        public void SoftDecode_FollowsTheSignOfTheGroupSum()
        {
            // Two small positive values outvote a large negative one in hard decoding, while the
            // sum of the group is negative. The last group sums to exactly 0, which decodes as 1.
            SoftBurst received = Bits.Burst(0.2, 0.3, -2.0, -0.1, -0.2, 1.0, 0.5, 0.5, -1.0);
            Plugin_Code_Repetition.Plugin_Code_Repetition code = new Plugin_Code_Repetition.Plugin_Code_Repetition() { RepeatTimes = 3 };

            Assert.Equal("101", Bits.Text(code.DecodeBurst(received.Copy())));
            code.SoftDecode = true;
            Assert.Equal("011", Bits.Text(code.DecodeBurst(received.Copy())));
        }

        [Fact]
        public void DecodeBurst_ThrowsOnLengthNotAMultipleOfRepeatTimes()
        {
            Plugin_Code_Repetition.Plugin_Code_Repetition code = new Plugin_Code_Repetition.Plugin_Code_Repetition() { RepeatTimes = 3 };

            Assert.Throws<Exception>(() => code.DecodeBurst(Bits.Burst(1, 1, 1, -1)));
        }
    }
}
