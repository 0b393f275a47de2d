/*
 * Shows one burst's values in an editable grid and writes the edited values back into that same
 * burst when the user confirms. Each row keeps its index, its original value and a modified value
 * that starts equal to the original. The OK button copies the rows back and closes the window. The
 * OK-all button first asks the user and, if they agree, also switches the owning channel into
 * reuse mode. Closing the window any other way writes nothing back.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using CodeChannelTester;

namespace Plugin_Channel_Manual
{
    /// <summary>
    /// Interaction logic for SoftBurstAdjust.xaml
    /// </summary>
    public partial class SoftBurstAdjust : Window
    {
        /// <summary>
        /// This class defines the data that is shown in the grid
        /// </summary>
        public class BurstDeltaItem
        {
            private int _index;
            private double _original;
            private double _modified;

            public int Index { get { return _index; } }
            public double Original { get { return _original; } }
            /// <summary>
            /// This is the only settable property, so the grid binding can write edits to this
            /// column alone.
            /// </summary>
            public double Modified { get { return _modified; } set { _modified = value;  } }

            public BurstDeltaItem(int idx, double origVal)
            {
                _index = idx;
                _original = origVal;
                _modified = origVal;
            }

            public static List<BurstDeltaItem> ListFromBurst(SoftBurst sb)
            {
                List<BurstDeltaItem> items = new List<BurstDeltaItem>();
                for (int i=0; i < sb.BurstData.Length; i++)
                {
                    items.Add(new BurstDeltaItem(i, sb.BurstData[i]));
                }
                return items;
            }
        }

        /// <summary>
        /// These hold the information we need to actually use to modify the burst data before returning it.
        /// </summary>
        public List<BurstDeltaItem> BurstArray;
        public SoftBurst Burst;
        public Plugin_Channel_Manual Plugin;

        public SoftBurstAdjust(SoftBurst burst, Plugin_Channel_Manual plugin)
        {
            Burst = burst;
            Plugin = plugin;
            InitializeComponent();

            // The rows are built after InitializeComponent, so dgBurst exists when its ItemsSource
            // is set. Row i holds BurstData[i].
            BurstArray = BurstDeltaItem.ListFromBurst(Burst);
            dgBurst.ItemsSource = BurstArray;
        }
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {

            // Every row is copied back by its stored index, unchanged rows included. The writes go
            // into the caller's burst object itself.
            foreach (BurstDeltaItem bdi in BurstArray) Burst.BurstData[bdi.Index] = bdi.Modified;
            Close();
        }

        private void btnOKAll_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult askUseAll = MessageBox.Show(this, "Use the difference between input and output channel values for all future bursts?", "Use for all?", MessageBoxButton.OKCancel);
            if (askUseAll.HasFlag(MessageBoxResult.OK))
            {
                // The flag is set before the edits are applied. The channel works out the error
                // from those edits once the dialog closes.
                Plugin.UseForAll = true;
                btnOK_Click(sender, e);
            }
        }
    }
}
