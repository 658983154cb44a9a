using System;
using System.Globalization;

namespace NAJointDesign
{
    /// <summary>
    /// The coefficient C of an eccentrically loaded bolt group: the load it carries in units of one
    /// bolt's strength. A "table" is named by the group's columns, their spacing and the load's
    /// angle; the coefficient is worked out by the instantaneous centre of rotation method, with
    /// the load-deformation curve R = Rult (1 - exp(-10 delta))^0.55, delta in inches up to 0.34.
    /// </summary>
    public class DBEccentricallyLoadedBoltsTools
    {
        public string getRelatedTableName(int nh, double sh, double dfLoadAngle)
        {
            return string.Format(CultureInfo.InvariantCulture, "nh={0};sh={1};angle={2}", nh, sh, dfLoadAngle);
        }

        /// <param name="table">The table's name, from getRelatedTableName.</param>
        /// <param name="nv">Number of rows.</param>
        /// <param name="sv">Row spacing (mm).</param>
        /// <param name="dfEccentricity">Horizontal distance (mm) from the load to the group's centre.</param>
        public double getEccentricLoadCoeff(string table, int nv, double sv, double dfEccentricity)
        {
            string[] fields = table.Split(';');
            int nh = int.Parse(fields[0].Substring(3), CultureInfo.InvariantCulture);
            double sh = double.Parse(fields[1].Substring(3), CultureInfo.InvariantCulture);
            double angle = double.Parse(fields[2].Substring(6), CultureInfo.InvariantCulture) * Math.PI / 180;
            if (nh <= 0 || nv <= 0) return 0;
            // Bolts about the group's centre; the load, at angle to the vertical, in a frame where it points down.
            int n = nh * nv;
            var x = new double[n];
            var y = new double[n];
            for (int i = 0; i < nh; i++)
                for (int j = 0; j < nv; j++)
                {
                    double bx = (i - (nh - 1) / 2.0) * sh, by = (j - (nv - 1) / 2.0) * sv;
                    x[i * nv + j] = bx * Math.Cos(angle) - by * Math.Sin(angle);
                    y[i * nv + j] = bx * Math.Sin(angle) + by * Math.Cos(angle);
                }
            double e = Math.Abs(dfEccentricity * Math.Cos(angle));
            if (e < Utils.Tolerance) return n;
            // The centre lies at distance r0 on the far side of the group; find r0 where the load
            // from the moment balance equals the load from the vertical force balance.
            Func<double, double[]> loads = r0 =>
            {
                double dmax = 0;
                for (int k = 0; k < n; k++) dmax = Math.Max(dmax, Math.Sqrt((x[k] + r0) * (x[k] + r0) + y[k] * y[k]));
                double moment = 0, vertical = 0;
                for (int k = 0; k < n; k++)
                {
                    double d = Math.Sqrt((x[k] + r0) * (x[k] + r0) + y[k] * y[k]);
                    double r = Math.Pow(1 - Math.Exp(-10 * 0.34 * d / dmax), 0.55);
                    moment += r * d;
                    vertical += d > 0 ? r * (x[k] + r0) / d : 0;
                }
                return new[] { moment / (e + r0), vertical };
            };
            double low = 0, high = 1e6;
            for (int iteration = 0; iteration < 200; iteration++)
            {
                double mid = (low + high) / 2;
                double[] l = loads(mid);
                if (l[0] > l[1]) low = mid; else high = mid;
            }
            return Math.Min(loads((low + high) / 2)[0], n);
        }
    }
}
