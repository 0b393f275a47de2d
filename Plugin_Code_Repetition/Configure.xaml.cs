/*
 * A dialog that edits the repetition plugin's settings: the constructor shows the plugin's current
 * values, and the OK handler writes new ones back only after the count checks out, so closing the
 * window any other way leaves the plugin unchanged.
 */
using System.Windows;
using System.Windows.Controls;

namespace Plugin_Code_Repetition
{
    /// <summary>
    /// Interaction logic for Configure.xaml
    /// </summary>
    public partial class Configure : Window
    {
        Plugin_Code_Repetition Plugin;

        public Configure(Plugin_Code_Repetition plugin)
        {
            Plugin = plugin;
            // Creates the named controls, so it must run before the text box and check box are
            // filled below.
            InitializeComponent();
            txtRepetition.Text = plugin.RepeatTimes.ToString();
            cbSoftDecode.IsChecked = plugin.SoftDecode;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            bool success = false;
            int newRepeat;
            success = int.TryParse(txtRepetition.Text, out newRepeat);

            if(!success || newRepeat <= 0)
            {
                MessageBox.Show("Repetition count should be a positive integer > 0");
                return;
            }

            // we are here, so we are successful and can close!
            Plugin.RepeatTimes = newRepeat;
            Plugin.SoftDecode = cbSoftDecode.IsChecked ?? false;
            this.Close();
        }
    }
}
