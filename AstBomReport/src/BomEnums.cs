namespace AstBomReport
{
    /// <summary>The kinds of group the report tree is built from (see BomLogicGroup.createGroup).</summary>
    public enum LogicGroupType
    {
        kTopGroup,
        kCategAll,
        kCategAllBeams,
        kCategAllBentBeams,
        kCategAllCompoundBeams,
        kCategAllPlates,
        kCategAllBolts,
        kCategAllArticles,
        kCategAllConnectorPatterns,
        kAssembly,
        kMainPart,
        kCategAllWithSummaryBeams,
        kCategAllWithSummaryBentBeams,
        kCategAllWithSummaryCompoundBeams,
        kCategAllWithSummaryPlates,
        kCategAllWithSummaryBolts,
        kCategAllWithSummaryArticles,
        kCategAllWithSummaryConnectors,
        kCategAllWithSummaryDstv,
        kCategAllWithSummaryDstvBeam,
        kCategAllWithSummaryDstvPlate,
        kCategCompoundBeam,
        kCategDetailDrawing,
        kCategDetailDrawingsForObject,
        kCategDetailDrawingWithMGroup,
        kCategDetailDrawingWithSections,
        kCategAllDetails,
    }

    /// <summary>The kinds of report item (see BomLogicItem.createLogicItem).</summary>
    public enum LogicItemType
    {
        kUnknown,
        kArticle,
        kBeam,
        kBeamBent,
        kBeamCompound,
        kBoltShop,
        kBoltSite,
        kConnectorPattern,
        kPlate,
        kDetailDrawing,
        kDetail,
    }

    /// <summary>
    /// Model object kinds. kBeams..kConnectors (0..6) index BomDbAccess.SteelObjectNames, the
    /// category names; the others are the bit positions of a template's VisibleItems mask.
    /// </summary>
    public enum eSteelObjects
    {
        kBeams = 0,
        kBentBeams = 1,
        kCompoundBeams = 2,
        kPlates = 3,
        kBolt = 4,
        kArticels = 5,
        kConnectors = 6,
        kBeam = 7,
        kPlate = 8,
        kBoltPattern = 9,
        kBoltPatternOnSite = 10,
        kConnectorPattern = 11,
        kArticle = 12,
        kBentBeam = 13,
        kCompoundBeam = 14,
        kExplodedBolt = 15,
        kMappingBolt = 16,
        kMainPartObject = 17,
        kSinglePartObject = 18,
        kOverView = 19,
        kNut = 20,
        kWasher = 21,
        kDetail = 22,
        kDetailDrawing = 23,
        kLast = 24,
    }

    /// <summary>A template's Type: which group tree the report is built from.</summary>
    public enum eBomTemplateType
    {
        kTotalPartsProfileTypes = 1,
        kContourPlates = 2,
        kArticlesByPrevPartsOrSingleParts = 3,
        kContourPlatesAndSummary = 4,
        kPartsAndSummaryByAssemblies = 5,
        kBomTestLists = 6,
        kPartsAndSummary = 7,
        kPartsByProfileTypes = 8,
        kCompoundBeamsByPrevParts = 9,
        kDetailDrawingsByType = 10,
        kDetailDrawingsByTypeWithDetailItems = 11,
        kAllDetailObjects = 12,
        kDetailObjectsWithoutDetailDrawings = 13,
    }

    /// <summary>The template types whose records are structured items (//SItem).</summary>
    public enum eTemplateType
    {
        kQuabtityTakeOff = 3,
        kStructuredRepr = 5,
    }

    /// <summary>A template's StartLevel.</summary>
    public enum eStartLevel
    {
        kMainparts = 2,
    }

    /// <summary>The category of a report type (BomDbAccess.getTemplateCategory).</summary>
    public enum TemplateCategory
    {
        kStructuredRpx = 3,
    }

    public enum eSortType
    {
        kAlpha,
        kAlphaNumeric,
        kNumericOnly,
    }

    public enum eSortingDirection
    {
        kUp,
        kDown,
    }

    /// <summary>The drawing type code a detail drawing carries in the model extract.</summary>
    public enum eDrawingType
    {
        kMainPart = 1,
        kSinglepart = 2,
        kOverview = 3,
        kOverView = 3,
    }

    /// <summary>Which database a template lives in.</summary>
    public enum eReportLocation
    {
        kAdvance = 0,
        kUser = 1,
        kProject = 2,
    }

    /// <summary>Which model extract ShowBom reads.</summary>
    public enum eModelExtractOptions
    {
        kUseDetailDwg,
        kUseFromDb,
        kUseExtractExample,
    }
}
