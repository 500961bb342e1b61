/*
 * Exposes the application's settings through one shared, synchronized instance that callers reach
 * via Default. Its single read-only, application-scoped string holds a web service URL, which
 * comes from configuration or falls back to the attribute's default value.
 */
namespace ExportXML.Properties {
    using System.CodeDom.Compiler;
    using System.Configuration;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so that threads sharing it read and write settings one
        /// at a time.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/WS/DrateVioVirtual.asmx")]
        public string ExportXML_DrateVioVirtual_DrateVioVirtual {
            get {
                // The key string must match the property name, because the base class indexer
                // finds settings by property name.
                return ((string)(this["ExportXML_DrateVioVirtual_DrateVioVirtual"]));
            }
        }
    }
}
