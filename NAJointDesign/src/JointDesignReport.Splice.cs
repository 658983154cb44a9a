using System;

namespace NAJointDesign
{
    public partial class ReportChapter
    {
        /// <summary>The chapter's title, under the name the splice joint copies chapters by.</summary>
        public string Name { get { return Title; } }
    }
}
