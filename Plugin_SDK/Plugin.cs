using System;

namespace Plugin_SDK {
    /// <summary> Abstract base class for plugins.  Provides defaults and some required methods for all </summary>
    public abstract class Plugin {

        /// <summary> Plugin name. </summary>
        public abstract string Name { get; }
        /// <summary> Plugin description</summary>
        public abstract string Description { get; }
        /// <summary> Plugin version</summary>
        public abstract Version Version { get; }
    }


    /// <summary> Abstract base class for plugins that can be configured</summary>
    public abstract class Plugin_Configurable : Plugin {


        /// <summary> Returns whether a plugin is configurable</summary>
        public abstract bool Configurable { get; }
        /// <summary> Returns whether a plugin has been configured</summary>
        public abstract bool Configured { get; }

        /// <summary> Method that starts plugin configuration.  This method can do whatever is necessary to configure the plugin:
        /// it may start a new thread or display an dialog box.  It is , however, expected that the method blocks until configuration
        /// is done</summary>
        public virtual void Configure() {

        }


        /// <summary> Method called before a simulation starts. </summary>
        public virtual void Setup() {

        }


        /// <summary> Method called after a simulation ends.  This method must deallocate all allocated resources (open files, memory)
        /// and reinitialize variables</summary>
        public virtual void Reset() {

        }
    }
}
