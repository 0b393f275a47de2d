/*
 * Produces a set number of bursts of random bits, with lengths scattered around an average and
 * rounded up to an alignment. Configure edits the public settings through a dialog. Reset restarts
 * the burst count and reseeds the generator when a seed is set. GetNextBurst returns null once
 * BurstCount bursts have been produced.
 */
using System;
using System.Collections;
using System.Linq;
using System.Security;
using CodeChannelTester;

namespace Plugin_DataSource_Random
{
    public class Plugin_DataSource_Random : DataSource
    {
        /*
         * Plugin information - to be fetched by the main program.
         */
        public override string Name
        {
            get { return "Random Bytes"; }
        }

        public override string Description
        {
            get
            {
                return "Data stream produced from default system RNG bytes " +
                    "of lengths specified.";
            }
        }

        public override Version Version
        {
            get { return new Version(1, 0); }
        }

        public override bool Configurable
        {
            get { return true; }
        }

        public override bool Configured
        {
            get
            {
                // seed might be null which is ok
                return true;
            }
        }

        public override void Configure()
        {
            Configure conf = new Configure(this);
            conf.ShowDialog();
        }

        public override void Reset()
        {
            currentBurst = 0;
            // With no seed, RNG keeps its current state, so sequences after a reset do not repeat.
            if (this.RNG_Seed.HasValue)
                this.RNG = new Random(this.RNG_Seed.Value);
        }

        public override BitArray GetNextBurst()
        {
            // The counter goes up before the check, so the first call produces burst 1 and every
            // call after the last burst returns null.
            if (++currentBurst > BurstCount)
                return null;

            int length;
            BitArray data;

            // Example: average 128, deviation 64 and NextDouble 0.25 give 128 + (-0.5 × 64) = 96.
            // The cast truncates the fraction.
            length = (int) (AverageSize +
                (RNG.NextDouble() * 2 - 1) * SizeDeviation);
            // Example: 97 with alignment 8 gives 97 % 8 = 1 and (8 - 1) % 8 = 7, so 104. An exact
            // multiple adds 0.
            length += (this.Alignment - length % this.Alignment) % this.Alignment; // make a multiple of Alignment
            length = Math.Max(1, length); // avoid empty bursts
            data = new BitArray(length);
            // Each bit is set when NextDouble is 0.5 or more.
            for (int i = 0; i < length; ++i)
                data[i] = RNG.NextDouble() >= 0.5;

            return data;
        }

        // settings
        public int Alignment = 8;
        public int AverageSize = 128;
        public int SizeDeviation = 64;
        public int BurstCount = 1024;
        public int? RNG_Seed = null;

        // state
        public Random RNG = new Random();
        private int currentBurst = 0;
    }
}
