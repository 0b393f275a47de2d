/*
 * Lets the user edit a noise channel's settings in a dialog. The constructor copies the plugin's
 * current fields into text boxes and radio buttons. The OK handler parses every text box and
 * writes the values straight back into the plugin's public fields only if all of them parse. Any
 * parse failure shows a message and leaves both the plugin and the open dialog unchanged.
 */
using System;

using System.Windows;
using System.Windows.Controls;

namespace Plugin_Channel_SimpleNoise
{
	/// <summary>
	/// Interaction logic for Configure.xaml
	/// </summary>
	public partial class Configure : Window
	{
		Plugin_Channel_SimpleNoise Plugin;
		public Configure( Plugin_Channel_SimpleNoise plugin )
		{
			Plugin = plugin;
			InitializeComponent();

			// A null seed shows as an empty box, and the OK handler turns an empty box back into
			// null.
			txtRNGSeed.Text = plugin.RNG_Seed.ToString();

			txtNoiseAmp.Text = plugin.Noise_Amp.ToString();
			txtNoiseMean.Text = plugin.Noise_Mean.ToString();
			txtNoiseVar.Text = plugin.Noise_Variance.ToString();
			rbNoiseBehave_Additive.IsChecked = plugin.Noise_Behave == Noise_Behaviour.Additive;
			rbNoiseBehave_Multiplicative.IsChecked = plugin.Noise_Behave == Noise_Behaviour.Multiplicative;

			rbNoiseType_Uniform.IsChecked = plugin.RNG_Type == RNG_Type.Uniform;
			rbNoiseType_Gaussian.IsChecked = plugin.RNG_Type == RNG_Type.Gaussian;
		}

		private void btnOK_Click( object sender, RoutedEventArgs e )
		{
			bool ok = false;

			int RNG_Seed;
			ok = Int32.TryParse( txtRNGSeed.Text, out RNG_Seed );
			// Accepts an empty or whitespace seed, or an integer of zero or more, so text such as
			// "-3" or "abc" is rejected.
			if ( !( String.IsNullOrWhiteSpace( txtRNGSeed.Text ) || ( ok && RNG_Seed >= 0 ) ) )
			{
				MessageBox.Show( "RNG seed should be a positive integer or empty" );
				return;
			}

			double Noise_Amp = 0;
			ok = Double.TryParse( txtNoiseAmp.Text, out Noise_Amp );
			if ( !ok )
			{
				MessageBox.Show( "Noise amplitude should be a real value" );
				return;
			}

			double Noise_Mean = 0;
			ok = Double.TryParse( txtNoiseMean.Text, out Noise_Mean );
			if ( !ok )
			{
				MessageBox.Show( "Noise distribution mean should be a real value" );
				return;
			}

			double Noise_Variance = 0;
			ok = Double.TryParse( txtNoiseVar.Text, out Noise_Variance );
			if ( !ok )
			{
				MessageBox.Show( "Noise distribution variance should be a real value" );
				return;
			}

			// Save the settings
			Plugin.RNG_Seed = null;
			// Storing null here makes the plugin seed from the clock on its next Reset.
			if ( !String.IsNullOrWhiteSpace( txtRNGSeed.Text ) ) Plugin.RNG_Seed = RNG_Seed;

			Plugin.Noise_Amp = Noise_Amp;
			Plugin.Noise_Mean = Noise_Mean;
			Plugin.Noise_Variance = Noise_Variance;

			// If neither button of a pair is checked, the plugin keeps its previous value for that
			// setting.
			if ( rbNoiseType_Gaussian.IsChecked ?? false ) Plugin.RNG_Type = RNG_Type.Gaussian;
			if ( rbNoiseType_Uniform.IsChecked ?? false ) Plugin.RNG_Type = RNG_Type.Uniform;
			if ( rbNoiseBehave_Additive.IsChecked ?? false ) Plugin.Noise_Behave = Noise_Behaviour.Additive;
			if ( rbNoiseBehave_Multiplicative.IsChecked ?? false ) Plugin.Noise_Behave = Noise_Behaviour.Multiplicative;
			
			Close();
		}
	}
}
