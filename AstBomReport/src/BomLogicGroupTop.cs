namespace AstBomReport
{
    /// <summary>
    /// Top-level group that owns a header and hands it the group's totals once they are known.
    /// </summary>
    public class BomLogicGroupTop : BomLogicGroup
    {
        private BomLogicHeader m_MyHeader; //!< header information

        public BomLogicGroupTop(LogicGroupType nType)
            : base(nType)
        {
        }
        /// <summary>
        /// sets the header-information for a group with An header
        /// </summary>
        /// <param name="header">header-information and -template</param>
        public void setHeader(BomHeader header)
        {
            // Must be called before calculateValues or writeGroupAttributes, because both use the
            // header without checking it for null.
            m_MyHeader = new BomLogicHeader(header);
        }

        /// <summary>
        /// calculate the values
        /// header does not so it explicitly here
        /// </summary>
        public override void calculateValues()
        {
            // The base totals have to be computed first. Otherwise the header would receive the
            // values left over from before this calculation.
            base.calculateValues();

            // The order of the arguments must match the parameter order of setValues: weight,
            // exact weight, amount, paint, main amount, bolts.
            m_MyHeader.setValues(m_dfTotalWeight,
                m_dfTotalExactWeight,
                m_nTotalAmount,
                m_dfTotalPaint,
                m_mainAmount, 
                m_nAmountBolts);

        }

        /// <summary>
        /// writes the header through
        /// </summary>
        /// <param name="writer">write to xml file</param>
        /// <param name="bomUnits">bom units object</param>
        /// <param name="ParentInfo">parent summary info</param>
        public override void writeGroupAttributes(ref System.Xml.XmlTextWriter writer, 
            ref BomUnits bomUnits, 
            ref LogicSummaryInfo ParentInfo)
        {
            // The group's own attributes are the header's XML, so the header decides what is
            // written here.
            m_MyHeader.writeXml(ref writer, ref bomUnits, ref ParentInfo);
        }//!writeGroupAttributes
    }
}
