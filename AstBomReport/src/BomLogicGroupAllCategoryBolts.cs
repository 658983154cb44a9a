/*
 * Bolt group with the same quantity step as the general category group: the base calculation runs
 * first, then each child item's quantities are multiplied by its main part quantity.
 */
using DSCROOTSCOMLib;

namespace AstBomReport
{
    public class BomLogicGroupAllCategoryBolts : BomLogicGroup 
    {
        #region Constructor

        public BomLogicGroupAllCategoryBolts(LogicGroupType nType)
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
                // Example: 5 bolts per main part with main part quantity 2 gives 10.
                item.m_nExplicitQuantity *= item.m_nMainPartQuantity;
                item.m_nQuantity *= item.m_nMainPartQuantity;
            }            
        }
       
        #endregion Methods
    }
}
