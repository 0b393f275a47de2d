/*
 * A channel that corrupts each sample of a burst with random noise, either added to the sample or
 * multiplied into it. Its public fields hold the settings that the Configure dialog edits. Reset
 * builds and seeds the generator those settings choose, so it must run before CarryTransmission,
 * because RNG is null until then. Setting changes only reach the generator on the next Reset.
 * CarryTransmission alters the caller's burst in place and keeps the per-sample noise in
 * LastError.
 */
using System;

using CodeChannelTester;

namespace Plugin_Channel_SimpleNoise
{
	public class Plugin_Channel_SimpleNoise : Channel
	{
		#region Plugin Properties

		/// <summary>
		/// The plugin's name
		/// </summary>
		public override string Name
		{
			get
			{
				return "Simple Noise";
			}
		}

		/// <summary>
		/// The Channel's description
		/// </summary>
		public override string Description
		{
			get
			{
				return "Channel induces a simple tunable additive/multiplicative noise.";
			}
		}

		/// <summary>
		/// The version of this plugin
		/// </summary>
		public override Version Version
		{
			get
			{
				return new Version(1, 0);
			}
		}

		/// <summary>
		/// Can this plugin be configured using Configure()
		/// </summary>
		public override bool Configurable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Has this plugin been configured to be used
		/// </summary>
		public override bool Configured
		{
			get
			{
				return true;
			}
		}

		#endregion


		#region User-definable Properties

		public int? RNG_Seed = null;
		public RNG_Type RNG_Type = RNG_Type.Gaussian;
		public double Noise_Amp = 1.1;
		public double Noise_Mean = 0;
		public double Noise_Variance = 1;
		public Noise_Behaviour Noise_Behave = Noise_Behaviour.Additive;

		#endregion


		/// <summary>
		/// Configure the plugin
		/// </summary>
		public override void Configure()
		{
			Configure window = new Configure(this);
			window.ShowDialog();
		}

        public override void Reset()
        {
            switch (RNG_Type) 
            {
                case RNG_Type.Uniform:
                    RNG = new Uniform();
                    break;
                case RNG_Type.Gaussian:
                    RNG = new Gaussian();
                    break;
            }
            // A set seed feeds both generator states, so runs repeat; otherwise the current
            // millisecond and the truncated tick count seed them, so the sequence differs from run
            // to run.
            RNG.Reset(RNG_Seed ?? DateTime.Now.Millisecond, RNG_Seed ?? (int)DateTime.Now.Ticks);
        }

		#region Channel Properties
        public RNG RNG = null;
		SoftBurst _LastError = null;
		public override SoftBurst LastError
		{
			get
			{
				return _LastError;
			}
		}
		#endregion

        #region Channel Functions
        public override SoftBurst CarryTransmission( SoftBurst transmission )
        {
            // Each call replaces the previous error burst, so LastError describes only the latest
            // transmission.
            _LastError = new SoftBurst();
            _LastError.BurstData = new double[transmission.BurstData.Length];

            for (int idx = 0; idx < _LastError.BurstData.Length; idx++)
            {
                // The generator's 0-to-1 output is centred by subtracting 0.5, then scaled so that
                // a uniform draw spans roughly Noise_Mean ± Noise_Amp·√Noise_Variance; for
                // example, draw 0.75, mean 0, variance 1 and amplitude 1.1 give 0.25·1·2·1.1 =
                // 0.55.
                double n = Noise_Mean + (RNG.GetNext() - 0.5) * Math.Sqrt(Noise_Variance) * 2 * Noise_Amp;
                // Multiplicative factors are made non-negative, so they scale samples without
                // flipping their sign.
                if (Noise_Behave == Noise_Behaviour.Multiplicative) n = Math.Abs(n);

                _LastError.BurstData[idx] = n;
                switch (Noise_Behave)
                {
                    case Noise_Behaviour.Additive:
                        transmission.BurstData[idx] += _LastError.BurstData[idx];
                        break;
                    case Noise_Behaviour.Multiplicative:
                        transmission.BurstData[idx] *= _LastError.BurstData[idx];
                        break;
                }
            }

            return transmission;
        }
        #endregion
	}
}
