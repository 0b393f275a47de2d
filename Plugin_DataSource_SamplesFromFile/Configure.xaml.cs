/*
 * A WPF dialog that edits a Plugin_DataSource_SamplesFromFile instance in place. The constructor
 * copies the plugin's file name, sample count, seed and sampling mode into the controls, and the
 * OK handler checks them and writes them back before closing. The browse button only fills the
 * file name box, so nothing reaches the plugin until every check in the OK handler passes; closing
 * the window any other way leaves the plugin unchanged.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.IO;

namespace Plugin_DataSource_SamplesFromFile
{
	/// <summary>
	/// Interaction logic for Configure.xaml
	/// </summary>
	public partial class Configure : Window
	{
		private Plugin_DataSource_SamplesFromFile Plugin;
		public Configure(Plugin_DataSource_SamplesFromFile plugin)
		{
			Plugin = plugin;
			InitializeComponent();

			txtFileName.Text = Plugin.Filename;
			txtSamples.Text = Plugin.SampleCount.ToString();
			txtRNGSeed.Text = Plugin.RNG_Seed.ToString();
			rbSampling_Random.IsChecked = Plugin.UseRandomSampling;
			rbSampling_Once.IsChecked = !Plugin.UseRandomSampling;
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			bool is_num = false;
			int sample_count = 0;
			is_num = int.TryParse(txtSamples.Text, out sample_count);
			// Zero, negative and non-numeric text are all rejected, and the dialog stays open so
			// the value can be corrected.
			if(!is_num || sample_count <= 0)
			{
				System.Windows.MessageBox.Show("Sample count should be a positive integer > 0");
				return;
			}

			string filename = txtFileName.Text;
			if(string.IsNullOrWhiteSpace(filename))
			{
				System.Windows.MessageBox.Show("A file must be specified from which to load strings to transmit.");
				return;
			}

			int rng_seed = 0;
			is_num = int.TryParse(txtRNGSeed.Text, out rng_seed);
			// An empty seed box is allowed and means no fixed seed; any other text must parse to a
			// non-negative int.
			if(!string.IsNullOrWhiteSpace(txtRNGSeed.Text) && (!is_num || rng_seed < 0))
			{
				System.Windows.MessageBox.Show("RNG seed should be a positive integer or empty");
				return;
			}

			Plugin.Filename = filename;
			Plugin.UseRandomSampling = rbSampling_Random.IsChecked ?? false;
			Plugin.SampleCount = sample_count;
			// The seed is cleared first so that emptying the box removes a seed stored earlier.
			Plugin.RNG_Seed = null;
			if(!string.IsNullOrWhiteSpace(txtRNGSeed.Text))
				Plugin.RNG_Seed = rng_seed;
			this.Close();
		}

		private void btnFileName_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				OpenFileDialog ofd = new OpenFileDialog();
				ofd.FileName = "input1";
				ofd.DefaultExt = ".txt";
				ofd.Filter = "Newline separated transmissions (*.*)|*.*";
				bool? result = ofd.ShowDialog(this);
				// A cancelled (false) or null result leaves the current text as it was.
				if (result == null || !result.Value) { return; }
				if (!File.Exists(ofd.FileName)) { return; }
				txtFileName.Text = ofd.FileName;
			}
			catch (Exception ex)
			{
				System.Windows.MessageBox.Show(ex.ToString());
			}
		}
	}
}
