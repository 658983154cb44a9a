/*
 * Group whose quantity step runs the base calculation first and then multiplies each child item's
 * explicit and plain quantity by that item's main part quantity.
 */
using DSCROOTSCOMLib;

namespace AstBomReport
{
    public class BomLogicGroupAllCategory : BomLogicGroup
    {
        #region Constructor

        public BomLogicGroupAllCategory(LogicGroupType nType)
            : base(nType)
        {
        }
        #endregion
        #region Methods

        public override void calculateQuantitiesForItems()
        {
            base.calculateQuantitiesForItems();
            for (int i = 0; i < childItems.Count; i++)
            {
                BomLogicItem item = (BomLogicItem)childItems[i];
                // Example: quantity 3 with main part quantity 4 becomes 12. A second call would
                // scale the values again.
                item.m_nExplicitQuantity *= item.m_nMainPartQuantity;
                item.m_nQuantity *= item.m_nMainPartQuantity;
            }
        }

        #endregion Methods
    }
}
