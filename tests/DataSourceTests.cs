using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace CodeChannelTester.Tests
{
    public class DataSourceTests
    {
        /// <summary>
        /// Runs a source as MainWindow's test loop does: Reset, then GetNextBurst until null.
        /// Each burst is written out at once, before the next call.
        /// </summary>
        static List<string> Run(DataSource source)
        {
            List<string> bursts = new List<string>();
            source.Reset();
            BitArray burst;
            while ((burst = source.GetNextBurst()) != null && bursts.Count < 10000)
                bursts.Add(Bits.Text(burst));
            return bursts;
        }

        [Fact]
        public void Exhaustive_GivesEveryValueOfEachLengthInOrder()
        {
            Plugin_DataSource_Exhaustive.Plugin_DataSource_Exhaustive source = new Plugin_DataSource_Exhaustive.Plugin_DataSource_Exhaustive() { Alignment = 2, LengthMin = 2, LengthMax = 4 };
            List<string> expected = new List<string> { "00", "01", "10", "11" };
            for (int v = 0; v < 16; v++)
                expected.Add(string.Concat(Enumerable.Range(0, 4).Select(i => (v >> (3 - i) & 1).ToString())));

            Assert.Equal(expected, Run(source));
            source.GetNextBurst();
            source.GetNextBurst();
            Assert.Equal(expected, Run(source));
        }

        [Fact]
        public void Random_GivesBurstCountAlignedBurstsAndRepeatsWithASeed()
        {
            Plugin_DataSource_Random.Plugin_DataSource_Random source = new Plugin_DataSource_Random.Plugin_DataSource_Random()
            {
                BurstCount = 50, Alignment = 8, AverageSize = 32, SizeDeviation = 12, RNG_Seed = 5
            };

            List<string> bursts = Run(source);

            Assert.Equal(50, bursts.Count);
            Assert.All(bursts, b => Assert.True(b.Length % 8 == 0 && b.Length >= 24 && b.Length <= 48, b.Length.ToString()));
            Assert.True(bursts.Select(b => b.Length).Distinct().Count() > 1);
            Assert.Equal(bursts, Run(source));
        }

        [Fact]
        public void SamplesFromFile_InOrderGivesEachLineOnceAsAsciiBits()
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "Hi", "A" });
            Plugin_DataSource_SamplesFromFile.Plugin_DataSource_SamplesFromFile source = new Plugin_DataSource_SamplesFromFile.Plugin_DataSource_SamplesFromFile()
            {
                Filename = file, UseRandomSampling = false, SampleCount = 10
            };
            // Go asks for configuration first, as Setup can't read a file that isn't there.
            Assert.True(source.Configured);
            Assert.False(new Plugin_DataSource_SamplesFromFile.Plugin_DataSource_SamplesFromFile().Configured);
            source.Setup();
            File.Delete(file);

            Assert.Equal(new List<string> { "0001001010010110", "10000010" }, Run(source));
        }

        [Fact]
        public void SamplesFromFile_RandomSamplingGivesSampleCountLinesOfTheFile()
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "Hi", "A", "z" });
            Plugin_DataSource_SamplesFromFile.Plugin_DataSource_SamplesFromFile source = new Plugin_DataSource_SamplesFromFile.Plugin_DataSource_SamplesFromFile()
            {
                Filename = file, UseRandomSampling = true, SampleCount = 30, RNG_Seed = 3
            };
            source.Setup();
            File.Delete(file);

            List<string> bursts = Run(source);

            Assert.Equal(30, bursts.Count);
            Assert.All(bursts, b => Assert.Contains(b, new[] { "0001001010010110", "10000010", "01011110" }));
            Assert.Equal(3, bursts.Distinct().Count());
        }
    }
}
