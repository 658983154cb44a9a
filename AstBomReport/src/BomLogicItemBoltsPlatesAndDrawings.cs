/*
 * Report line items for shop and site bolt patterns, connector patterns, plates, detail drawings
 * and detail objects. Each one casts its BomItem to the matching item class, so the item passed to
 * the constructor must be of that class. Bolt, connector and plate items call the base writer and
 * filler first and then append their own values. writeXml emits these values as elements, and
 * fillAttributes adds them to an attribute set under the same names. Lengths and areas are
 * formatted through the report's distance or area unit, honouring TrimLastZeros. The drawing and
 * detail items write only their own D-prefixed elements.
 */
using System.Xml;

namespace AstBomReport
{
    /// <summary>A shop bolt pattern (or a bolt, nut or washer of an exploded shop set).</summary>
    public class BomLogicItemBoltShop : BomLogicItem
    {
        /// <summary>
        /// Adds nothing to construction; the item type and data pass straight to the base.
        /// </summary>
        public BomLogicItemBoltShop(LogicItemType nType, BomItem bomItem)
            : base(nType, bomItem)
        {
        }

        public override void writeXml(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            // The base elements are written first, so the bolt values follow the common item
            // elements.
            base.writeXml(ref writer, ref bomUnits, ref ParentInfo);
            // Throws InvalidCastException when the item is not a BomBoltItem; the constructor does
            // not check this.
            BomBoltItem bolt = (BomBoltItem)m_myItem;
            writer.WriteElementString("ISet", bolt.SetName);
            writer.WriteElementString("IStandard", bolt.Standard);
            // Diameter, radius and bolt length are all distances, so each one goes through the
            // distance unit.
            writer.WriteElementString("IDiameter", bomUnits.astUnitOfDistance.getDisplayString(bolt.Diameter, bomUnits.TrimLastZeros));
            writer.WriteElementString("IRadius", bomUnits.astUnitOfDistance.getDisplayString(bolt.Radius, bomUnits.TrimLastZeros));
            writer.WriteElementString("IBoltLength", bomUnits.astUnitOfDistance.getDisplayString(bolt.BoltLength, bomUnits.TrimLastZeros));
        }

        /// <summary>
        /// This mirrors writeXml, adding the same keys to the attribute set instead of to the XML.
        /// </summary>
        public override void fillAttributes(ref BomLogicAttributeSet attrSet, ref BomUnits bomUnits)
        {
            base.fillAttributes(ref attrSet, ref bomUnits);
            BomBoltItem bolt = (BomBoltItem)m_myItem;
            attrSet.AddAttr("ISet", bolt.SetName);
            attrSet.AddAttr("IStandard", bolt.Standard);
            attrSet.AddAttr("IDiameter", bomUnits.astUnitOfDistance.getDisplayString(bolt.Diameter, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IRadius", bomUnits.astUnitOfDistance.getDisplayString(bolt.Radius, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IBoltLength", bomUnits.astUnitOfDistance.getDisplayString(bolt.BoltLength, bomUnits.TrimLastZeros));
            // Called last, so it runs once the base attributes and every bolt attribute are
            // already in the set.
            BomDbAccess.FillEmptyTokens(ref attrSet);
        }
    }

    /// <summary>A site bolt pattern: written as a shop one.</summary>
    public class BomLogicItemBoltSite : BomLogicItemBoltShop
    {
        /// <summary>
        /// The site class overrides nothing, so it writes exactly as a shop bolt; only the type
        /// passed in tells the two apart.
        /// </summary>
        public BomLogicItemBoltSite(LogicItemType nType, BomItem bomItem)
            : base(nType, bomItem)
        {
        }
    }

    /// <summary>A connector pattern (studs, shear connectors).</summary>
    public class BomLogicItemConnectorPattern : BomLogicItem
    {
        public BomLogicItemConnectorPattern(LogicItemType nType, BomItem bomItem)
            : base(nType, bomItem)
        {
        }

        public override void writeXml(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            base.writeXml(ref writer, ref bomUnits, ref ParentInfo);
            // The connector's StandardKey is written under IStandard, and the other values use the
            // bolt element names, so both kinds of pattern fill the same fields.
            BomConnectorPatternItem connector = (BomConnectorPatternItem)m_myItem;
            writer.WriteElementString("IStandard", connector.StandardKey);
            writer.WriteElementString("IDiameter", bomUnits.astUnitOfDistance.getDisplayString(connector.Diameter, bomUnits.TrimLastZeros));
            writer.WriteElementString("IRadius", bomUnits.astUnitOfDistance.getDisplayString(connector.Radius, bomUnits.TrimLastZeros));
            writer.WriteElementString("IBoltLength", bomUnits.astUnitOfDistance.getDisplayString(connector.BoltLength, bomUnits.TrimLastZeros));
        }

        public override void fillAttributes(ref BomLogicAttributeSet attrSet, ref BomUnits bomUnits)
        {
            base.fillAttributes(ref attrSet, ref bomUnits);
            BomConnectorPatternItem connector = (BomConnectorPatternItem)m_myItem;
            attrSet.AddAttr("IStandard", connector.StandardKey);
            attrSet.AddAttr("IDiameter", bomUnits.astUnitOfDistance.getDisplayString(connector.Diameter, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IBoltLength", bomUnits.astUnitOfDistance.getDisplayString(connector.BoltLength, bomUnits.TrimLastZeros));
            BomDbAccess.FillEmptyTokens(ref attrSet);
        }
    }

    /// <summary>A plate; its first face area is what the summary's SArea adds up.</summary>
    public class BomLogicItemPlate : BomLogicItem
    {
        public BomLogicItemPlate(LogicItemType nType, BomItem bomItem)
            : base(nType, bomItem)
        {
            // The cast runs at construction, so a non-plate item fails here. Area1 is copied into
            // the inherited m_area once, and later changes to the plate are not reflected.
            m_area = ((BomPlateItem)m_myItem).Area1;
        }

        public override void writeXml(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            base.writeXml(ref writer, ref bomUnits, ref ParentInfo);
            BomPlateItem plate = (BomPlateItem)m_myItem;
            // Width, thickness and contour are distances, while the two areas use the area unit.
            writer.WriteElementString("IWidth", bomUnits.astUnitOfDistance.getDisplayString(plate.Width, bomUnits.TrimLastZeros));
            writer.WriteElementString("IThick", bomUnits.astUnitOfDistance.getDisplayString(plate.Thickness, bomUnits.TrimLastZeros));
            writer.WriteElementString("IArea1", bomUnits.astUnitOfArea.getDisplayString(plate.Area1, bomUnits.TrimLastZeros));
            writer.WriteElementString("IArea2", bomUnits.astUnitOfArea.getDisplayString(plate.Area2, bomUnits.TrimLastZeros));
            writer.WriteElementString("IContour", bomUnits.astUnitOfDistance.getDisplayString(plate.ContourLength, bomUnits.TrimLastZeros));
        }

        public override void fillAttributes(ref BomLogicAttributeSet attrSet, ref BomUnits bomUnits)
        {
            // The same five values as writeXml are added, again after the base attributes.
            base.fillAttributes(ref attrSet, ref bomUnits);
            BomPlateItem plate = (BomPlateItem)m_myItem;
            attrSet.AddAttr("IWidth", bomUnits.astUnitOfDistance.getDisplayString(plate.Width, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IThick", bomUnits.astUnitOfDistance.getDisplayString(plate.Thickness, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IArea1", bomUnits.astUnitOfArea.getDisplayString(plate.Area1, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IArea2", bomUnits.astUnitOfArea.getDisplayString(plate.Area2, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IContour", bomUnits.astUnitOfDistance.getDisplayString(plate.ContourLength, bomUnits.TrimLastZeros));
            BomDbAccess.FillEmptyTokens(ref attrSet);
        }
    }

    /// <summary>A detail drawing listed as a report line.</summary>
    public class BomLogicItemDetailDrawing : BomLogicItem
    {
        public BomLogicItemDetailDrawing(LogicItemType nType, BomItem bomItem)
            : base(nType, bomItem)
        {
        }

        public override void writeXml(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            // The base writer is not called, so a drawing line carries only these D elements and
            // none of the common item ones.
            BomDetailDrawing drawing = (BomDetailDrawing)m_myItem;
            writer.WriteElementString("DDrawingName", drawing.FileName);
            writer.WriteElementString("DDrawingNumber", drawing.DrawingNumber);
            writer.WriteElementString("DDrawingType", drawing.DrawingTypeName);
            writer.WriteElementString("DDrawingIssueDate", drawing.IssueDate);
            writer.WriteElementString("DRevisionMark", drawing.RevisionMark);
            writer.WriteElementString("DRevisionDate", drawing.RevisionDate);
            writer.WriteElementString("DDrawingPath", drawing.FileLocation);
            writer.WriteElementString("DPrototypeName", drawing.PrototypeName);
            writer.WriteElementString("DDrawingDate", drawing.FileDate);
            writer.WriteElementString("DDrawingUpdateStatus", drawing.UpdateStatus);
            // The part counts are written as plain integers. DDrawingDetails is the number of
            // detail objects the drawing holds.
            writer.WriteElementString("DDrawingMPs", drawing.nrMainParts.ToString());
            writer.WriteElementString("DDrawingSPs", drawing.nrSingleParts.ToString());
            writer.WriteElementString("DDrawingDetails", drawing.DetailObjects.Length.ToString());
        }
    }

    /// <summary>One detailed object of a drawing.</summary>
    public class BomLogicItemDetail : BomLogicItem
    {
        public BomLogicItemDetail(LogicItemType nType, BomItem bomItem)
            : base(nType, bomItem)
        {
        }

        public override void writeXml(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            // Like the drawing line, this writes only its own fields and does not call the base
            // writer.
            BomDetailObject detail = (BomDetailObject)m_myItem;
            writer.WriteElementString("DDetailedObject", detail.DetailName);
            writer.WriteElementString("DDetailTitle", detail.Title);
            writer.WriteElementString("DDetailScale", detail.DetailScale);
            writer.WriteElementString("DDetailStatus", detail.Status);
            writer.WriteElementString("DDetailChangedOn", detail.ChangedOn);
            writer.WriteElementString("DDetailedObjectType", detail.DrawingTypeName);
            writer.WriteElementString("DDetailStyle", detail.DrawingStyle);
            writer.WriteElementString("DDetailProcess", detail.ProcessName);
            // This is the parent drawing's name, written under the same element name that the
            // drawing line uses for its own name.
            writer.WriteElementString("DDrawingName", detail.ParentDrawingName);
            writer.WriteElementString("DObjectMPNum", detail.ObjectMPNum);
            writer.WriteElementString("DObjectSPNum", detail.ObjectSPNum);
        }
    }
}
