/*
 * Group for one detail drawing that writes the drawing's file, date, type, revision and number
 * data as D elements, plus MTOC from the class name. The drawing comes from the DetailDrawing
 * property and must be set before writing. Subclasses can read it through the protected field to
 * add elements or write different ones.
 */
using System.Xml;

namespace AstBomReport
{
    public class BomLogicGroupDetailDrawing : BomLogicGroup
    {
        #region Fields

        // members
        protected BomDetailDrawing m_myItem;

        #endregion Fields

        #region Constructor

        public BomLogicGroupDetailDrawing(LogicGroupType nType)
            : base(nType)
        {
            
        }
        #endregion Constructor

        #region Properties

        public BomDetailDrawing DetailDrawing
        {
            get { return this.m_myItem; }
            set { this.m_myItem = value; }
        }

        #endregion Properties

        #region Methods

        public override void writeGroupAttributes(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            writer.WriteElementString("DDrawingName", m_myItem.FileName);
            writer.WriteElementString("DDrawingIssueDate", m_myItem.IssueDate);
            writer.WriteElementString("DDrawingType", m_myItem.DrawingTypeName);
            writer.WriteElementString("DRevisionMark", m_myItem.RevisionMark);
            writer.WriteElementString("DRevisionDate", m_myItem.RevisionDate);
            writer.WriteElementString("DDrawingPath", m_myItem.FileLocation);
            writer.WriteElementString("DDrawingNumber", m_myItem.DrawingNumber);
            writer.WriteElementString("DPrototypeName", m_myItem.PrototypeName);
            // The main part and single part lists are always written empty here.
            writer.WriteElementString("DDrawingMPs", "");
            writer.WriteElementString("DDrawingSPs", "");
            writer.WriteElementString("DDrawingDate", m_myItem.FileDate);
            writer.WriteElementString("DDrawingUpdateStatus", m_myItem.UpdateStatus);
            // MTOC comes from the group's class name, not from the drawing.
            writer.WriteElementString("MTOC", m_strClassName);
        }
       
        #endregion Methods

    }

}
