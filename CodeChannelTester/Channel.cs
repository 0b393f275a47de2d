using Plugin_SDK;

namespace CodeChannelTester {
    /// <summary> Base class for a communications channel. Must be overridden to define channel behavior</summary>
    public abstract class Channel : Plugin_Configurable {

        /// <summary> Sends a soft-value encoded transmission over a simulated channel</summary>
        /// <param name="transmission">The transmission to send over the channel</param>
        /// <returns>The transmission after going over the channel</returns>
        public abstract SoftBurst CarryTransmission(SoftBurst transmission);

        /// <summary> Returns the last error vector of this channel; null unless overridden</summary>
        public virtual SoftBurst LastError { get { return null; } }

    }
}
