// Stand-in for the host's automation type library (AstSTEELAUTOMATIONLib): a weld the joint
// created, as the splice joint's flange weld check looks it up among the created objects.
namespace AstSTEELAUTOMATIONLib
{
    public partial interface IWeld { int IsCombiWelding(); }

    /// <summary>A created weld; CombiWelding is 1 when it was made as one weld with another.</summary>
    public class WeldClass : CreatedObjectClass, IWeld
    {
        public int CombiWelding { get; set; }
        public int IsCombiWelding() { return CombiWelding; }
    }
}
