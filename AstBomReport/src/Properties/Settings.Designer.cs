namespace AstBomReport.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Legt das Auswertedokument-Dateiname fest. Sie können <app>.<host>.config eine Settingselement hinzufügen, um den per-Computer oder per-Anwendung. Wert von RpxFileName zu überschreiben.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("report.rpx")]
        public string RpxFileName {
            get {
                return ((string)(this["RpxFileName"]));
            }
        }
        
        /// <summary>
        /// Legt den Datenquelldatei-Dateiname fest. Sie können <app>.<host>.config eine Settingselement hinzufügen, um den per-Computer oder per-Anwendung. Wert von XmlDataSource zu überschreiben.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ProcessXml.xml")]
        public string XmlDataSource {
            get {
                return ((string)(this["XmlDataSource"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ExtractExample.xml")]
        public string XmlExtractExample {
            get {
                return ((string)(this["XmlExtractExample"]));
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\export.temp")]
        public string PathImport {
            get {
                return ((string)(this["PathImport"]));
            }
            set {
                this["PathImport"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\export.temp")]
        public string PathExport {
            get {
                return ((string)(this["PathExport"]));
            }
            set {
                this["PathExport"] = value;
            }
        }
    }
}
