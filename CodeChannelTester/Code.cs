using System.Collections;
using Plugin_SDK;

namespace CodeChannelTester {
    /// <summary> Base class for all codes.  Must be overridden to define behavior specific to a channel code</summary>
    public abstract class Code : Plugin_Configurable{

        /// <summary> Takes a block of input bits and turns it into a soft-value transmission </summary>
        /// <param name="inStream">Input bit stream</param>
        /// <returns>Soft-value encoded transmission</returns>
        public abstract SoftBurst EncodeBurst(BitArray inStream);
        /// <summary> Takes a received transmission and converts it into a bit sequence </summary>
        /// <param name="inStream">Received transmission</param>
        /// <returns>Decoded bit sequence</returns>
        public abstract BitArray DecodeBurst(SoftBurst inStream);
    }
}
