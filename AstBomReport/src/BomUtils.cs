/*
 * Static helpers shared by the report code: case-insensitive attribute lookup, reading and writing
 * of control and section geometry in layout XML, comparers and in-place quicksorts for BOM items,
 * main parts and assemblies, and per-process temp-file paths. The comparers return 1 when the
 * first argument belongs ahead of the second, -1 when it belongs after, and 0 for a tie. The
 * quicksorts rely on that convention: they advance past entries that return 1 against the pivot
 * and retreat past entries that return -1. BomItemIsLower and BomMPIsLower read sort types and
 * direction from the static settings BomItem.sorting and BomMainPart.MPSorting, so those must be
 * filled in before sorting.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.IO;
using System.Collections;

namespace AstBomReport
{
    static class BomUtils
    {
        public static bool AutomaticTests = false;
        // The operations ShowBom carries out; any other value (0) shows the viewer.
        public const int kGRprintTc = 1;
        /// <summary>
        /// kPrintPreview has the same value as kGRprintTc, so a switch on the operation code cannot
        /// tell the two apart.
        /// </summary>
        public const int kPrintPreview = kGRprintTc;
        public const int kSaveRdf = 2;
        public const int kExcel = 3;
        public const int kHtmlExport = 4;
        public const int kTextExport = 5;
        /// <summary>
        /// Compares names after upper-casing both, so "height" finds an attribute named Height. The
        /// first match in collection order wins, and null means no match.
        /// </summary>
        public static XmlAttribute FindAttributeByName(XmlAttributeCollection listNodes, String nodeName)
        {

            foreach (XmlAttribute xmlItem in listNodes)
            {
                if (xmlItem.Name.ToUpper() == nodeName.ToUpper())
                {
                    return xmlItem;
                }
            }
            return null;
        }
        /// <summary>
        /// Reads Height, Left, Top and Width in that order and returns false at the first missing
        /// one, leaving earlier ref values already overwritten. Text that Double.TryParse rejects
        /// sets the value to 0. Each value is cut toward zero by the int cast, so 12.7 becomes 12
        /// and -3.9 becomes -3, though the results stay doubles.
        /// </summary>
        public static bool FindControlRect(XmlAttributeCollection collection, ref double height, ref double left, 
            ref double top, ref double width)
        {
            XmlAttribute attr = BomUtils.FindAttributeByName(collection, "Height");
            if (attr == null)
            {
                return false;
            }
            Double.TryParse(attr.Value, out height);
            height = (int)height;
            attr = BomUtils.FindAttributeByName(collection, "Left");
            if (attr == null)
            {
                return false;
            }
            Double.TryParse(attr.Value, out left);
            left = (int)left;
            attr = BomUtils.FindAttributeByName(collection, "Top");
            if (attr == null)
            {
                return false;
            }
            Double.TryParse(attr.Value, out top);
            top = (int)top;
            attr = BomUtils.FindAttributeByName(collection, "Width");
            if (attr == null)
            {
                return false;
            }
            Double.TryParse(attr.Value, out width);
            width = (int)width;
            return true;
        }
        /// <summary>
        /// Returns false and leaves the attribute unchanged for a negative height or when no Height
        /// attribute exists; zero is accepted. The new value is written with double.ToString(),
        /// which follows the current culture.
        /// </summary>
        public static bool SetSectionHeight(XmlAttributeCollection sectionAttributes, double dSectionHeight)
        {
            XmlAttribute attr = BomUtils.FindAttributeByName(sectionAttributes, "Height");
            if (dSectionHeight < 0.0)
            {
                return false;
            }
            if (attr == null)
            {
                return false;
            }
            double dOldSectionHeight = 0;
            Double.TryParse(attr.Value, out dOldSectionHeight);
            attr.Value = dSectionHeight.ToString();
            return true;
        }
        /// <summary>
        /// Writes in the order Height, Left, Top, Width and stops at the first missing attribute,
        /// so a false result can follow a partial update. Values are formatted with the current
        /// culture.
        /// </summary>
        public static bool SetControlRect(XmlAttributeCollection collection, double height, double left,
            double top, double width)
        {
            XmlAttribute attr = BomUtils.FindAttributeByName(collection, "Height");
            if (attr == null)
            {
                return false;
            }
            attr.Value = height.ToString();
            attr = BomUtils.FindAttributeByName(collection, "Left");
            if (attr == null)
            {
                return false;
            }
            attr.Value = left.ToString();
            attr = BomUtils.FindAttributeByName(collection, "Top");
            if (attr == null)
            {
                return false;
            }
            attr.Value = top.ToString();
            attr = BomUtils.FindAttributeByName(collection, "Width");
            if (attr == null)
            {
                return false;
            }
            attr.Value = width.ToString();
            return true;
        }
        /// <summary>
        /// Searches every part element anywhere in bomDoc and matches the class attribute text
        /// exactly, case included. Each part element needs a class attribute, since a missing one
        /// gives a null lookup that is then dereferenced.
        /// </summary>
        public static bool isTypePresent(String steelObj, XmlDocument bomDoc)
        {
            XmlNodeList parts = bomDoc.SelectNodes("//part");
            if (parts.Count > 0)
            {
                foreach (XmlNode part in parts)
                {
                    if (BomUtils.FindAttributeByName(part.Attributes, "class").InnerText == steelObj)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// With bSortUp true, 2 vs 5 gives 1 (2 goes first), 5 vs 2 gives -1 and equal values give
        /// 0; bSortUp false negates the result. Because Equals is used, two NaNs tie. A single NaN
        /// is neither equal nor greater, so it yields 1 before negation.
        /// </summary>
        public static int isLower(double d1, double d2, bool bSortUp)
        {
            int returnval = 1;
            if (d1.Equals(d2))
                returnval = 0;
            if (d1 > d2)
                returnval = -1;

            if (bSortUp == false)
                returnval = -returnval;

            return returnval;
        }
        /// <summary>
        /// Natural-order comparison: both strings are cut into runs of digits and runs of
        /// non-digits, and runs at the same position are compared in turn until one differs. A null
        /// or empty string on either side makes the pair a tie (0).
        /// </summary>
        public static int isLower(String s1, String s2, bool bSortUp)
        {
            {
                if (s1 == null || s2 == null || s1 == "" || s2 == "")
                {
                    return 0;
                }

                int len1 = s1.Length;
                int len2 = s2.Length;
                int marker1 = 0;
                int marker2 = 0;

                // Walk through two the strings with two markers.
                while (marker1 < len1 && marker2 < len2)
                {
                    // Each pass takes one run from each string starting at its marker. The loop
                    // ends when either string is used up, even if the other still has runs left.
                    char ch1 = s1[marker1];
                    char ch2 = s2[marker2];

                    // Some buffers we can build up characters in for each chunk.
                    char[] space1 = new char[len1];
                    // The buffers are sized to the whole string and reallocated on every pass;
                    // unused slots stay '\0'.
                    int loc1 = 0;
                    char[] space2 = new char[len2];
                    int loc2 = 0;

                    // Walk through all following characters that are digits or
                    // characters in BOTH strings starting at the appropriate marker.
                    // Collect char arrays.
                    do
                    {
                        // A run keeps taking characters while each one has the same digit-or-not
                        // kind as the run's first character, so "ab12" yields "ab" and then "12".
                        space1[loc1++] = ch1;
                        marker1++;

                        if (marker1 < len1)
                        {
                            ch1 = s1[marker1];
                        }
                        else
                        {
                            break;
                        }
                    } while (char.IsDigit(ch1) == char.IsDigit(space1[0]));

                    do
                    {
                        space2[loc2++] = ch2;
                        marker2++;

                        if (marker2 < len2)
                        {
                            ch2 = s2[marker2];
                        }
                        else
                        {
                            break;
                        }
                    } while (char.IsDigit(ch2) == char.IsDigit(space2[0]));

                    // If we have collected numbers, compare them numerically.
                    // Otherwise, if we have strings, compare them alphabetically.
                    string str1 = new string(space1);
                    string str2 = new string(space2);

                    int result;

                    // Runs are compared numerically only when both are digit runs; a digit run
                    // against a text run uses the text comparison.
                    if (char.IsDigit(space1[0]) && char.IsDigit(space2[0]))
                    {
                        // Digit runs are compared by significant length, then digit by digit.
                        string thisNumericChunk = new string(space1, 0, loc1).TrimStart('0');
                        // Leading zeros are dropped first, so "007" vs "12" compares "7" with
                        // "12", and the shorter length means the smaller value (-1). Equal lengths
                        // compare ordinally, so "15" vs "12" gives 1. Because nothing is parsed,
                        // digit runs of any length work without overflow.
                        string thatNumericChunk = new string(space2, 0, loc2).TrimStart('0');

                        result = thisNumericChunk.Length != thatNumericChunk.Length
                            ? thisNumericChunk.Length.CompareTo(thatNumericChunk.Length)
                            : Math.Sign(string.CompareOrdinal(thisNumericChunk, thatNumericChunk));
                    }
                    else
                    {
                        // Text runs use String.CompareTo, which is culture-sensitive, on strings
                        // built from the whole buffers including their '\0' padding.
                        result = str1.CompareTo(str2);
                    }
                   

                    // result is the natural sign, negative when s1's run is smaller. Ascending
                    // order flips it so a smaller s1 returns 1: "7" vs "12" with bSortUp true
                    // gives result -1 and returns 1.
                    if (result != 0)
                    {
                        return bSortUp ? -result : result;
                    }
                }

                // When every chunk matches, the shorter string is placed first in ascending order;
                // the value is the sign of the length difference.
                int returnValue = 0;
                // Reached when all compared runs tie. For example, "07" vs "7" ties after zero
                // trimming; then lengths 2 and 1 give Math.Sign(1 - 2) = -1 ascending, so "07"
                // goes after "7".
                if (bSortUp)
                    returnValue = Math.Sign(len2 - len1);
                else
                    returnValue = Math.Sign(len1 - len2);

                return returnValue;

            }
        }
        /// <summary>
        /// Compares two rows of sort keys column by column, using the sort type at the same index
        /// in BomItem.sorting.SortType, which needs at least as many entries as the shorter row
        /// has. Before the final direction flip, a null row goes after a non-null one (-1) and two
        /// null rows tie; the flip reverses this for kDown.
        /// </summary>
        public static int BomItemIsLower(string[] s1, string[] s2) 
        {
            int retVal = 1;
            if (s1 == null && s2 == null)
                retVal = 0;
            else
                if (s1 == null)
                    retVal = -1;
                else
                    if (s2 == null)
                        retVal = 1;                   
            else
            {
                int len1 = s1.Length;
                int len2 = s2.Length;
                int minLen = len1;
                if (len2 < len1)
                    minLen = len2;

                // This length-based value is the result only when the shorter row is empty.
                // Otherwise each loop pass replaces it, so rows that tie on all shared columns
                // return 0 whatever their lengths.
                retVal = 0;
                if (len1 != len2)
                {
                    if (len1 < len2)
                        retVal = 1;
                    else
                        retVal = -1;
                }
                for (int i = 0; i < minLen; i++)
                {
                    String s1Item = s1[i];
                    String s2Item = s2[i];
                    if (s1Item != null && s2Item != null && s1Item != "" && s2Item != "")
                    {
                        // For kAlpha and kNumericOnly the helper receives the direction and its
                        // result is negated here for kDown, then negated again after the loop. Net
                        // effect: kUp sorts ascending and kDown sorts descending.
                        if (BomItem.sorting.SortType[i] == eSortType.kAlpha)
                        {
                            retVal = isLower(s1Item, s2Item, BomItem.sorting.direction == eSortingDirection.kUp);
                            if (BomItem.sorting.direction == eSortingDirection.kDown)
                                retVal = -retVal;
                        }
                        else if (BomItem.sorting.SortType[i] == eSortType.kNumericOnly)
                        {
                            double d1 = 0;
                            double d2 = 0;
                            // Text that Double.TryParse rejects counts as 0, so "n/a" and "0" tie
                            // in a numeric column.
                            Double.TryParse(s1Item, out d1);
                            Double.TryParse(s2Item, out d2);
                            retVal = isLower(d1, d2, BomItem.sorting.direction == eSortingDirection.kUp);
                            if (BomItem.sorting.direction == eSortingDirection.kDown)
                                retVal = -retVal;
                        }
                        else
                        {
                            // Any other sort type uses String.CompareTo in ascending form, where
                            // s1 ahead of s2 gives 1; the final kDown flip reverses it.
                            int compRes = s1Item.CompareTo(s2Item);
                            if (compRes > 0)
                                retVal = -1;
                            else if (compRes < 0)
                                retVal = 1;
                            else
                                retVal = 0;
                        }
                    }
                    else if ((s1Item == null && s2Item == null) || s1Item == "" && s2Item == "")
                        retVal = 0;
                    else if (s1Item == null || s1Item == "")
                        retVal = -1;
                    else
                        retVal = 1;
                
                    // The first column that differs decides, and later columns are not examined.
                    if (retVal != 0)
                    {
                        break;
                    }
                }
            }
            if (BomItem.sorting.direction == eSortingDirection.kDown)
                retVal = -retVal;
            
            return retVal;
        }
        /// <summary>
        /// Same rules as BomItemIsLower, with sort types and direction taken from
        /// BomMainPart.MPSorting instead.
        /// </summary>
        public static int BomMPIsLower(string[] s1, string[] s2) 
        {
            int retVal = 1;
            if (s1 == null && s2 == null)
                retVal = 0;
            else
                if (s1 == null)
                retVal = -1;
            else
                if (s2 == null)
                retVal = 1;
            else
            {
                int len1 = s1.Length;
                int len2 = s2.Length;
                int minLen = len1;
                if (len2 < len1)
                    minLen = len2;

                retVal = 0;
                if (len1 != len2)
                {
                    if (len1 < len2)
                        retVal = 1;
                    else
                        retVal = -1;
                }
                for (int i = 0; i < minLen; i++)
                {
                    String s1Item = s1[i];
                    String s2Item = s2[i];
                    if (s1Item != null && s2Item != null && s1Item != "" && s2Item != "")
                    {
                        if (BomMainPart.MPSorting.SortType[i] == eSortType.kAlpha)
                        {
                            retVal = isLower(s1Item, s2Item, BomMainPart.MPSorting.direction == eSortingDirection.kUp);
                            if (BomMainPart.MPSorting.direction == eSortingDirection.kDown)
                                retVal = -retVal;
                        }
                        else if (BomMainPart.MPSorting.SortType[i] == eSortType.kNumericOnly)
                        {
                            double d1 = 0;
                            double d2 = 0;
                            Double.TryParse(s1Item, out d1);
                            Double.TryParse(s2Item, out d2);
                            retVal = isLower(d1, d2, BomMainPart.MPSorting.direction == eSortingDirection.kUp);
                            if (BomMainPart.MPSorting.direction == eSortingDirection.kDown)
                                retVal = -retVal;
                        }
                        else
                        {
                            int compRes = s1Item.CompareTo(s2Item);
                            if (compRes > 0)
                                retVal = -1;
                            else if (compRes < 0)
                                retVal = 1;
                            else
                                retVal = 0;
                        }
                    }
                    else if ((s1Item == null && s2Item == null) || s1Item == "" && s2Item == "")
                        retVal = 0;
                    else if (s1Item == null || s1Item == "")
                        retVal = -1;
                    else
                        retVal = 1;

                    if (retVal != 0)
                    {
                        break;
                    }
                }
            }
            if (BomMainPart.MPSorting.direction == eSortingDirection.kDown)
                retVal = -retVal;

            return retVal;
        }
        /// <summary>
        /// In-place, unstable quicksort over the inclusive range startPos..endPos of an ArrayList
        /// whose entries must all be BomLogicItem. Items are ordered by their m_myItem.strLexSort
        /// rows through BomItemIsLower. Call it with 0 and Count - 1; a range of zero or one
        /// element returns at once, including endPos -1 for an empty list.
        /// </summary>
        public static void QSortBomLogicItems(ArrayList srcArray, int startPos, int endPos)
        {
            int l, h;
            BomLogicItem swapItem;
            string[] p;
            l = startPos;
            h = endPos;
            if (l >= h)
                return;

            // store pivot item for fast access
            p = ((BomLogicItem)srcArray[(startPos + endPos) / 2]).m_myItem.strLexSort;
            // searching invalid pair, left side
            while (true)
            {
                // p holds the pivot's key rather than a position, so swaps that move the pivot
                // element do not change it. The left scan passes entries that sort ahead of the
                // pivot (1); the pivot itself compares 0 and stops it.
                while (BomItemIsLower(((BomLogicItem)srcArray[l]).m_myItem.strLexSort, p) == 1)
                {
                    ++l;
                }

                // searching invalid pair, right side
                while (BomItemIsLower(((BomLogicItem)srcArray[h]).m_myItem.strLexSort, p) == -1)
                {
                    --h;
                }
                // swap invalid pair
                if (l <= h)
                {
                    // The exchange moves both indices past the swapped pair, and the loop ends
                    // once they cross.
                    swapItem = (BomLogicItem)srcArray[l];
                    srcArray[l] = srcArray[h];
                    srcArray[h] = swapItem;
                    ++l;
                    --h;
                }
                if (l > h)
                {
                    break;
                }
            }
            // sort left sub list
            if (startPos < h)
            {
                // After crossing, startPos..h holds entries no later than the pivot and l..endPos
                // holds entries no earlier; each range is sorted recursively.
                QSortBomLogicItems(srcArray, startPos, h);
            }
            // sort right sub list
            if (l < endPos)
            {
                QSortBomLogicItems(srcArray, l, endPos);
            }
        }
        /// <summary>
        /// Same partition scheme as QSortBomLogicItems, on a BomItem array keyed by strLexSort.
        /// swapItem is only scratch for the exchange; on return it holds the element swapped last.
        /// </summary>
        public static void QSortBomItems(BomItem[] srcArray, int startPos, int endPos, ref BomItem swapItem)
        {
            int l, h;
            string[] p;
            l = startPos;
            h = endPos;
            if (l >= h)
                return;

            // store pivot item for fast access
            p = srcArray[(startPos + endPos) / 2].strLexSort;
            // searching invalid pair, left side
            while (true)
            {
                while (BomItemIsLower(srcArray[l].strLexSort, p) == 1)
                {
                    ++l;
                }

                // searching invalid pair, right side
                while (BomItemIsLower(srcArray[h].strLexSort, p) == -1)
                {
                    --h;
                }
                // swap invalid pair
                if (l <= h)
                {
                    swapItem = srcArray[l];
                    srcArray[l] = srcArray[h];
                    srcArray[h] = swapItem;
                    ++l;
                    --h;
                }
                if (l > h)
                {
                    break;
                }
            }
            // sort left sub list
            if (startPos < h)
            {
                QSortBomItems(srcArray, startPos, h, ref swapItem);
            }
            // sort right sub list
            if (l < endPos)
            {
                QSortBomItems(srcArray, l, endPos, ref swapItem);
            }
        }


        /// <summary>
        /// Sorts assemblies by Name in ascending natural order, with digit runs compared by value,
        /// through the string isLower; the direction is fixed. Null or empty names tie with every
        /// name, so their final place depends on the partition steps.
        /// </summary>
        public static void QSortAssemblies(BomAssembly[] srcArray, int startPos, int endPos, ref BomAssembly swapItem)
        {
            int l, h;
            string p;
            l = startPos;
            h = endPos;
            if (l >= h)
                return;

            // store pivot item for fast access
            p = srcArray[(startPos + endPos) / 2].Name;
            // searching invalid pair, left side
            while (true)
            {
                while (isLower(srcArray[l].Name, p, true) == 1)
                {
                    ++l;
                }

                // searching invalid pair, right side
                while (isLower(srcArray[h].Name, p, true) == -1)
                {
                    --h;
                }
                // swap invalid pair
                if (l <= h)
                {
                    swapItem = srcArray[l];
                    srcArray[l] = srcArray[h];
                    srcArray[h] = swapItem;
                    ++l;
                    --h;
                }
                if (l > h)
                {
                    break;
                }
            }
            // sort left sub list
            if (startPos < h)
            {
                QSortAssemblies(srcArray, startPos, h, ref swapItem);
            }
            // sort right sub list
            if (l < endPos)
            {
                QSortAssemblies(srcArray, l, endPos, ref swapItem);
            }
        }

        /// <summary>
        /// Sorts main parts by m_strMPLexSort through BomMPIsLower, so order and direction follow
        /// BomMainPart.MPSorting.
        /// </summary>
        public static void QSortMainParts(BomMainPart[] srcArray, int startPos, int endPos, ref BomMainPart swapItem)
        {
            int l, h;
            string[] p;
            l = startPos;
            h = endPos;
            if (l >= h)
                return;

            // store pivot item for fast access
            p = srcArray[(startPos + endPos) / 2].m_strMPLexSort;
            // searching invalid pair, left side
            while (true)
            {
                while (BomMPIsLower(srcArray[l].m_strMPLexSort, p) == 1)
                {
                    ++l;
                }

                // searching invalid pair, right side
                while (BomMPIsLower(srcArray[h].m_strMPLexSort, p) == -1)
                {
                    --h;
                }
                // swap invalid pair
                if (l <= h)
                {
                    swapItem = srcArray[l];
                    srcArray[l] = srcArray[h];
                    srcArray[h] = swapItem;
                    ++l;
                    --h;
                }
                if (l > h)
                {
                    break;
                }
            }
            // sort left sub list
            if (startPos < h)
            {
                QSortMainParts(srcArray, startPos, h, ref swapItem);
            }
            // sort right sub list
            if (l < endPos)
            {
                QSortMainParts(srcArray, l, endPos, ref swapItem);
            }
        }
        
        /// <summary>
        /// Builds a per-process data file path in the temp folder from the XmlDataSource setting.
        /// The last four characters of the combined path are removed and the process id plus ".xml"
        /// appended, so a setting of Data.xml in process 4242 gives &lt;temp&gt;Data4242.xml, and
        /// separate processes get separate files. The setting must end in a four-character
        /// extension such as .xml, because those characters are cut whatever they are.
        /// </summary>
        public static string GetProcessXMLFullPath()
        {
          
            string xmlSourcePath;

            // GetTempPath ends with a directory separator, so plain concatenation forms a file
            // name inside that folder.
            xmlSourcePath = System.IO.Path.GetTempPath();
            xmlSourcePath += AstBomReport.Properties.Settings.Default.XmlDataSource;
            
            // Remove '.xml' extention
            xmlSourcePath = xmlSourcePath.Remove(xmlSourcePath.Length - 4);
            xmlSourcePath += Process.GetCurrentProcess().Id;
            xmlSourcePath += ".xml";

            return xmlSourcePath;

        }

        /// <summary>
        /// Temp path for one metafile per index and process; index 3 in process 4242 gives
        /// &lt;temp&gt;grWmfTemp_4242_3.wmf. The same index in the same process always maps to the
        /// same file.
        /// </summary>
        public static string GetGrWmfTempFullPath(int nIndex)
        {
            string sGrWmfTempPath;
            sGrWmfTempPath = System.IO.Path.GetTempPath();
            sGrWmfTempPath += "grWmfTemp_";
            sGrWmfTempPath += Process.GetCurrentProcess().Id;
            sGrWmfTempPath += "_";
            sGrWmfTempPath += nIndex;
            sGrWmfTempPath += ".wmf";
            return sGrWmfTempPath;
        }
        /// <summary>
        /// Returns at most the first length characters: Left("Beam", 2) is "Be", Left("Beam", 10)
        /// is "Beam", and a length of 0 gives "" without reading text. A negative length throws,
        /// and text must be non-null when length is positive.
        /// </summary>
        public static string Left(string text, int length)
        {
            if ((length < 0))
            {
                throw new ArgumentOutOfRangeException("length", length, "length must be > 0");
            }
            else if (((length == 0) || (text.Length == 0)))
            {
                return "";
            }
            else if ((text.Length <= length))
            {
                return text;
            }
            else
            {
                return text.Substring(0, length);
            }
        }
    }
}
