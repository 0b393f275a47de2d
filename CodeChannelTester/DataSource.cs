using System.Collections;
using Plugin_SDK;

namespace CodeChannelTester {
    /// <summary> Base class for all data sources.  Must be overridden to define behavior specific to a particular source</summary>
    public abstract class DataSource : Plugin_Configurable {

        /// <summary> Retrieves a burst of data from the data source</summary>
        /// <returns>A block of bits</returns>
        public abstract BitArray GetNextBurst();

    }
}
