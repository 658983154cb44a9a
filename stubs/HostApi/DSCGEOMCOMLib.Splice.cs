// Stand-in for the host's COM geometry type library (DSCGEOMCOMLib): the plane polygon whose
// area moments the splice joint's web weld check asks for. Only the members the project calls.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DSCGEOMCOMLib
{
    [ComImport, Guid("6A1D0101-0000-4000-8000-000000000101"), CoClass(typeof(AugPolygon3dClass))]
    public interface AugPolygon3d
    {
        void AppendVertex(Point3d Vertex);
        void GetMomentsOfInertia(out double MinorMoment, out double MajorMoment, out double PolarMoment, out Point3d Centroid);
    }

    /// <summary>A closed polygon in the XY plane, its vertices in order.</summary>
    public class AugPolygon3dClass : AugPolygon3d
    {
        private readonly List<Point3d> m_Vertices = new List<Point3d>();

        public void AppendVertex(Point3d Vertex) { m_Vertices.Add(Geom.Copy(Vertex)); }

        /// <summary>
        /// The principal second moments of the enclosed area about its centroid (the minor, then
        /// the major), their sum (the polar moment) and the centroid; by the shoelace sums, so a
        /// contour that turns back on itself encloses only the band between.
        /// </summary>
        public void GetMomentsOfInertia(out double MinorMoment, out double MajorMoment, out double PolarMoment, out Point3d Centroid)
        {
            double a = 0, sx = 0, sy = 0, ixx = 0, iyy = 0, ixy = 0;
            for (int i = 0; i < m_Vertices.Count; i++)
            {
                Point3d p = m_Vertices[i], q = m_Vertices[(i + 1) % m_Vertices.Count];
                double c = p.x * q.y - q.x * p.y;
                a += c / 2;
                sx += (p.x + q.x) * c / 6;
                sy += (p.y + q.y) * c / 6;
                ixx += (p.y * p.y + p.y * q.y + q.y * q.y) * c / 12;
                iyy += (p.x * p.x + p.x * q.x + q.x * q.x) * c / 12;
                ixy += (p.x * q.y + 2 * p.x * p.y + 2 * q.x * q.y + q.x * p.y) * c / 24;
            }
            double cx = sx / a, cy = sy / a;
            // About the centroid; a contour running clockwise gives negative sums throughout.
            double ix = (ixx - a * cy * cy) * Math.Sign(a), iy = (iyy - a * cx * cx) * Math.Sign(a), pxy = (ixy - a * cx * cy) * Math.Sign(a);
            double mean = (ix + iy) / 2, radius = Math.Sqrt((ix - iy) * (ix - iy) / 4 + pxy * pxy);
            MinorMoment = mean - radius;
            MajorMoment = mean + radius;
            PolarMoment = ix + iy;
            Centroid = Geom.Point(cx, cy, 0);
        }
    }
}
