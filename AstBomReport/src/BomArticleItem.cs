/*
 * An article-type BOM item that tags itself kArticle and reuses the base item's XML reading,
 * copying and output. It wraps the base output so that its summary values reach the parent.
 */
using System.Xml;

namespace AstBomReport
{
    class BomArticleItem : BomItem
    {
        public BomArticleItem()
        {
            m_nType = eSteelObjects.kArticle;
            External = new string[4];
        }

        public BomArticleItem(XmlNode XmlSrc, long mainPartQuantity)
            : base(XmlSrc, mainPartQuantity)
        {
            m_nType = eSteelObjects.kArticle;
        }

        public BomArticleItem(BomArticleItem src)
            : base(src)
        {
        }

        public override void WriteXml(ref XmlTextWriter writer, ref BomUnits bomUnits, bool isStructured, ref LogicSummaryInfo ParentInfo)
        {
            // A fresh summary collects only this item's values, which are then merged into the
            // parent's totals.
            LogicSummaryInfo currentSummaryInfo = new LogicSummaryInfo();
            base.WriteXml(ref writer, ref bomUnits, isStructured, ref currentSummaryInfo);
            ParentInfo.AddValuesFrom(currentSummaryInfo);
        }//! WriteXml
    }//!class BomArticleItem
}
