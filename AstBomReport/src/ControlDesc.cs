namespace AstBomReport
{
    /// <summary>The edges of a layout control, in inches (BomTemplate.doCosmeticsOnReport).</summary>
    public struct ControlDesc
    {
        public float dfTop;
        public float dfBottom;
        public float dfLeft;
        public float dfRight;
    }
}
