/*
 * Shows a random data source's current settings in text boxes and, on OK, checks each field and
 * writes them back to the source before closing. Checks run in a fixed order and stop at the first
 * bad field with a message, so no setting changes unless every field passes. A blank seed field
 * clears the seed.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Plugin_DataSource_Random
{
    /// <summary>
    /// Interaction logic for Configure.xaml
    /// </summary>
    public partial class Configure : Window
    {
        public Configure(Plugin_DataSource_Random pluginDS)
        {
            Plugin = pluginDS;
            InitializeComponent();

            // A null RNG_Seed prints as an empty string, so a source without a seed opens with a
            // blank seed box.
            txtSamples.Text = Plugin.BurstCount.ToString();
            txtAlignment.Text = Plugin.Alignment.ToString();
            txtLengthAvg.Text = Plugin.AverageSize.ToString();
            txtLengthDev.Text = Plugin.SizeDeviation.ToString();
            txtRNGSeed.Text = Plugin.RNG_Seed.ToString();
        }

        Plugin_DataSource_Random Plugin;

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            bool success = false; // parse result
            int samples, align, lenAvg, lenDev, rngSeed;

            // Each failed check returns before any assignment, leaving the source untouched.
            if (!(success = Int32.TryParse(txtSamples.Text, out samples)) || samples <= 0)
            {
                MessageBox.Show("Sample count should be a positive integer > 0");
                return;
            }
            if (!(success = Int32.TryParse(txtAlignment.Text, out align)) || align <= 0)
            {
                MessageBox.Show("Alignment should be a positive integer > 0");
                return;
            }
            if (!(success = Int32.TryParse(txtLengthAvg.Text, out lenAvg)) || lenAvg <= 0)
            {
                MessageBox.Show("Average length should be a positive integer > 0");
                return;
            }
            // Zero is allowed here, which gives every burst the same pre-alignment length.
            if (!(success = Int32.TryParse(txtLengthDev.Text, out lenDev)) || lenDev < 0)
            {
                MessageBox.Show("Length deviation should be a positive integer");
                return;
            }
            // The parse result is kept separately because a blank seed box fails TryParse but is
            // still valid input.
            success = Int32.TryParse(txtRNGSeed.Text, out rngSeed);
            if ( !string.IsNullOrWhiteSpace(txtRNGSeed.Text) &&
                (!success || rngSeed < 0))
            {
                MessageBox.Show("RNG seed should be a positive integer or empty");
                return;
            }

            // all data retrieved
            Plugin.BurstCount = samples;
            Plugin.Alignment = align;
            Plugin.AverageSize = lenAvg;
            Plugin.SizeDeviation = lenDev;
            // Cleared first so that a blank box leaves the seed null. The new seed only reaches
            // the generator when Reset builds a new Random.
            Plugin.RNG_Seed = null;
            if (!string.IsNullOrWhiteSpace(txtRNGSeed.Text))
                Plugin.RNG_Seed = rngSeed;
            Close();
        }
    }
}
