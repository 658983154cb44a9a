// Stand-in for the host's automation type library (AstSTEELAUTOMATIONLib), the members the
// front-plate splice module adds: a beam's connected end, the systems at two beams' cut ends, and
// its system line's offset. A stand-in beam's system line is its physical axis.
using System;
using Geom = DSCGEOMCOMLib.Geom;

namespace AstSTEELAUTOMATIONLib
{
    public partial interface IBeam
    {
        /// <summary>The offset from the beam's system line to its physical axis.</summary>
        Vector3d GetCurrentSys2Phys3dOffset();
        /// <summary>The end of this beam nearer the other beam's axis.</summary>
        eBeamEnd getConnectedEnd(IBeam Other);
        void getCutMiterCS(int End, IBeam Other, ref ICS3d CS, ref ICS3d OtherCS, ref eBeamEnd BeamEnd, ref eBeamEnd OtherEnd);
        ICS3d getSysCSMid();
    }

    public partial class StraightBeamClass
    {
        public Vector3d GetCurrentSys2Phys3dOffset() { return (Vector3d)Geom.Vector(0, 0, 0); }

        public eBeamEnd getConnectedEnd(IBeam Other)
        {
            var other = (StraightBeamClass)Other;
            return other.DistanceToAxis(End) < other.DistanceToAxis(Start) ? eBeamEnd.eBeamEnd_2 : eBeamEnd.eStart;
        }

        /// <summary>The systems at this beam's given end and at the other beam's end nearer this one.</summary>
        public void getCutMiterCS(int End, IBeam Other, ref ICS3d CS, ref ICS3d OtherCS, ref eBeamEnd BeamEnd, ref eBeamEnd OtherEnd)
        {
            BeamEnd = (eBeamEnd)End;
            CS = get_PhysicalCSAt(BeamEnd);
            OtherEnd = Other.getConnectedEnd(this);
            OtherCS = Other.get_PhysicalCSAt(OtherEnd);
        }

        public ICS3d getSysCSMid() { return PhysicalCSMid; }
    }
}
