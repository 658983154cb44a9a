/*
 * Collects check output as chapters of sections of paragraphs, then writes it as a short text file
 * and a detailed HTML file. Writes always go to the last section of the last chapter, and an
 * untitled chapter or section is created when none exists yet, so callers add a chapter, then a
 * section, then its paragraphs. Inequality marks each paragraph eOK or eFail and, for force
 * comparisons, records the bound in ConnectionCapacity under the current chapter's title, as axial
 * or shear depending on AxialForceChecks. Passed and both report writers read only the paragraph
 * statuses, so one eFail anywhere rejects the joint.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using AstDocReport;

namespace NAJointDesign
{
    /// <summary>A report line and the status it carries.</summary>
    public class ReportParagraph
    {
        public string Text;
        public ParagraphStatus Status;
    }

    /// <summary>
    /// A titled group of paragraphs kept in the order they were added.
    /// </summary>
    public class ReportSection
    {
        public string Title;
        /// <summary>
        /// Starts as an empty array, not null, so readers can take Length and loop without a null
        /// check.
        /// </summary>
        public ReportParagraph[] Paragraph = new ReportParagraph[0];

        public void AddParagraph(string text) { AddParagraph(text, ParagraphStatus.NoStatus); }
        public void AddParagraph(string text, ParagraphStatus status)
        {
            // Array.Resize allocates a new array on every add, so an earlier reference to
            // Paragraph does not see later paragraphs.
            Array.Resize(ref Paragraph, Paragraph.Length + 1);
            Paragraph[Paragraph.Length - 1] = new ReportParagraph { Text = text, Status = status };
        }
    }

    public partial class ReportChapter
    {
        public string Title;
        /// <summary>
        /// Grows one element per AddSection, like ReportSection.Paragraph, and never holds null.
        /// </summary>
        public ReportSection[] Section = new ReportSection[0];

        public void AddSection(string title)
        {
            Array.Resize(ref Section, Section.Length + 1);
            Section[Section.Length - 1] = new ReportSection { Title = title };
        }
    }

    /// <summary>The governing (smallest) axial and shear capacities the checks wrote, with their chapters.</summary>
    public class ConnectionCapacity
    {
        /// <summary>
        /// A value of 0 means no capacity has been recorded; setMaxP and setMaxV treat 0 or less as
        /// unset.
        /// </summary>
        public double MaxP { get; private set; }
        public double MaxV { get; private set; }
        public string ChapterNameForMaxP { get; private set; }
        public string ChapterNameForMaxV { get; private set; }

        public void resetValues()
        {
            MaxP = MaxV = 0;
            ChapterNameForMaxP = ChapterNameForMaxV = "";
        }

        /// <summary>Takes the other's capacities where they govern.</summary>
        public void setNecessaryValuesFrom(ConnectionCapacity other)
        {
            // Merging keeps the smaller positive value of the two for each capacity, and an unset
            // (0) value from either side never replaces a set one.
            setMaxP(other.MaxP, other.ChapterNameForMaxP);
            setMaxV(other.MaxV, other.ChapterNameForMaxV);
        }

        public void setMaxP(double capacity, string chapter)
        {
            // Example: from 0, setMaxP(500, "A") stores 500 and "A"; setMaxP(300, "B") replaces it
            // with 300 and "B"; setMaxP(400, "C") and setMaxP(0, "D") change nothing.
            if (capacity > 0 && (MaxP <= 0 || capacity < MaxP)) { MaxP = capacity; ChapterNameForMaxP = chapter; }
        }

        public void setMaxV(double capacity, string chapter)
        {
            if (capacity > 0 && (MaxV <= 0 || capacity < MaxV)) { MaxV = capacity; ChapterNameForMaxV = chapter; }
        }
    }

    /// <summary>
    /// A design report: chapters of sections of paragraphs, each paragraph with a status. The
    /// checks write into the last section of the last chapter; the report is written as a short
    /// text file and a detailed HTML file.
    /// </summary>
    public partial class JointDesignReport
    {
        /// <summary>
        /// Formats report values with the units of the UnitsManager passed to the constructor.
        /// </summary>
        private UnitFormattableString m_GenericString;
        private ReportChapter[] m_Chapters = new ReportChapter[0];
        private ConnectionCapacity m_ConnectionCapacity = new ConnectionCapacity();

        public JointDesignReport(UnitsManager UM)
        {
            m_GenericString = new UnitFormattableString(UM);
            // Sets the chapter names to empty strings rather than leaving them null.
            m_ConnectionCapacity.resetValues();
        }

        public string Name { get; set; }

        /// <summary>The chapters; an element set here replaces that chapter.</summary>
        public ReportChapter[] Chapter { get { return m_Chapters; } }

        public ConnectionCapacity ConnectionCapacity { get { return m_ConnectionCapacity; } }

        /// <summary>Set while a check of axial load writes, so its force limits count as axial capacities.</summary>
        public bool AxialForceChecks { get; set; }

        public void AddChapter(string title)
        {
            Array.Resize(ref m_Chapters, m_Chapters.Length + 1);
            m_Chapters[m_Chapters.Length - 1] = new ReportChapter { Title = title };
        }

        public void AddSection(string title)
        {
            // A section added before any chapter goes into a chapter with an empty title.
            if (m_Chapters.Length == 0) AddChapter("");
            m_Chapters[m_Chapters.Length - 1].AddSection(title);
        }

        public void AddParagraph(string text) { AddParagraph(text, ParagraphStatus.NoStatus); }

        public void AddParagraph(string text, ParagraphStatus status)
        {
            // This creates an empty-titled section, and a chapter too when needed, so a paragraph
            // is never dropped.
            if (m_Chapters.Length == 0 || m_Chapters[m_Chapters.Length - 1].Section.Length == 0) AddSection("");
            ReportChapter chapter = m_Chapters[m_Chapters.Length - 1];
            chapter.Section[chapter.Section.Length - 1].AddParagraph(text, status);
        }

        /// <summary>Writes "a ≤ b" with the prompt's units and its verdict; OK when a is at most b.</summary>
        public CheckState Inequality1_GR(string promptKey, double a, double b)
        {
            return Inequality(promptKey, a, b, "");
        }

        /// <summary>The same inequality, written as the alternative condition that applies instead.</summary>
        public CheckState Inequality3_OR(string promptKey, double a, double b)
        {
            return Inequality(promptKey, a, b, Prompts.Instance["Inequality_Alternative"] + " ");
        }

        private CheckState Inequality(string promptKey, double a, double b, string prefix)
        {
            // Equal values pass through Utils.Equals as well as through the strict less-than.
            bool ok = a < b || Utils.Equals(a, b);
            // Only "Inequality_Force" comparisons record b as a capacity, and only when a chapter
            // exists to name it. Example: in a chapter titled "Bolts" with AxialForceChecks false,
            // a load checked against 120000 calls setMaxV(120000, "Bolts").
            if (promptKey == "Inequality_Force" && m_Chapters.Length > 0)
            {
                if (AxialForceChecks) m_ConnectionCapacity.setMaxP(b, m_Chapters[m_Chapters.Length - 1].Title);
                else m_ConnectionCapacity.setMaxV(b, m_Chapters[m_Chapters.Length - 1].Title);
            }
            // The paragraph is the prefix, the formatted inequality, two spaces and the verdict
            // text; its status is what Passed and both reports test.
            AddParagraph(prefix + m_GenericString.Format(Prompts.Instance[promptKey], a, b) + "  " + Prompts.Instance[ok ? "Verification_OK" : "Verification_Failed"],
                ok ? ParagraphStatus.eOK : ParagraphStatus.eFail);
            return ok ? CheckState.kOK : CheckState.kNotOK;
        }

        /// <summary>True when no paragraph failed.</summary>
        public bool Passed
        {
            get
            {
                // Returns at the first eFail; a report with no paragraphs passes.
                foreach (ReportChapter chapter in m_Chapters)
                    foreach (ReportSection section in chapter.Section)
                        foreach (ReportParagraph paragraph in section.Paragraph)
                            if (paragraph.Status == ParagraphStatus.eFail) return false;
                return true;
            }
        }

        /// <summary>The chapters and the verdict of each, with the lines that failed.</summary>
        public void GenerateShortReport(string path)
        {
            var text = new StringBuilder();
            text.AppendLine(Name).AppendLine();
            foreach (ReportChapter chapter in m_Chapters)
            {
                bool failed = false;
                var failures = new StringBuilder();
                foreach (ReportSection section in chapter.Section)
                    foreach (ReportParagraph paragraph in section.Paragraph)
                        if (paragraph.Status == ParagraphStatus.eFail) { failed = true; failures.AppendLine("    " + section.Title + ": " + paragraph.Text); }
                // A chapter with any eOK or eFail paragraph gets a verdict and lists only its
                // failed lines; a chapter with none has every section and line written out in full
                // instead.
                bool checks = Array.Exists(chapter.Section, s => Array.Exists(s.Paragraph, p => p.Status != ParagraphStatus.NoStatus));
                text.AppendLine(chapter.Title + (checks ? "  " + Prompts.Instance[failed ? "Verification_Failed" : "Verification_OK"] : ""));
                if (!checks)
                    foreach (ReportSection section in chapter.Section)
                    {
                        text.AppendLine("  " + section.Title);
                        foreach (ReportParagraph paragraph in section.Paragraph) text.AppendLine("    " + paragraph.Text);
                    }
                // Failed lines follow the chapter's verdict line, each indented and prefixed with
                // its section title.
                text.Append(failures);
            }
            text.AppendLine().AppendLine(Prompts.Instance[Passed ? "Report_JointAccepted" : "Report_JointRejected"]);
            Write(path, text.ToString());
        }

        /// <summary>Every chapter, section and line, failed lines marked.</summary>
        public void GenerateDetailedReport(string path)
        {
            var html = new StringBuilder();
            // Every text is HTML-encoded, so characters such as < or & in names and prompts appear
            // literally instead of being read as markup.
            html.AppendLine("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(Name) + "</title>");
            html.AppendLine("<style>.eOK{color:green}.eFail{color:red;font-weight:bold}p{margin:2px 0 2px 2em;white-space:pre-wrap}</style></head><body>");
            html.AppendLine("<h1>" + WebUtility.HtmlEncode(Name) + "</h1>");
            foreach (ReportChapter chapter in m_Chapters)
            {
                html.AppendLine("<h2>" + WebUtility.HtmlEncode(chapter.Title) + "</h2>");
                foreach (ReportSection section in chapter.Section)
                {
                    // Sections with an empty title, such as those AddParagraph creates, get no
                    // heading.
                    if (section.Title != "") html.AppendLine("<h3>" + WebUtility.HtmlEncode(section.Title) + "</h3>");
                    foreach (ReportParagraph paragraph in section.Paragraph)
                        html.AppendLine("<p class=\"" + paragraph.Status + "\">" + WebUtility.HtmlEncode(paragraph.Text) + "</p>");
                }
            }
            html.AppendLine("<h2>" + WebUtility.HtmlEncode(Prompts.Instance[Passed ? "Report_JointAccepted" : "Report_JointRejected"]) + "</h2>");
            html.AppendLine("</body></html>");
            Write(path, html.ToString());
        }

        private static void Write(string path, string text)
        {
            // GetFullPath is applied first so that a bare file name yields the current directory
            // instead of an empty folder name, which CreateDirectory would reject.
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(folder);
            // Replaces any existing file at the path.
            File.WriteAllText(path, text, Encoding.UTF8);
        }
    }
}
