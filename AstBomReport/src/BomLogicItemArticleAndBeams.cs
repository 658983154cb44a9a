/*
 * Specialises report rows for articles, straight beams, bent beams and compound beams. Each
 * override first runs the base output and then adds fields read by casting the wrapped item to its
 * matching item class. That cast relies on createLogicItem pairing each subclass with its own
 * steel object type. An article row adds nothing, and a compound beam extends a straight beam, so
 * it writes all beam fields before its own.
 */
using System.Xml;
using DSCROOTSCOMLib;

namespace AstBomReport
{
    /// <summary>
    /// Summary description for BomLogicItemArticle.
    /// </summary>
    public class BomLogicItemArticle : BomLogicItem
    {
        public BomLogicItemArticle(LogicItemType nType, BomItem bomItem)
            : base(nType, bomItem)
        {
        }
    }

    /// <summary>
    /// Summary description for BomLogicItemBeam.
    /// </summary>
    public class BomLogicItemBeam : BomLogicItem
    {
        /// <summary>
        /// The constructor casts to BomBeamItem, so any item passed here, a compound beam item
        /// included, must be a BomBeamItem or construction throws. Setting m_sawLength here is what
        /// gives beam rows a non-zero group saw length.
        /// </summary>
        public BomLogicItemBeam(LogicItemType nType, BomItem bomItem)
            : base(nType, bomItem)
        {
            m_sawLength = ((BomBeamItem)m_myItem).SawLength;
        }

        /// <summary>
        /// Adds the system length, saw length, both end angle pairs, radius and per-metre weight
        /// and paint after the base elements. Angles are formatted with the angle unit.
        /// </summary>
        public override void writeXml(ref System.Xml.XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            base.writeXml(ref writer, ref bomUnits, ref ParentInfo);

            BomBeamItem beamItem = (BomBeamItem)m_myItem;
            writer.WriteElementString("ISysLength", bomUnits.astUnitOfDistance.getDisplayString(beamItem.SysLength, bomUnits.TrimLastZeros));
            writer.WriteElementString("ISawLength", bomUnits.astUnitOfDistance.getDisplayString(beamItem.SawLength, bomUnits.TrimLastZeros));
            writer.WriteElementString("IAngleX1", bomUnits.astUnitOfAngle.getDisplayString(beamItem.AngleX1, bomUnits.TrimLastZeros));
            writer.WriteElementString("IAngleY1", bomUnits.astUnitOfAngle.getDisplayString(beamItem.AngleY1, bomUnits.TrimLastZeros));
            writer.WriteElementString("IAngleX2", bomUnits.astUnitOfAngle.getDisplayString(beamItem.AngleX2, bomUnits.TrimLastZeros));
            writer.WriteElementString("IAngleY2", bomUnits.astUnitOfAngle.getDisplayString(beamItem.AngleY2, bomUnits.TrimLastZeros));
            writer.WriteElementString("IRadius", bomUnits.astUnitOfDistance.getDisplayString(beamItem.Radius, bomUnits.TrimLastZeros));
            writer.WriteElementString("IWeightMetre", bomUnits.astUnitOfWeight.getDisplayString(beamItem.MetreWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("IMetrePaint", bomUnits.astUnitOfArea.getDisplayString(beamItem.MetrePaint, bomUnits.TrimLastZeros));
        }


        /// <summary>
        /// Adds the same beam fields as writeXml, under the same names, after the base attributes.
        /// </summary>
        public override void fillAttributes(ref BomLogicAttributeSet attrSet, ref BomUnits bomUnits)
        {
         	base.fillAttributes(ref attrSet, ref bomUnits);

            BomBeamItem beamItem = (BomBeamItem)m_myItem;

            attrSet.AddAttr("ISysLength", bomUnits.astUnitOfDistance.getDisplayString(beamItem.SysLength, bomUnits.TrimLastZeros));
            attrSet.AddAttr("ISawLength", bomUnits.astUnitOfDistance.getDisplayString(beamItem.SawLength, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IAngleX1", bomUnits.astUnitOfAngle.getDisplayString(beamItem.AngleX1, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IAngleY1", bomUnits.astUnitOfAngle.getDisplayString(beamItem.AngleY1, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IAngleX2", bomUnits.astUnitOfAngle.getDisplayString(beamItem.AngleX2, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IAngleY2", bomUnits.astUnitOfAngle.getDisplayString(beamItem.AngleY2, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IRadius", bomUnits.astUnitOfDistance.getDisplayString(beamItem.Radius, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IWeightMetre", bomUnits.astUnitOfWeight.getDisplayString(beamItem.MetreWeight, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IMetrePaint", bomUnits.astUnitOfArea.getDisplayString(beamItem.MetrePaint, bomUnits.TrimLastZeros));

            // Runs after all beam attributes are added, so it sees the complete set.
            BomDbAccess.FillEmptyTokens(ref attrSet);
        }
    }

    /// <summary>
    /// Summary description for BomLogicItemBeamBent.
    /// </summary>
    public class BomLogicItemBeamBent : BomLogicItem
    {
        /// <summary>
        /// Unlike a straight beam, a bent beam sets no saw length, so its group saw length stays 0.
        /// </summary>
        public BomLogicItemBeamBent(LogicItemType nType, BomItem bomItem)
            : base(nType, bomItem)
        {
        }

        public override void writeXml(ref System.Xml.XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            base.writeXml(ref writer, ref bomUnits, ref ParentInfo);

            BomBentBeamItem bentBeamItem = (BomBentBeamItem)m_myItem;
            writer.WriteElementString("ISysLength", bomUnits.astUnitOfDistance.getDisplayString(bentBeamItem.SysLength, bomUnits.TrimLastZeros));
            // The bend radius is published under the same IRadius name that straight beams use for
            // their own radius.
            writer.WriteElementString("IRadius", bomUnits.astUnitOfDistance.getDisplayString(bentBeamItem.BentRadius, bomUnits.TrimLastZeros));
            writer.WriteElementString("IWeightMetre", bomUnits.astUnitOfWeight.getDisplayString(bentBeamItem.MetreWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("IMetrePaint", bomUnits.astUnitOfArea.getDisplayString(bentBeamItem.MetrePaint, bomUnits.TrimLastZeros));

        }

        /// <summary>
        /// This override does not call FillEmptyTokens, unlike the straight and compound beam
        /// overrides.
        /// </summary>
        public override void fillAttributes(ref BomLogicAttributeSet attrSet, ref BomUnits bomUnits)
        {
            base.fillAttributes(ref attrSet, ref bomUnits);

            BomBentBeamItem bentBeamItem = (BomBentBeamItem)m_myItem;

            attrSet.AddAttr("ISysLength", bomUnits.astUnitOfDistance.getDisplayString(bentBeamItem.SysLength, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IRadius", bomUnits.astUnitOfDistance.getDisplayString(bentBeamItem.BentRadius, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IWeightMetre", bomUnits.astUnitOfWeight.getDisplayString(bentBeamItem.MetreWeight, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IMetrePaint", bomUnits.astUnitOfArea.getDisplayString(bentBeamItem.MetrePaint, bomUnits.TrimLastZeros));
        }
    }

    /// <summary>
    /// Summary description for BomLogicItemBeamCompound.
    /// </summary>
    public class BomLogicItemBeamCompound : BomLogicItemBeam
    {
        public BomLogicItemBeamCompound(LogicItemType nType, BomItem bomItem)
            : base(nType, bomItem)
        {
        }

        /// <summary>
        /// Because the base is BomLogicItemBeam, the output is the common elements, then the beam
        /// elements, then these four.
        /// </summary>
        public override void writeXml(ref System.Xml.XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            base.writeXml(ref writer, ref bomUnits, ref ParentInfo);

            BomCompoundBeamItem compoundBeamItem = (BomCompoundBeamItem)m_myItem;
            writer.WriteElementString("MNum", compoundBeamItem.Num);
            writer.WriteElementString("MName", compoundBeamItem.Name);
            // MQuantity is the raw quantity of the item, not the m_nQuantity that
            // calculateQuantities settles.
            writer.WriteElementString("MQuantity", compoundBeamItem.Quantity.ToString());
            writer.WriteElementString("behavior", compoundBeamItem.behavior);
        }

        public override void fillAttributes(ref BomLogicAttributeSet attrSet, ref BomUnits bomUnits)
        {
            // The beam base already calls FillEmptyTokens before the compound fields are added.
            base.fillAttributes(ref attrSet, ref bomUnits);

            BomCompoundBeamItem compoundBeamItem = (BomCompoundBeamItem)m_myItem;
            attrSet.AddAttr("MNum", compoundBeamItem.Num);
            attrSet.AddAttr("MName", compoundBeamItem.Name);
            attrSet.AddAttr("MQuantity", (object)compoundBeamItem.Quantity);
            attrSet.AddAttr("behavior", compoundBeamItem.behavior);

            // Called a second time so that it also sees the compound fields added after the beam
            // base's call.
            BomDbAccess.FillEmptyTokens(ref attrSet);
        }
    }
}
