/*
 * Fixed numeric identifiers for the template designer. ePrompts values are cast to long and passed
 * to BomDbAccess.getPrompt together with English fallback text, which is how the clone and export
 * dialogs label their title and buttons. The other enums give tree icon indices, a report category
 * the designer's tree skips, and the success result code.
 */
namespace DotNetRoots
{
    /// <summary>The template designer's prompt numbers (BomDbAccess.getPrompt; the form passes the English
    /// default), its tree icons (indices into imgLayout) and the report categories it treats apart.</summary>
    public static class Constants
    {
        /// <summary>
        /// Every value is given explicitly, so reordering or inserting names leaves the existing
        /// numbers unchanged. The two command entries stand apart from the run that begins with
        /// kAdjustBomOnDrawing.
        /// </summary>
        public enum ePrompts
        {
            /// <summary>
            /// Both the clone and the export dialogs label their buttons with these two prompts.
            /// </summary>
            kCmd_OK = 27005,
            kCmd_Cancel = 27006,
            kAdjustBomOnDrawing = 27200,
            kAdvanceTemplates = 27201,
            kAlignBottoms = 27202,
            kAlignCenters = 27203,
            kAlignLeft = 27204,
            kAlignLefts = 27205,
            kAlignMiddles = 27206,
            kAlignRight = 27207,
            kAlignRights = 27208,
            kAlignToGrid = 27209,
            kAlignTops = 27210,
            kBold = 27211,
            kBringToFront = 27212,
            kBullets = 27213,
            kCenter = 27214,
            kCenterHoriz = 27215,
            kCmdExit = 27216,
            kDecreaseHorizSpace = 27217,
            kDecreaseIndent = 27218,
            kDecreaseVertSpace = 27219,
            kDeleteTemplate = 27220,
            kEdit = 27221,
            kEditJobProperties = 27222,
            kGroupBy = 27223,
            kIncreaseHorizSpace = 27224,
            kIncreaseIndent = 27225,
            kIncreaseVertSpace = 27226,
            kItalic = 27227,
            kJustify = 27228,
            kMakeHorizSpaceEqual = 27229,
            kMakeSameHeight = 27230,
            kMakeSameSize = 27231,
            kMakeSameWidth = 27232,
            kMakeVertSpaceEqual = 27233,
            kMnu_Borders = 27234,
            kMnu_Content = 27235,
            kMnu_EditUnits = 27236,
            kMnu_File = 27237,
            kMnu_InsGroupHeader = 27238,
            kMnu_PageSetup = 27239,
            kMnu_ReportContains = 27240,
            kMnu_Sorting = 27241,
            kName = 27242,
            kOther = 27243,
            kProjectTemplates = 27244,
            kRemoveHorizSpace = 27245,
            kRemoveVertSpace = 27246,
            kSaveTemplate = 27247,
            kSelectXSLFile = 27248,
            kSendToBack = 27249,
            kSizeToGrid = 27250,
            kTemplateCopy = 27251,
            kTemplateDelete = 27252,
            kTemplateEditorTitle = 27253,
            kTemplateExport = 27254,
            kTemplateImport = 27255,
            kTemplateKey = 27256,
            kTemplateRename = 27257,
            kTemplateSave = 27258,
            kToolBarcode = 27259,
            kToolCheckBox = 27260,
            kToolLabel = 27261,
            kToolPicture = 27262,
            kToolPointer = 27263,
            kToolShape = 27264,
            kToolTextBox = 27265,
            kUnderline = 27266,
            kUse = 27267,
            kUserTemplates = 27268,
            kViewGrid = 27269,
            kZoomIn = 27270,
            kZoomOut = 27271,
        }

        /// <summary>
        /// These values are indices into the icon list, so they must match the order of its images.
        /// </summary>
        public enum eIcons
        {
            kIconTemplate = 0,
            kIconReport = 1,
            kIconAdvanceReport = 2,
        }

        public enum eReportCategories
        {
            /// <summary>The sorting groups, which the designer's tree leaves out.</summary>
            kSortingGroupKey = 2,
        }

        public enum eBomResult
        {
            /// <summary>
            /// Zero marks success.
            /// </summary>
            kBomOkay = 0,
        }
    }
}
