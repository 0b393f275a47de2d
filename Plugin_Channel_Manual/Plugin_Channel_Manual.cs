/*
 * Lets a user edit each burst by hand in a modal window and records the resulting change as the
 * last error. Once the user chooses to reuse that change, later bursts have it added without the
 * window being shown. Reset returns the channel to per-burst editing.
 */
using System;
using System.Linq;

using System.Windows;
using System.Windows.Controls;

using CodeChannelTester;

namespace Plugin_Channel_Manual
{
    public class Plugin_Channel_Manual : Channel
    {
        private SoftBurst _LastError = null;
        public override string Name { get { return "Manual Error Specification"; } }
        public override string Description { get { return "User can manually adjust burst traffic to induce custom errors."; } }
        public override Version Version { get { return new Version(1, 0); } }
        /// <summary>
        /// This is set by the dialog's OK-all button. While it is true, CarryTransmission skips the
        /// window.
        /// </summary>
        public bool UseForAll = false;

        public override bool Configurable { get { return false; } }
        public override bool Configured { get { return true; } }

        public override SoftBurst LastError
        {
            get { return _LastError; }
        }

        public override void Reset()
        {
            UseForAll = false;
            _LastError = null;
        }

        public override SoftBurst CarryTransmission(SoftBurst transmission)
        {
            if (UseForAll)
            {
                // Only the overlapping prefix is changed. For example, a 6-value burst with a
                // 4-value error gets only its first 4 values offset.
                int maxIdx = Math.Min(LastError.BurstData.Length, transmission.BurstData.Length);
                for (int i=0; i < maxIdx; i++)
                {
                    transmission.BurstData[i] += LastError.BurstData[i];
                }
                return transmission;
            }
            else
            {
                // Keep a copy of the transmission, let the window edit the original,
                // then take the difference to find the applied error.
                SoftBurst interceptCopy = transmission.Copy();
                SoftBurstAdjust sba = new SoftBurstAdjust(transmission, this);
                sba.ShowDialog();

                // This is computed after ShowDialog returns, so it includes any edits written back
                // on OK. The reuse branch does not update it, so the same error keeps being
                // applied.
                _LastError = SoftBurst.EditDifference(interceptCopy, transmission);
                return transmission;
            }
        }
    }
}
