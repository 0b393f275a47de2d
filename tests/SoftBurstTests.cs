using Xunit;

namespace CodeChannelTester.Tests
{
    public class SoftBurstTests
    {
        [Fact]
        public void QuantizeDecode_InvertsPolarEncodeAndTakesZeroAsOne()
        {
            SoftBurst encoded = SoftBurst.PolarEncode(Bits.Parse("1011000"));

            Assert.Equal("1011000", Bits.Text(SoftBurst.QuantizeDecode(encoded)));
            Assert.Equal("101", Bits.Text(SoftBurst.QuantizeDecode(Bits.Burst(0.0, -0.01, 2))));
        }

        [Fact]
        public void EditDifference_ZeroExtendsTheShorterBurst()
        {
            SoftBurst longer = Bits.Burst(1, -1, 1);
            SoftBurst shorter = Bits.Burst(0.5, -1);

            Assert.Equal(new double[] { -0.5, 0, -1 }, SoftBurst.EditDifference(longer, shorter).BurstData);
            Assert.Equal(new double[] { 0.5, 0, 1 }, SoftBurst.EditDifference(shorter, longer).BurstData);
        }

        [Fact]
        public void Copy_IsDeep()
        {
            SoftBurst original = Bits.Burst(1, -1);
            SoftBurst copy = original.Copy();
            copy.BurstData[0] = 5;

            Assert.Equal(new double[] { 1, -1 }, original.BurstData);
        }
    }
}
