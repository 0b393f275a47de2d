using System.Windows;
using System.Windows.Controls;

namespace Plugin_DataSource_Exhaustive {
  /// <summary>
  /// Interaction logic for Configure.xaml
  /// </summary>
  public partial class Configure : Window {

    Plugin_DataSource_Exhaustive Plugin;

    public Configure(Plugin_DataSource_Exhaustive pluginDS) {
      this.Plugin = pluginDS;
      InitializeComponent();
      txtAlignment.Text = Plugin.Alignment.ToString();
      txtLengthMin.Text = Plugin.LengthMin.ToString();
      txtLengthMax.Text = Plugin.LengthMax.ToString();
    }

    private void btnOK_Click(object sender, RoutedEventArgs e) {
      bool success = false;
      int alignment, lengthMin, lengthMax;
      
      success = int.TryParse(txtAlignment.Text, out alignment);
      if (!success || alignment <= 0) {
        MessageBox.Show("Alignment should be a positive integer > 0");
        return;
      }

      success = int.TryParse(txtLengthMin.Text, out lengthMin);
      if (!success || lengthMin <= 0) {
        MessageBox.Show("Minimum length should be a positive integer > 0");
        return;
      }

      success = int.TryParse(txtLengthMax.Text, out lengthMax);
      if (!success || lengthMax < 0) {
        MessageBox.Show("Maximum length should be a positive integer");
        return;
      }

      if (lengthMin > lengthMax) {
        MessageBox.Show("Maximum length should greater than minimum length");
        return;
      }

      Plugin.Alignment = alignment;
      Plugin.LengthMin = lengthMin;
      Plugin.LengthMax = lengthMax;
      Close();
    }
  }
}
