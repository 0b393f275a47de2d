/*
 * Provides a WPF testbed that finds DataSource, Code and Channel plugins in DLLs under a Plugins
 * folder beside the executing assembly. The user picks one of each and configures it, and every
 * burst the data source yields is encoded, sent through the channel, decoded and logged in a
 * table. The selection and configure handlers share the Selected_* fields and the IsSetup_* flags
 * with btnGo_Click, which calls Setup only on plugins not yet set up. A run calls Setup as needed,
 * then Reset, TestLoop and SaveResults in that order. Sample_Log stays null until the first run,
 * and the export buttons turn it into a CSV or a line-per-cell text file.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Data;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System;
using System.Linq;
using System.Reflection;
using Plugin_SDK;
using Microsoft.Win32;

namespace CodeChannelTester
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        #region TESTBED FUNCTIONS AND TOOLS

        /// <summary>
        /// RefreshPlugins fills these lists, and the constructor binds each combo box to the list
        /// instance that exists at that moment.
        /// </summary>
        private List<DataSource> Available_DataSource;
        private List<Code> Available_Code;
        private List<Channel> Available_Channel;

        /// <summary>
        /// Each field holds the object chosen in its combo box and stays null until a selection is
        /// made.
        /// </summary>
        private DataSource Selected_DataSource;
        private Code Selected_Code;
        private Channel Selected_Channel;

        /// <summary>
        /// Each flag is true once Setup has run on the current selection, and is cleared whenever
        /// that selection changes or is reconfigured.
        /// </summary>
        private bool IsSetup_DataSource;
        private bool IsSetup_Code;
        private bool IsSetup_Channel;

        /// <summary>
        /// Holds the results of the last run, with one row per burst; Reset replaces it, and the
        /// export handlers read it.
        /// </summary>
        private System.Data.DataTable Sample_Log;

        /// <summary>
        /// Execute new setup.
        /// </summary>
        public MainWindow()
        {
            // This call runs first because the bindings below capture the list objects by
            // reference, so the lists must already exist and be filled.
            RefreshPlugins();
            InitializeComponent();
            // Each combo box shows the Name property of every plugin instance in its bound list.
            cmbDataSource.DisplayMemberPath = "Name";
            cmbDataSource.SetBinding(ComboBox.ItemsSourceProperty, new System.Windows.Data.Binding() { Source = Available_DataSource });
            cmbCode.DisplayMemberPath = "Name";                                                       
            cmbCode.SetBinding(ComboBox.ItemsSourceProperty, new System.Windows.Data.Binding() { Source = Available_Code });
            cmbChannel.DisplayMemberPath = "Name";                                                   
            cmbChannel.SetBinding(ComboBox.ItemsSourceProperty, new System.Windows.Data.Binding() { Source = Available_Channel });
        }

        /// <summary>
        /// Re-gather plugins from disk
        /// </summary>
        public void RefreshPlugins()
        {
            Available_DataSource = new List<DataSource>();
            Available_Code = new List<Code>();
            Available_Channel = new List<Channel>();

            // CodeBase is a URI string, so LocalPath converts it to a file path; the Plugins
            // folder beside the assembly is then searched, including subfolders.
            string exePath = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
            string rootPath = Path.Combine(Path.GetDirectoryName(exePath), "Plugins");

            foreach (string filename in Directory.EnumerateFiles(rootPath, "*.dll", SearchOption.AllDirectories))
            {
                // An exception from one DLL is shown to the user, and loading continues with the
                // next file.
                try
                {
                    LoadPlugin(filename);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Loads all DataSource, Code and Channel types exported by a plugin DLL
        /// </summary>
        /// <param name="filename">Full path to plugin DLL</param>
        public void LoadPlugin(string filename)
        {
            // Loads the assembly from the exact path, then inspects only its public exported
            // types.
            Assembly DLL = Assembly.LoadFile(filename);

            // The three checks are independent, so a type assignable to two bases gets a separate
            // new instance in each list.
            foreach (Type type in DLL.GetExportedTypes())
            {
                if (typeof(DataSource).IsAssignableFrom(type))
                {
                    // Activator.CreateInstance needs a usable parameterless constructor; if it
                    // throws, the rest of this DLL's types are skipped, but instances already
                    // added stay listed.
                    Available_DataSource.Add((DataSource)Activator.CreateInstance(type));
                }
                if (typeof(Code).IsAssignableFrom(type))
                {
                    Available_Code.Add((Code)Activator.CreateInstance(type));
                }
                if (typeof(Channel).IsAssignableFrom(type))
                {
                    Available_Channel.Add((Channel)Activator.CreateInstance(type));
                }
            }
        }

        private void cmbDataSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Selected_DataSource = (DataSource)cmbDataSource.SelectedValue;
            // The configure button is usable only for plugins that report themselves as
            // Configurable.
            btnDataSource.IsEnabled = Selected_DataSource.Configurable;
            // Clearing the flag makes the next Go press call Setup on the newly chosen plugin.
            IsSetup_DataSource = false;
        }

        private void cmbCode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Selected_Code = (Code)cmbCode.SelectedValue;
            btnCode.IsEnabled = Selected_Code.Configurable;
            IsSetup_Code = false;
        }

        private void cmbChannel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Selected_Channel = (Channel)cmbChannel.SelectedValue;
            btnChannel.IsEnabled = Selected_Channel.Configurable;
            IsSetup_Channel = false;
        }

        private void btnDataSource_Click(object sender, RoutedEventArgs e)
        {
            if (Selected_DataSource == null) return;
            // Configure may change settings, so the plugin is marked for a fresh Setup before the
            // next run.
            Selected_DataSource.Configure();
            IsSetup_DataSource = false;
        }

        private void btnCode_Click(object sender, RoutedEventArgs e)
        {
            if (Selected_Code == null) return;
            Selected_Code.Configure();
            IsSetup_Code = false;
        }

        private void btnChannel_Click(object sender, RoutedEventArgs e)
        {
            if (Selected_Channel == null) return;
            Selected_Channel.Configure();
            IsSetup_Channel = false;
        }

        /// <summary>
        /// Refuses to run until all three plugins are chosen and every Configurable one reports
        /// Configured; otherwise it sets up the plugins and runs one full test.
        /// </summary>
        private void btnGo_Click(object sender, RoutedEventArgs e)
        {
            // Pre-Flight checks.
            if (Selected_DataSource == null || Selected_Code == null || Selected_Channel == null
                || (Selected_DataSource.Configurable && !Selected_DataSource.Configured)
                || (Selected_Code.Configurable && !Selected_Code.Configured)
                || (Selected_Channel.Configurable && !Selected_Channel.Configured))
            {
                // Collects one line per problem; for example, a missing Code together with an
                // unconfigured Channel gives two lines in the message box.
                StringBuilder sb = new StringBuilder();
                if (Selected_DataSource == null) sb.AppendLine("DataSource not selected.");
                else if (Selected_DataSource.Configurable && !Selected_DataSource.Configured) sb.AppendLine("DataSource requires configuration.");
                if (Selected_Code == null) sb.AppendLine("Code not selected.");
                else if (Selected_Code.Configurable && !Selected_Code.Configured) sb.AppendLine("Code requires configuration.");
                if (Selected_Channel == null) sb.AppendLine("Channel not selected.");
                else if (Selected_Channel.Configurable && !Selected_Channel.Configured) sb.AppendLine("Channel requires configuration.");
                MessageBox.Show(sb.ToString());
            }
            else
            {
                // Setup runs only for plugins whose flag was cleared; if only the Code selection
                // changed since the last run, only Code.Setup is called.
                if (!IsSetup_DataSource)
                {
                    Selected_DataSource.Setup();
                    IsSetup_DataSource = true;
                }
                if (!IsSetup_Code)
                {
                    Selected_Code.Setup();
                    IsSetup_Code = true;
                }
                if (!IsSetup_Channel)
                {
                    Selected_Channel.Setup();
                    IsSetup_Channel = true;
                }

                // Reset builds a new log and resets all three plugins before TestLoop reads
                // bursts, so each run starts from a fresh state and an empty table.
                Reset();
                TestLoop();
                SaveResults();
            }
        }

        /// <summary>
        /// Resets the simulation and sets up the results table.
        /// </summary>
        private void Reset()
        {
            // Columns are typed as BitArray or SoftBurst so the export routines can choose a
            // formatter by checking the column's DataType.
            Sample_Log = new System.Data.DataTable();
            Sample_Log.Columns.Add("SampleNumber", typeof(System.Int64));
            Sample_Log.Columns.Add("Input", typeof(System.Collections.BitArray));
            Sample_Log.Columns.Add("Encoded", typeof(SoftBurst));
            Sample_Log.Columns.Add("Error", typeof(SoftBurst));
            Sample_Log.Columns.Add("Received", typeof(SoftBurst));
            Sample_Log.Columns.Add("Output", typeof(System.Collections.BitArray));
            Sample_Log.Columns.Add("Success", typeof(bool));

            // Plugins are reset in source, code, channel order after the table exists.
            Selected_DataSource.Reset();
            Selected_Code.Reset();
            Selected_Channel.Reset();
        }

        private void TestLoop()
        {
            // Starts at 0 and is pre-incremented when stored, so the first row is numbered 1.
            int SampleNumber = 0;
            BitArray InputData;
            SoftBurst Encoded;
            SoftBurst Transmit_Error;
            SoftBurst Received_Sample;
            BitArray FinalData;
            bool Success;

            // The data source ends the run by returning null from GetNextBurst.
            while ((InputData = Selected_DataSource.GetNextBurst()) != null)
            {
                // The encoder receives a clone, so the BitArray stored in InputData is the one
                // later compared with the decoded output.
                Encoded = Selected_Code.EncodeBurst(InputData.Clone() as BitArray);
                Received_Sample = Selected_Channel.CarryTransmission(Encoded.Copy());
                // The channel's own LastError is preferred; only when it is null is the error
                // computed with SoftBurst.EditDifference between the sent and received bursts.
                Transmit_Error = Selected_Channel.LastError;
                if (Selected_Channel.LastError == null) Transmit_Error = SoftBurst.EditDifference(Encoded, Received_Sample);
                FinalData = Selected_Code.DecodeBurst(Received_Sample.Copy());
                // A burst counts as a success only when the decoded bits match the input exactly,
                // both in length and in every bit.
                Success = BitArrayEqual(InputData, FinalData);
                System.Data.DataRow r = Sample_Log.NewRow();
                r["SampleNumber"] = ++SampleNumber;
                r["Input"] = InputData;
                r["Encoded"] = Encoded;
                r["Error"] = Transmit_Error;
                r["Received"] = Received_Sample;
                r["Output"] = FinalData;
                r["Success"] = Success;
                Sample_Log.Rows.Add(r);
            }
        }

        public void SaveResults()
        {

        }
        #region UTILITY FUNCTIONS

        /// <summary>
        /// Compares two BitArrays for equality.
        /// </summary>
        /// <param name="b1">First BitArray.</param>
        /// <param name="b2">Second BitArray.</param>
        /// <returns>True if equal.</returns>
        private bool BitArrayEqual(BitArray b1, BitArray b2)
        {
            // Differing lengths fail at once, so the element loop below never indexes past the
            // shorter array.
            if (b1.Count != b2.Count) return false;
            for (int i = 0; i < b1.Count; i++)
            {
                // Returns at the first differing bit; two empty arrays compare equal.
                if (b1[i] != b2[i]) return false;
            }
            return true;
        }

        /// <summary>
        /// Converts a BitArray to a human-readable string where "1=1" and "0=0" and ordered beginning to end.
        /// </summary>
        /// <param name="ba">BitArray.</param>
        /// <returns>human-readable string.</returns>
        private string BitArrayString(BitArray ba)
        {
            // Index 0 is written first; for example, bits true, false, true give "101".
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < ba.Count; i++)
                result.Append(ba[i] ? "1" : "0");
            return result.ToString();
        }

        /// <summary>
        /// Converts a SoftBurst to a human-readable string where positive is preceded by + and negative symbols are native to number.
        /// </summary>
        /// <param name="burst">SoftBurst.</param>
        /// <returns>Human-readable string.</returns>
        private string SoftBurstString(SoftBurst burst)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < burst.BurstData.Length; i++)
            {
                // Clamping keeps each value within three integer digits, so every entry is seven
                // characters; for example, -1500 becomes "-999.99".
                double s = clamp(burst.BurstData[i], -999.99, 999.99);
                string sr = s < 0 ? "" : "+";
                // The format pads and rounds; 3.14159 becomes "+003.14", and -2.5 gets its own
                // sign from the format, giving "-002.50".
                sr += String.Format("{0:000.00}", s);
                result.Append(sr);
                if (i < burst.BurstData.Length - 1) result.Append(" ");
            }
            return result.ToString();
        }

        /// <summary>
        /// Clamps val to the range of [min, max].
        /// </summary>
        /// <param name="val">Clampee.</param>
        /// <param name="min">Minimum result.</param>
        /// <param name="max">Maximum result.</param>
        /// <returns>Clamped result.</returns>
        static double clamp(double val, double min, double max)
        {
            // The max check runs first; a NaN fails both comparisons and is returned unchanged.
            if (val >= max) return max;
            if (val <= min) return min;
            return val;
        }

        /// <summary>
        /// Converts a datatable to a comma-separated text file.
        /// </summary>
        /// <param name="dt">DataTable to convert.</param>
        /// <param name="filename">Filename on disk to save to.</param>
        private void DT_to_CSV(DataTable dt, string filename)
        {
            StringBuilder fileContent = new StringBuilder();

            // The header quotes each column name and separates names with a comma and a space,
            // ending the row with a newline.
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                fileContent.Append("\"");
                fileContent.Append(dt.Columns[i].ColumnName);
                fileContent.Append("\"");
                fileContent.Append(i < dt.Columns.Count - 1 ? ", " : Environment.NewLine);
            }

            // Each cell is quoted, and BitArray or SoftBurst cells use the formatters above
            // instead of ToString.
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                for (int i = 0; i < dt.Columns.Count; ++i)
                {
                    fileContent.Append("\"");
                    if (dt.Columns[i].DataType == typeof(BitArray)) fileContent.Append(BitArrayString((BitArray)(dt.Rows[j][i])));
                    else if (dt.Columns[i].DataType == typeof(SoftBurst)) fileContent.Append(SoftBurstString((SoftBurst)(dt.Rows[j][i])));
                    else fileContent.Append(dt.Rows[j][i].ToString());
                    fileContent.Append("\"");
                    fileContent.Append(i < dt.Columns.Count - 1 ? ", " : Environment.NewLine);
                }
            }

            // The whole text is built in memory and written in a single call, replacing any
            // existing file.
            File.WriteAllText(filename, fileContent.ToString());
        }

        /// <summary>
        /// Converts a datatable to a large text file with lines and spaces in between those lines.
        /// </summary>
        /// <param name="dt">DataTable to convert.</param>
        /// <param name="filename">Filename on disk to save to.</param>
        private void DT_to_Lines(DataTable dt, string filename)
        {
            StringBuilder fileContent = new StringBuilder();

            // Column names come first, one per line, followed by one blank line.
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                fileContent.AppendLine(dt.Columns[i].ColumnName);
            }
            fileContent.AppendLine();

            // Each row is written as one line per cell in column order; with this log's seven
            // columns, a row takes seven lines plus a separator.
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                for (int i = 0; i < dt.Columns.Count; ++i)
                {
                    if (dt.Columns[i].DataType == typeof(BitArray)) fileContent.AppendLine(BitArrayString((BitArray)(dt.Rows[j][i])));
                    else if (dt.Columns[i].DataType == typeof(SoftBurst)) fileContent.AppendLine(SoftBurstString((SoftBurst)(dt.Rows[j][i])));
                    else fileContent.AppendLine(dt.Rows[j][i].ToString());
                }
                // The blank line separates one row's block from the next.
                fileContent.AppendLine();
            }

            File.WriteAllText(filename, fileContent.ToString());
        }

        #endregion

        private void btnExportCSV_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is exported before the first run, because Sample_Log is still null.
            if (Sample_Log is null) return;
            try
            {
                // Configure save file dialog box
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.FileName = "output1"; // Default file name
                dlg.DefaultExt = ".csv"; // Default file extension
                dlg.Filter = "Comma-Separated Values File (.csv)|*.csv"; // Filter files by extension

                // Show save file dialog box
                Nullable<bool> result = dlg.ShowDialog(this);

                // Process save file dialog box results
                if (result != true) return;

                // Save document
                string filename = dlg.FileName;
                // Errors from the dialog or from writing the file are caught below and shown in a
                // message box.
                DT_to_CSV(Sample_Log, filename);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void btnExportLines_Click(object sender, RoutedEventArgs e)
        {
            // Matches the CSV export, but writes the line-per-cell listing to a .txt file.
            if (Sample_Log is null) return;
            try
            {
                // Configure save file dialog box
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.FileName = "output1"; // Default file name
                dlg.DefaultExt = ".txt"; // Default file extension
                dlg.Filter = "Listing of cells on separate lines (.txt)|*.txt"; // Filter files by extension

                // Show save file dialog box
                Nullable<bool> result = dlg.ShowDialog(this);

                // Process save file dialog box results
                if (result != true) return;

                // Save document
                string filename = dlg.FileName;
                // Runs only when the dialog returned true; a cancel or close leaves the method
                // before this point.
                DT_to_Lines(Sample_Log, filename);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }


        #endregion
    }
}
