// Stand-in for the host's profile-access type library (DSCPROFILESACCESSCOMLib): a section looked up
// by name in a small table of the sections the sample models use, giving its dimensions (mm). The
// same object serves AstSTEELAUTOMATIONLib.IProfType, which beams give for their section.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DSCPROFILESACCESSCOMLib
{
    /// <summary>A section's dimensions, under every spelling the modules use (the same values as AstSTEELAUTOMATIONLib's).</summary>
    public enum eProfCommonData
    {
        eProfHeight = 0, PROFCD_H = 0, ePFCD_Depth = 0, eProfH = 0, eProfileHeight = 0,
        eProfWidth = 1, PROFCD_W = 1, ePFCD_Width = 1, eProfB = 1, eProfileWidth = 1, eProfReferenceHeight = 1,
        eProfWeb = 2, PROFCD_tw = 2, ePFCD_WebThickness = 2, eProfTW = 2, eProfileWebThickness = 2,
        eProfFlange = 3, PROFCD_tf = 3, ePFCD_FlangeThickness = 3, eProfTF = 3, eProfileFlangeThickness = 3,
        eProfRootRadius = 4, PROFCD_r = 4, eProfileRootRadius = 4,
    }

    [ComImport, Guid("6A1F0001-0000-4000-8000-000000000001"), CoClass(typeof(ProfTypeClass))]
    public interface ProfType
    {
        void createProfType(string TypeOrName, string SizeOrLibrary);
        double getGeometricalData(eProfCommonData Data);
    }

    public partial class ProfTypeClass : ProfType, AstSTEELAUTOMATIONLib.IProfType
    {
        /// <summary>Name: height (or first leg), width (or second leg), web thickness, flange thickness, root radius.</summary>
        public static readonly Dictionary<string, double[]> Sections = new Dictionary<string, double[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "W24X68", new[] { 602.0, 228.0, 10.5, 14.9, 12.7 } },
            { "W18X50", new[] { 457.0, 190.0, 9.0, 14.5, 10.2 } },
            { "W18X35", new[] { 450.0, 152.0, 7.6, 10.8, 10.2 } },
            { "W16X26", new[] { 399.0, 140.0, 6.4, 8.8, 10.2 } },
            { "W14X90", new[] { 356.0, 368.0, 11.2, 18.0, 15.2 } },
            { "W12X26", new[] { 310.0, 165.0, 5.8, 9.7, 7.6 } },
            { "L4X3-1/2X3/8", new[] { 101.6, 88.9, 9.5, 9.5, 9.5 } },
            { "L3-1/2X3-1/2X3/8", new[] { 88.9, 88.9, 9.5, 9.5, 9.5 } },
            { "L4X4X1/2", new[] { 101.6, 101.6, 12.7, 12.7, 9.5 } },
            { "L5X3-1/2X1/2", new[] { 127.0, 88.9, 12.7, 12.7, 9.5 } },
        };

        public string Name = "";
        double[] data;

        /// <summary>Takes the section named by either argument (type and size, or name and library).</summary>
        public void createProfType(string TypeOrName, string SizeOrLibrary)
        {
            foreach (string name in new[] { SizeOrLibrary, TypeOrName })
                if (name != null && Sections.TryGetValue(name.Replace(" ", ""), out data)) { Name = name.Replace(" ", "").ToUpperInvariant(); return; }
            throw new ArgumentException("no section '" + TypeOrName + "' / '" + SizeOrLibrary + "' in the profile table");
        }

        public static ProfTypeClass Create(string name)
        {
            var p = new ProfTypeClass();
            p.createProfType(name, name);
            return p;
        }

        public double getGeometricalData(eProfCommonData Data) { return data[(int)Data]; }
        public double getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData Data) { return data[(int)Data]; }
        public string getRunname() { return Name; }
    }
}
