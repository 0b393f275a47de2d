using System.Linq;
using Plugin_Channel_SimpleNoise;
using Xunit;

namespace CodeChannelTester.Tests
{
    public class Plugin_Channel_SimpleNoiseTests
    {
        [Fact]
        public void Additive_ReceivedIsSentPlusLastErrorAndASeedRepeats()
        {
            Plugin_Channel_SimpleNoise.Plugin_Channel_SimpleNoise channel = new Plugin_Channel_SimpleNoise.Plugin_Channel_SimpleNoise()
            {
                RNG_Seed = 11, Noise_Behave = Noise_Behaviour.Additive
            };
            SoftBurst sent = SoftBurst.PolarEncode(Bits.Parse("1100101"));

            channel.Reset();
            SoftBurst received = channel.CarryTransmission(sent.Copy());
            double[] noise = channel.LastError.BurstData;

            for (int i = 0; i < sent.BurstData.Length; i++)
                Assert.Equal(sent.BurstData[i] + noise[i], received.BurstData[i], 12);
            Assert.Contains(noise, n => n != 0);

            channel.Reset();
            Assert.Equal(received.BurstData, channel.CarryTransmission(sent.Copy()).BurstData);
        }

        [Fact]
        public void ZeroSeed_StillGivesVaryingNoise()
        {
            Plugin_Channel_SimpleNoise.Plugin_Channel_SimpleNoise channel = new Plugin_Channel_SimpleNoise.Plugin_Channel_SimpleNoise()
            {
                RNG_Seed = 0, RNG_Type = RNG_Type.Uniform
            };

            channel.Reset();
            channel.CarryTransmission(SoftBurst.PolarEncode(Bits.Parse("10110010")));

            Assert.True(channel.LastError.BurstData.Distinct().Count() > 1);
        }

        [Fact]
        public void Multiplicative_NeverFlipsASign()
        {
            // A negative mean makes most raw draws negative, so only the magnitude keeps the sign.
            Plugin_Channel_SimpleNoise.Plugin_Channel_SimpleNoise channel = new Plugin_Channel_SimpleNoise.Plugin_Channel_SimpleNoise()
            {
                RNG_Seed = 4, RNG_Type = RNG_Type.Uniform, Noise_Mean = -1, Noise_Behave = Noise_Behaviour.Multiplicative
            };
            SoftBurst sent = SoftBurst.PolarEncode(Bits.Parse("1010011100101101"));

            channel.Reset();
            SoftBurst received = channel.CarryTransmission(sent.Copy());

            for (int i = 0; i < sent.BurstData.Length; i++)
                Assert.True(sent.BurstData[i] * received.BurstData[i] > 0, "value " + i + " flipped");
        }
    }
}
