/*
 * Typed access to application-scoped settings. Each value is read from the configuration file,
 * with the value in its DefaultSettingValue attribute used when the file has none. Application
 * scope means there are no setters, so a value changes only by editing the configuration.
 */
namespace Qualetec.DorlaBex.FenviRen {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// One shared instance wrapped by ApplicationSettingsBase.Synchronized, so all access goes
        /// through a synchronized wrapper. Default always returns this instance.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Defaults to "DorlaBexService".
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DorlaBexService")]
        public string ServiceName {
            get {
                return ((string)(this["ServiceName"]));
            }
        }
        
        /// <summary>
        /// Defaults to "local".
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("local")]
        public string HostName {
            get {
                return ((string)(this["HostName"]));
            }
        }
        
        /// <summary>
        /// Stored as an int, with a default of 8083.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8083")]
        public int ServicePort {
            get {
                return ((int)(this["ServicePort"]));
            }
        }
        
        /// <summary>
        /// The default is the literal text "Database".
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Database")]
        public string ConnectionString {
            get {
                return ((string)(this["ConnectionString"]));
            }
        }
        
        /// <summary>
        /// Stored as an int, with a default of 60.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int SnapshotFrequent {
            get {
                return ((int)(this["SnapshotFrequent"]));
            }
        }
        
        /// <summary>
        /// Defaults to "DatabaseBackup".
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DatabaseBackup")]
        public string DatabaseBackupLocation {
            get {
                return ((string)(this["DatabaseBackupLocation"]));
            }
        }
        
        /// <summary>
        /// Stored as an int, with a default of 7.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7")]
        public int CheckUpdateIntervalDay {
            get {
                return ((int)(this["CheckUpdateIntervalDay"]));
            }
        }
    }
}
