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
    }
}
