using System.Windows;
using System.Windows.Controls;

namespace Plugin_DataSource_Exhaustive {
  /// <summary>
  /// Interaction logic for Configure.xaml
  /// </summary>
  public partial class Configure : Window {

    Plugin_DataSource_Exhaustive Plugin_DataSource_Exhaustive;

    public Configure(Plugin_DataSource_Exhaustive pluginDS) {
      this.Plugin_DataSource_Exhaustive = pluginDS;
      InitializeComponent();
      Plugin_DataSource_Exhaustive ds = Plugin_DataSource_Exhaustive;
      txtAlignment.Text = ds.Alignment.ToString();
      txtLengthMin.Text = ds.LengthMin.ToString();
      txtLengthMax.Text = ds.LengthMax.ToString();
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

      Plugin_DataSource_Exhaustive ds = this.Plugin_DataSource_Exhaustive;
      ds.Alignment = alignment;
      ds.LengthMin = lengthMin;
      ds.LengthMax = lengthMax;
      Close();
    }
  }
}
