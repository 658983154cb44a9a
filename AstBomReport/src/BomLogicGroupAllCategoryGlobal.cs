/*
 * Category group that chooses which string getPositionNumberToTestIfEqual returns for each item.
 * It returns the main part number by default, or the item's NumP when GroupByMainPartNumber is
 * turned off.
 */
namespace AstBomReport
{
    public class BomLogicGroupAllCategoryGlobal : BomLogicGroupAllCategory
    {

        // members
        private bool m_bGroupByMainPartNumber;

        // constructor
        public BomLogicGroupAllCategoryGlobal(LogicGroupType nType)
            : base(nType)
        {
            // On by default, so every item reports its main part number unless the property is
            // cleared.
            m_bGroupByMainPartNumber = true;
        }

        public override string getPositionNumberToTestIfEqual(BomLogicItem item)
        {
            if (m_bGroupByMainPartNumber)
            {
                return item.m_myItem.MainPartNum;
            }

            return item.m_myItem.NumP;
        }
        // properties
        public bool GroupByMainPartNumber
        {
            get { return m_bGroupByMainPartNumber; }
            set { m_bGroupByMainPartNumber = value; }
        }
    }
}
