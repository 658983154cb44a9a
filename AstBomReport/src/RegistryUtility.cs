namespace AstBomReport
{
    /// <summary>The report part's settings, under a registry key of its own.</summary>
    public static partial class RegistryUtility
    {
        public const string Key = "HKEY_CURRENT_USER\\Software\\AstBomReport";

        /// <summary>The folders (separated by ';') where a template's XSL file is looked for.</summary>
        public static string XSLTPath
        {
            get { return System.Convert.ToString(Microsoft.Win32.Registry.GetValue(Key, "XSLTPath", "")); }
        }

        /// <summary>The template the designer showed last, as "location/key"; null when none was.</summary>
        public static string LastOpenTemplate
        {
            get { return (string)Microsoft.Win32.Registry.GetValue(Key, "LastOpenTemplate", null); }
            set { Microsoft.Win32.Registry.SetValue(Key, "LastOpenTemplate", value); }
        }

        /// <summary>"1" lets the designer edit the Advance templates.</summary>
        public static string DSCMode
        {
            get { return System.Convert.ToString(Microsoft.Win32.Registry.GetValue(Key, "DSCMode", "")); }
        }
    }
}
