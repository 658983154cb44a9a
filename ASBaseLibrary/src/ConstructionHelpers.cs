/*
 * Builds the geometry and joint-role objects that joint code works with, using static factory
 * methods over two COM type libraries. Each point, vector, line and line segment is a fresh
 * coclass instance filled by one create or copy call, so no two calls return the same object.
 * Roles instead come from a Joint kept in static state, so Initialise must run with a live joint
 * before any ConstructRole overload is called. The numbered ConstructRole overloads all go through
 * the base overload first and then flip the editability of the attributes the caller lists, which
 * makes those attributes exceptions to the AllEditable default.
 */
namespace ASBaseLibrary
{
    /// <summary>
    /// Every member is static (constants, the joint field, the factories and the axis properties),
    /// so the joint stored by Initialise is one value shared by all callers until another
    /// Initialise call replaces it. The class keeps no per-instance state, and creating an instance
    /// gives nothing the static members do not already give.
    /// </summary>
    public class ConstructionHelpers
    {

        // Constants to set Attribures to read-only or allow editor to edit
        const int ATTRIBUTE_READ_ONLY = 0x0;
        /// <summary>
        /// Flag value written through Role.set_Attribute to mark an attribute editable; the
        /// read-only flag above is zero. This one is internal, so other code in the assembly can
        /// write the same flag, while the read-only constant stays private to this class. The
        /// ConstructRole overloads choose between the two flags from AllEditable.
        /// </summary>
        internal const int ATTRIBUTE_ALLOW_EDIT = 0x1;
        /// <summary>
        /// The joint that every ConstructRole call asks for new roles. It starts as null, so any
        /// ConstructRole call made before Initialise reaches CreateRole on a null reference and
        /// throws a NullReferenceException inside the base overload.
        /// </summary>
        static AstSTEELAUTOMATIONLib.Joint m_Joint;
        /// <summary>
        /// Stores the joint that later ConstructRole calls will use. Calling it again points all
        /// later role creation at the new joint, and it does nothing to roles that were already
        /// created. Because it is internal, only code in this assembly can set the joint.
        /// </summary>
        internal static void Initialise(AstSTEELAUTOMATIONLib.Joint JointObject)
        {
            // The reference is stored exactly as given. A null argument leaves ConstructRole
            // unusable until a later Initialise call supplies a real joint.
            m_Joint = JointObject;
        }

        /// <summary>
        /// Constructs a Point3d from x, y, and z coordinates.
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        /// <returns></returns>
        public static DSCGEOMCOMLib.Point3d ConstructPoint3d(double X, double Y, double Z)
        {
            // The coclass is created first and filled on the next line; the geometry helpers in
            // this class all follow this two-step pattern.
            DSCGEOMCOMLib.Point3d Point = new DSCGEOMCOMLib.Point3dClass();
            // Create sets the three coordinates. For example, ConstructPoint3d(100, 0, 250) yields
            // a point at X=100, Y=0, Z=250; the doubles are passed through with no rounding or
            // range check in this method.
            Point.Create(X, Y, Z);
            // Each call hands back its own new COM object, so two calls with equal coordinates
            // give two distinct points that can be changed independently.
            return Point;
        }
        /// <summary>
        /// Constructs a Point3d from an existing Point3d object.
        /// </summary>
        /// <param name="SourcePoint"></param>
        /// <returns></returns>
        public static DSCGEOMCOMLib.Point3d ConstructPoint3d(DSCGEOMCOMLib.Point3d SourcePoint)
        {
            // The result is a new coclass instance and not SourcePoint itself, so the caller gets
            // a different object reference from the one passed in.
            DSCGEOMCOMLib.Point3d Point = new DSCGEOMCOMLib.Point3dClass();
            // setFrom fills the new point from SourcePoint. What happens when SourcePoint is null
            // is decided by the geometry library, because this method checks nothing before the
            // call.
            Point.setFrom(SourcePoint);
            // Returns the new object. SourcePoint itself is only read here and is not replaced or
            // returned.
            return Point;
        }
       /// <summary>
       /// Unit vector along X. The getter calls ConstructVector3d(1, 0, 0) on every read, so a
       /// caller that changes the vector it gets back does not change what later reads of XAxis
       /// return.
       /// </summary>
       public static DSCGEOMCOMLib.Vector3d XAxis
        {
            // Each read allocates a COM object, so reading the property inside a loop creates one
            // vector per pass.
            get{ return ConstructVector3d(1, 0, 0);}
        }

        /// <summary>
        /// Same pattern as XAxis, with components (0, 1, 0).
        /// </summary>
        public static DSCGEOMCOMLib.Vector3d YAxis
        {
            // New object on every read, as with XAxis.
            get { return ConstructVector3d(0, 1, 0); }
        }
        /// <summary>
        /// Unit vector along Z, (0, 0, 1). Because each read is a new object, two reads of the same
        /// axis are never equal by reference, even though their components match.
        /// </summary>
        public static DSCGEOMCOMLib.Vector3d ZAxis
        {
            // Components go through ConstructVector3d, so they get the same Create call as any
            // caller-built vector.
            get { return ConstructVector3d(0, 0, 1); }
        }
        /// <summary>
        /// Constructs a Vector3d from x, y, and z components.
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        /// <returns></returns>
        public static DSCGEOMCOMLib.Vector3d ConstructVector3d(double X, double Y, double Z)
        {
            // Same create-then-fill pattern as ConstructPoint3d, using the vector coclass.
            DSCGEOMCOMLib.Vector3d Vector = new DSCGEOMCOMLib.Vector3dClass();
            // Create stores the components as given, without normalising them. For example,
            // ConstructVector3d(3, 4, 0) keeps its length of 5 rather than becoming (0.6, 0.8, 0).
            Vector.Create(X, Y, Z);
            // Every call returns its own object, which is what lets the axis properties above hand
            // out independent vectors.
            return Vector;
        }
        /// <summary>
        /// Constructs a Vector3d from an existing Vector3d object.
        /// </summary>
        /// <param name="SourceVector"></param>
        /// <returns></returns>
        public static DSCGEOMCOMLib.Vector3d ConstructVector3d(DSCGEOMCOMLib.Vector3d SourceVector)
        {
            // A new coclass instance is created so the returned vector is a different object from
            // SourceVector.
            DSCGEOMCOMLib.Vector3d Vector = new DSCGEOMCOMLib.Vector3dClass();
            // setFrom fills the new vector from SourceVector. A null or invalid source is left for
            // the geometry library to handle, because this method checks nothing first.
            Vector.setFrom(SourceVector);
            // Returns the new vector and leaves SourceVector as it was passed in.
            return Vector;
        }
        /// <summary>
        /// Constructs a LineSeg3d from a start point and an end point.
        /// </summary>
        /// <param name="StartPoint"></param>
        /// <param name="EndPoint"></param>
        /// <returns></returns>
        public static DSCGEOMCOMLib.LineSeg3d ConstructLineSeg3d(DSCGEOMCOMLib.Point3d StartPoint, DSCGEOMCOMLib.Point3d EndPoint)
        {
            // The segment coclass is created empty, the same way as the points and vectors above.
            DSCGEOMCOMLib.LineSeg3d LineSeg = new DSCGEOMCOMLib.LineSeg3dClass();
            // Calls CreateFromPoints_2 by name through the Visual Basic late-binding runtime
            // instead of through the LineSeg3d interface, so the member is looked up only when
            // this line runs. A missing member or mismatched arguments therefore shows up as a
            // runtime exception here, not as a compile error. The arguments are StartPoint then
            // EndPoint. The null slots are the type, argument names, type arguments and copy-back
            // flags, and the final true makes LateCall discard any return value, so only the
            // change to LineSeg matters.
            Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(LineSeg, null, "CreateFromPoints_2", new object[] { StartPoint, EndPoint }, null, null, null, true);
            // Returns the segment that CreateFromPoints_2 filled in place.
            return LineSeg;
        }
        /// <summary>
        /// Constructs a Line3d from a start point and an end point.
        /// </summary>
        /// <param name="StartPoint"></param>
        /// <param name="EndPoint"></param>
        /// <returns></returns>
        public static DSCGEOMCOMLib.Line3d ConstructLine3d(DSCGEOMCOMLib.Point3d StartPoint, DSCGEOMCOMLib.Point3d EndPoint)
        {
            // Unlike ConstructLineSeg3d, this method reaches its create call through the typed
            // Line3d interface, so the compiler checks the member name and argument types.
            DSCGEOMCOMLib.Line3d Line = new DSCGEOMCOMLib.Line3dClass();
            // The two points are passed in the order given. Any rule about coinciding points
            // belongs to the geometry library, because nothing here compares them.
            Line.CreateFromPoints(StartPoint, EndPoint);
            // Each call returns its own Line3d object, as with the other geometry helpers.
            return Line;
        }
        /// <summary>
        /// Constructs a Role class giving a name, Class type (DSTV section e.g. Column, Join Seat etc) and whether or not the role is editable 
        /// for end user designers using the design checking objects like DesignChecker.dll or the LocalDesignEditor programs. A Role class is 
        /// a participant in a JOint class. It can be a hole, plate, angle etc. See DSTV standard for Role types.
        /// </summary>
        /// <param name="RoleName"></param>
        /// <param name="ClassType"></param>
        /// <param name="AllEditable"></param>
        /// <returns></returns>
        public static AstSTEELAUTOMATIONLib.Role ConstructRole(string RoleName, AstSTEELAUTOMATIONLib.eClassType ClassType, bool AllEditable = false)
        {
            // The role comes from the joint stored by Initialise, so this line depends on that
            // earlier call. The name is passed on as given, and any rule about empty or repeated
            // role names is left to CreateRole.
            var Role = m_Joint.CreateRole(RoleName);
            // The class type is set whatever AllEditable is, so a role with no editable attributes
            // still carries its type.
            Role.ClassType = ClassType;
            // Only a true AllEditable makes this overload write attribute flags. With false, the
            // role keeps whatever editability CreateRole gave it, and the numbered overloads then
            // open just the attributes they list. The block is a fixed list of codes with one
            // set_Attribute call each, so a code that is not written below is not opened here.
            if ((AllEditable))
            {
                // Parameters 1 to 76 are opened in order, each through three codes, Own, Value and
                // Limit, which makes 76 × 3 = 228 calls. Each call is a separate COM call on the
                // role.
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param1_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param1_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param1_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param2_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param2_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param2_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param3_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param3_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param3_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param4_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param4_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param4_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param5_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param5_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param5_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param6_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param6_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param6_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param7_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param7_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param7_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param8_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param8_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param8_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param9_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param9_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param9_Limit, ATTRIBUTE_ALLOW_EDIT);
                // Param10 to Param76 repeat the same Own, Value, Limit triple, and each triple
                // writes the same ATTRIBUTE_ALLOW_EDIT value.
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param10_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param10_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param10_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param11_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param11_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param11_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param12_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param12_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param12_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param13_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param13_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param13_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param14_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param14_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param14_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param15_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param15_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param15_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param16_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param16_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param16_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param17_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param17_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param17_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param18_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param18_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param18_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param19_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param19_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param19_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param20_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param20_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param20_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param21_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param21_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param21_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param22_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param22_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param22_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param23_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param23_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param23_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param24_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param24_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param24_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param25_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param25_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param25_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param26_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param26_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param26_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param27_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param27_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param27_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param28_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param28_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param28_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param29_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param29_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param29_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param30_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param30_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param30_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param31_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param31_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param31_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param32_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param32_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param32_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param33_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param33_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param33_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param34_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param34_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param34_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param35_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param35_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param35_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param36_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param36_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param36_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param37_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param37_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param37_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param38_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param38_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param38_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param39_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param39_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param39_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param40_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param40_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param40_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param41_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param41_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param41_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param42_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param42_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param42_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param43_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param43_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param43_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param44_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param44_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param44_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param45_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param45_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param45_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param46_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param46_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param46_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param47_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param47_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param47_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param48_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param48_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param48_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param49_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param49_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param49_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param50_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param50_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param50_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param51_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param51_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param51_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param52_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param52_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param52_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param53_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param53_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param53_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param54_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param54_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param54_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param55_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param55_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param55_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param56_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param56_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param56_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param57_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param57_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param57_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param58_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param58_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param58_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param59_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param59_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param59_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param60_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param60_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param60_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param61_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param61_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param61_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param62_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param62_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param62_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param63_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param63_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param63_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param64_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param64_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param64_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param65_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param65_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param65_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param66_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param66_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param66_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param67_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param67_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param67_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param68_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param68_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param68_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param69_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param69_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param69_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param70_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param70_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param70_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param71_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param71_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param71_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param72_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param72_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param72_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param73_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param73_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param73_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param74_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param74_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param74_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param75_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param75_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param75_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param76_Own, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param76_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Param76_Limit, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Line1_FL_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Line1_FL_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Line1_Start_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Line1_End_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Line2_FL_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Line2_FL_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Line2_Start_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Line2_End_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Line3_FL_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Line3_FL_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Line3_Start_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Line3_End_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Line4_FL_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Line4_FL_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Line4_Start_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Line4_End_Pt, ATTRIBUTE_ALLOW_EDIT);
                // Planes 1 to 4 each get five codes, Cent_Pt, Cent_Vec, Rot_Vec, Param and
                // Param_2, which adds 20 calls.
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane1_Cent_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane1_Cent_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane1_Rot_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane1_Param, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane1_Param_2, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane2_Cent_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane2_Cent_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane2_Rot_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane2_Param, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane2_Param_2, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane3_Cent_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane3_Cent_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane3_Rot_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane3_Param, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane3_Param_2, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane4_Cent_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane4_Cent_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane4_Rot_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane4_Param, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Plane4_Param_2, ATTRIBUTE_ALLOW_EDIT);
                // Shapes 1 to 4 each get three codes, Mide_Pt, Mide_Vec and Rot_Vec, which adds 12
                // calls. The code names are used exactly as the enumeration spells them.
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Shape1_Mide_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Shape1_Mide_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Shape1_Rot_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Shape2_Mide_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Shape2_Mide_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Shape2_Rot_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Shape3_Mide_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Shape3_Mide_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Shape3_Rot_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Shape4_Mide_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Shape4_Mide_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Shape4_Rot_Vec, ATTRIBUTE_ALLOW_EDIT);
                // User slots 1 to 10 each get Pt, Vec and Param, which adds 30 calls.
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User1_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User1_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User1_Param, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User2_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User2_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User2_Param, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User3_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User3_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User3_Param, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User4_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User4_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User4_Param, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User5_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User5_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User5_Param, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User6_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User6_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User6_Param, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User7_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User7_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User7_Param, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User8_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User8_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User8_Param, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User9_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User9_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User9_Param, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User10_Pt, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User10_Vec, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.User10_Param, ATTRIBUTE_ALLOW_EDIT);
                // The two own codes are opened together with their value codes, which adds 4
                // calls.
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Own_Code1, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Own_Code1_Value, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Own_Code2, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Own_Code2_Value, ATTRIBUTE_ALLOW_EDIT);
                // Three single id codes follow. Unlike the numbered groups above, each of them is
                // one code with no companions.
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Centre_Plane_Id, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Primary_Angle_Id, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Flange_Ht_Id, ATTRIBUTE_ALLOW_EDIT);
                // The two bolt-count codes, A and B.
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.N_O_Bolts_A, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.N_O_Bolts_B, ATTRIBUTE_ALLOW_EDIT);
                // Br_Type1 to Br_Type10 are opened, which adds 10 calls.
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br_Type1, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br_Type2, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br_Type3, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br_Type4, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br_Type5, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br_Type6, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br_Type7, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br_Type8, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br_Type9, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br_Type10, ATTRIBUTE_ALLOW_EDIT);
                // Jo1_Cent is the only code of its kind in the block.
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Jo1_Cent, ATTRIBUTE_ALLOW_EDIT);
                // Br1_Signum to Br10_Signum close the list with 10 more calls. In all, the block
                // writes 228 + 16 + 20 + 12 + 30 + 4 + 3 + 2 + 10 + 1 + 10 = 336 codes when
                // AllEditable is true.
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br1_Signum, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br2_Signum, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br3_Signum, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br4_Signum, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br5_Signum, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br6_Signum, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br7_Signum, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br8_Signum, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br9_Signum, ATTRIBUTE_ALLOW_EDIT);
                Role.set_Attribute(AstSTEELAUTOMATIONLib.eAttributeCodes.Br10_Signum, ATTRIBUTE_ALLOW_EDIT);
            }
            // Returns the same role object whichever branch ran. The numbered overloads go on
            // changing this object after it comes back, so the flags set here may not be the final
            // state of the role.
            return Role;
        }
        /// <summary>
        /// Constructs a Role class giving a name, Class type (DSTV section e.g. Column, Join Seat etc) and whether or not the role is editable 
        /// for end user designers using the design checking objects like DesignChecker.dll or the LocalDesignEditor programs. A Role class is 
        /// a participant in a JOint class. It can be a hole, plate, angle etc. See DSTV standard for Role types.
        /// </summary>
        /// <param name="RoleName"></param>
        /// <param name="ClassType"></param>
        /// <param name="AllEditable"></param>
        /// <param name="Attribute1"></param>
        /// <returns></returns>
        public static AstSTEELAUTOMATIONLib.Role ConstructRole(string RoleName, AstSTEELAUTOMATIONLib.eClassType ClassType, bool AllEditable,  AstSTEELAUTOMATIONLib.eAttributeCodes Attribute1)
        {
            // With three arguments this call binds to the base overload, the only one that takes
            // exactly three. That overload creates the role, sets its class type and runs the
            // AllEditable block before anything below happens.
            var Role = ConstructRole(RoleName, ClassType, AllEditable);
            // The listed attribute gets the opposite of the default. With AllEditable true every
            // code in the block was just opened, so Attribute1 is closed again with 0. With false
            // nothing was opened, so Attribute1 is opened with 1. For example, ConstructRole(name,
            // type, true, Param1_Value) leaves Param1_Own and Param1_Limit editable and
            // Param1_Value read-only, while passing false makes only Param1_Value editable.
            int Allow = (AllEditable) ? ATTRIBUTE_READ_ONLY : ATTRIBUTE_ALLOW_EDIT;
            // This write comes after the base call so it overrides the flag set in the AllEditable
            // block. If the order were swapped, the block would reopen the attribute and the
            // exception would be lost.
            Role.set_Attribute(Attribute1, Allow);
            return Role;
        }
        /// <summary>
        /// Two-attribute form of the exception list. Both codes get the same flag, the inverse of
        /// AllEditable, after the base overload runs. Passing the same code twice just writes the
        /// same flag twice.
        /// </summary>
        public static AstSTEELAUTOMATIONLib.Role ConstructRole(string RoleName, AstSTEELAUTOMATIONLib.eClassType ClassType, bool AllEditable,  AstSTEELAUTOMATIONLib.eAttributeCodes Attribute1,
            AstSTEELAUTOMATIONLib.eAttributeCodes Attribute2)
        {
            // Creates the role and applies the AllEditable default before the two listed codes are
            // written.
            var Role = ConstructRole(RoleName, ClassType, AllEditable);
            // Flag for the listed codes: 0 when AllEditable is true and 1 when it is false.
            int Allow = (AllEditable) ? ATTRIBUTE_READ_ONLY : ATTRIBUTE_ALLOW_EDIT;
            // The codes are written in parameter order. Each gets the same flag, so the end state
            // is the same flag on both codes.
            Role.set_Attribute(Attribute1, Allow);
            Role.set_Attribute(Attribute2, Allow);
            return Role;
        }
        /// <summary>
        /// Three-attribute form. The same rule applies: base overload first, then the inverted flag
        /// written to each listed code.
        /// </summary>
        public static AstSTEELAUTOMATIONLib.Role ConstructRole(string RoleName, AstSTEELAUTOMATIONLib.eClassType ClassType, bool AllEditable, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute1, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute2, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute3)
        {
            // AllEditable has no default in this and the later overloads, so callers must state it
            // explicitly to reach any of the numbered forms.
            var Role = ConstructRole(RoleName, ClassType, AllEditable);
            // A code that the AllEditable block does not write still receives the flag here. With
            // false it becomes editable, and with true it is set to read-only, which is a flag the
            // block had never given it.
            int Allow = (AllEditable) ? ATTRIBUTE_READ_ONLY : ATTRIBUTE_ALLOW_EDIT;
            Role.set_Attribute(Attribute1, Allow);
            Role.set_Attribute(Attribute2, Allow);
            Role.set_Attribute(Attribute3, Allow);
            return Role;
        }
        /// <summary>
        /// Four-attribute form, identical in pattern to the shorter overloads apart from the extra
        /// code.
        /// </summary>
        public static AstSTEELAUTOMATIONLib.Role ConstructRole(string RoleName, AstSTEELAUTOMATIONLib.eClassType ClassType, bool AllEditable, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute1, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute2, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute3,
            AstSTEELAUTOMATIONLib.eAttributeCodes Attribute4)
        {
            // Role creation and the default block happen once here, so the four writes below all
            // act on a fully typed role.
            var Role = ConstructRole(RoleName, ClassType, AllEditable);
            // For example, with AllEditable false and Line1_Start_Pt, Line1_End_Pt, Plane1_Cent_Pt
            // and Plane1_Cent_Vec listed, those four codes get 1 and nothing else on the role is
            // opened by this class.
            int Allow = (AllEditable) ? ATTRIBUTE_READ_ONLY : ATTRIBUTE_ALLOW_EDIT;
            Role.set_Attribute(Attribute1, Allow);
            Role.set_Attribute(Attribute2, Allow);
            Role.set_Attribute(Attribute3, Allow);
            Role.set_Attribute(Attribute4, Allow);
            return Role;
        }
        /// <summary>
        /// Five-attribute form. It creates the role once, then writes one flag to each listed code.
        /// </summary>
        public static AstSTEELAUTOMATIONLib.Role ConstructRole(string RoleName, AstSTEELAUTOMATIONLib.eClassType ClassType, bool AllEditable, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute1, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute2, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute3,
            AstSTEELAUTOMATIONLib.eAttributeCodes Attribute4, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute5)
        {
            // Goes through the base overload like every numbered form, so the order of default
            // first and exceptions second holds here too.
            var Role = ConstructRole(RoleName, ClassType, AllEditable);
            // Both flag values come from the class constants, so changing those constants changes
            // every overload at once.
            int Allow = (AllEditable) ? ATTRIBUTE_READ_ONLY : ATTRIBUTE_ALLOW_EDIT;
            Role.set_Attribute(Attribute1, Allow);
            Role.set_Attribute(Attribute2, Allow);
            Role.set_Attribute(Attribute3, Allow);
            Role.set_Attribute(Attribute4, Allow);
            Role.set_Attribute(Attribute5, Allow);
            return Role;
        }
        /// <summary>
        /// Six-attribute form. Its declaration is on one long line, but it behaves the same as the
        /// five-attribute form plus one more write.
        /// </summary>
        public static AstSTEELAUTOMATIONLib.Role ConstructRole(string RoleName, AstSTEELAUTOMATIONLib.eClassType ClassType, bool AllEditable, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute1, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute2, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute3, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute4, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute5, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute6)
        {
            // Same delegation as the other forms, keeping role creation in one place.
            var Role = ConstructRole(RoleName, ClassType, AllEditable);
            // The flag is computed once and reused for all six writes, so every listed code ends
            // with the same value.
            int Allow = (AllEditable) ? ATTRIBUTE_READ_ONLY : ATTRIBUTE_ALLOW_EDIT;
            Role.set_Attribute(Attribute1, Allow);
            Role.set_Attribute(Attribute2, Allow);
            Role.set_Attribute(Attribute3, Allow);
            Role.set_Attribute(Attribute4, Allow);
            Role.set_Attribute(Attribute5, Allow);
            Role.set_Attribute(Attribute6, Allow);
            return Role;
        }
        /// <summary>
        /// Seven-attribute form following the same default-then-exception rule.
        /// </summary>
        public static AstSTEELAUTOMATIONLib.Role ConstructRole(string RoleName, AstSTEELAUTOMATIONLib.eClassType ClassType, bool AllEditable, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute1, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute2, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute3, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute4, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute5, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute6, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute7)
        {
            // All seven exceptions apply to the role this call creates, not to any role made
            // earlier on the joint.
            var Role = ConstructRole(RoleName, ClassType, AllEditable);
            // With AllEditable true, seven listed codes become read-only and the other codes in
            // the block stay editable.
            int Allow = (AllEditable) ? ATTRIBUTE_READ_ONLY : ATTRIBUTE_ALLOW_EDIT;
            Role.set_Attribute(Attribute1, Allow);
            Role.set_Attribute(Attribute2, Allow);
            Role.set_Attribute(Attribute3, Allow);
            Role.set_Attribute(Attribute4, Allow);
            Role.set_Attribute(Attribute5, Allow);
            Role.set_Attribute(Attribute6, Allow);
            Role.set_Attribute(Attribute7, Allow);
            return Role;
        }
        /// <summary>
        /// Eight-attribute form. The parameters are split across lines, but the meaning is
        /// unchanged.
        /// </summary>
        public static AstSTEELAUTOMATIONLib.Role ConstructRole(string RoleName, AstSTEELAUTOMATIONLib.eClassType ClassType, bool AllEditable,
             AstSTEELAUTOMATIONLib.eAttributeCodes Attribute1, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute2, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute3,
             AstSTEELAUTOMATIONLib.eAttributeCodes Attribute4, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute5, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute6,
             AstSTEELAUTOMATIONLib.eAttributeCodes Attribute7, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute8)
        {
            // Creates the role and applies the default before the eight writes below.
            var Role = ConstructRole(RoleName, ClassType, AllEditable);
            // As in every numbered form, the listed codes are flipped relative to AllEditable
            // rather than set by it.
            int Allow = (AllEditable) ? ATTRIBUTE_READ_ONLY : ATTRIBUTE_ALLOW_EDIT;
            Role.set_Attribute(Attribute1, Allow);
            Role.set_Attribute(Attribute2, Allow);
            Role.set_Attribute(Attribute3, Allow);
            Role.set_Attribute(Attribute4, Allow);
            Role.set_Attribute(Attribute5, Allow);
            Role.set_Attribute(Attribute6, Allow);
            Role.set_Attribute(Attribute7, Allow);
            Role.set_Attribute(Attribute8, Allow);
            return Role;
        }
        /// <summary>
        /// Nine-attribute form, with the same sequence as the shorter overloads.
        /// </summary>
        public static AstSTEELAUTOMATIONLib.Role ConstructRole(string RoleName, AstSTEELAUTOMATIONLib.eClassType ClassType, bool AllEditable,
             AstSTEELAUTOMATIONLib.eAttributeCodes Attribute1, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute2, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute3,
             AstSTEELAUTOMATIONLib.eAttributeCodes Attribute4, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute5, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute6,
             AstSTEELAUTOMATIONLib.eAttributeCodes Attribute7, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute8, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute9)
        {
            // Base overload first, so the AllEditable block cannot undo the exceptions written
            // afterwards.
            var Role = ConstructRole(RoleName, ClassType, AllEditable);
            // Only the spacing differs from the other overloads; the selected flag is the same.
            int Allow =(AllEditable) ? ATTRIBUTE_READ_ONLY : ATTRIBUTE_ALLOW_EDIT;
            Role.set_Attribute(Attribute1, Allow);
            Role.set_Attribute(Attribute2, Allow);
            Role.set_Attribute(Attribute3, Allow);
            Role.set_Attribute(Attribute4, Allow);
            Role.set_Attribute(Attribute5, Allow);
            Role.set_Attribute(Attribute6, Allow);
            Role.set_Attribute(Attribute7, Allow);
            Role.set_Attribute(Attribute8, Allow);
            Role.set_Attribute(Attribute9, Allow);
            return Role;
        }
        /// <summary>
        /// Ten-attribute form, the longest list these overloads accept. To go beyond ten codes, a
        /// caller writes further flags on the returned role with set_Attribute, using the same 0
        /// and 1 values.
        /// </summary>
        public static AstSTEELAUTOMATIONLib.Role ConstructRole(string RoleName, AstSTEELAUTOMATIONLib.eClassType ClassType, bool AllEditable,
             AstSTEELAUTOMATIONLib.eAttributeCodes Attribute1, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute2, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute3,
             AstSTEELAUTOMATIONLib.eAttributeCodes Attribute4, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute5, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute6,
             AstSTEELAUTOMATIONLib.eAttributeCodes Attribute7, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute8, AstSTEELAUTOMATIONLib.eAttributeCodes Attribute9,
             AstSTEELAUTOMATIONLib.eAttributeCodes Attribute10)
        {
            // Creates the role on the joint from Initialise and applies the AllEditable default
            // once.
            var Role = ConstructRole(RoleName, ClassType, AllEditable);
            // One flag for all ten listed codes: 0 when AllEditable is true and 1 when it is
            // false.
            int Allow = (AllEditable) ? ATTRIBUTE_READ_ONLY : ATTRIBUTE_ALLOW_EDIT;
            // The ten writes run in parameter order, each on the same role object, and each
            // overriding whatever the default block set for that code.
            Role.set_Attribute(Attribute1, Allow);
            Role.set_Attribute(Attribute2, Allow);
            Role.set_Attribute(Attribute3, Allow);
            Role.set_Attribute(Attribute4, Allow);
            Role.set_Attribute(Attribute5, Allow);
            Role.set_Attribute(Attribute6, Allow);
            Role.set_Attribute(Attribute7, Allow);
            Role.set_Attribute(Attribute8, Allow);
            Role.set_Attribute(Attribute9, Allow);
            Role.set_Attribute(Attribute10, Allow);
            // Returns the role with its default block and all ten exceptions applied; no further
            // changes are made by this class.
            return Role;
        }

    }

}
