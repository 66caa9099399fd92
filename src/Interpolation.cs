/*
 * Interpolates a geoid height at a position given in radians, from the grid held by a
 * CommonStream. ComputeUserGeoidHeight first copies a 10 by 10 window of stored heights around the
 * point into m_grid (LoadGrid). It then picks an n by n block of that window into m_square
 * (LoadSquare), where n is 2, 3 or 4 according to Nmode, and runs the bilinear, biquadratic or
 * spline routine on that block. The value 9999000 marks an empty cell, and any such cell in the
 * block makes the call fail. The result is left in heightCalculated.
 */
using System;

namespace Geoids
{
    public class Interpolation
    {
        private struct CGNSSGeoidSquareHeight
        {
            public double lat;
            public double lon;
            public int height;
        }
        /// <summary>
        /// Raw codes compared with the header's Nmode in the ComputeUserGeoidHeight switch.
        /// </summary>
        private const int GIM_BIQUADRATIC = 0;
        private const int GIM_BILINEAR = 1;
        private const int GIM_BISPLINE = 2;
        private const int CGNSSGeoidNumberOfLat = 10;
        private const int CGNSSGeoidNumberOfLon = 10;
        private Header        header;
        private CommonStream  commonStream;
        /// <summary>
        /// Holds the last computed height; it is only updated when ComputeUserGeoidHeight returns
        /// true.
        /// </summary>
        public double heightCalculated;
        bool m_isSquareFull;
        double m_minLat, m_maxLat, m_minLon, m_maxLon;
        /// <summary>
        /// Sixteen nodes cover the largest, 4 by 4, block. Nodes are stored row by row from the
        /// northernmost row, each row running west to east; the window is indexed [longitude
        /// column, latitude row].
        /// </summary>
        CGNSSGeoidSquareHeight[] m_square = new CGNSSGeoidSquareHeight[16];
        int[,] m_grid = new int[CGNSSGeoidNumberOfLat, CGNSSGeoidNumberOfLon];

        public Interpolation(Header pheader, CommonStream pCommonStream)
        {
            this.header = pheader;
            this.commonStream = pCommonStream;
        }
        
        public Interpolation(CommonStream pCommonStream) : this(pCommonStream.Header, pCommonStream)
        {
        }

        /// <summary>
        /// Places the block so the point lies near its middle. The point is shifted by half the
        /// block width, turned into the row and column of the block's first node, rounded, and
        /// clamped inside the window. With n = 3, latStep 0.01 and m_maxLat 0.5, lat 0.455 gives
        /// centreLat 0.465 and first row 3.5 + 0.5 = 4, so rows 4 to 6 (0.46, 0.45, 0.44) enclose
        /// the point.
        /// </summary>
        bool LoadSquare(double lat, double lon)
        {
            try
            {
                m_isSquareFull = false;

                short nInterpolationSize = GetInterpolationSize();
                double latStep = this.header.LatStep;
                double lonStep = Math.Abs(this.header.LongStep);

                double centreLat = lat + latStep * (nInterpolationSize - 1.0) / 2.0;
                double centreLon = lon - lonStep * (nInterpolationSize - 1.0) / 2.0;

                int lleftLat = (int)((this.m_maxLat - centreLat) / latStep + 0.5);
                int lleftLon = (int)((centreLon - this.m_minLon) / lonStep + 0.5);

                lleftLat = Math.Max(0, Math.Min(lleftLat, CGNSSGeoidNumberOfLat - nInterpolationSize));
                lleftLon = Math.Max(0, Math.Min(lleftLon, CGNSSGeoidNumberOfLon - nInterpolationSize));

                int limitLat = lleftLat + nInterpolationSize;
                int limitLon = lleftLon + nInterpolationSize;

                int i = 0;
                for (int m = lleftLat; m < limitLat; m++)
                {
                    for (int n = lleftLon; n < limitLon; n++)
                    {
                        m_square[i].lat = this.m_maxLat - latStep * (m);
                        m_square[i].lon = this.m_minLon + lonStep * (n);
                        m_square[i].height = m_grid[n, m];

                        // A single empty cell rejects the whole block and leaves m_isSquareFull
                        // false.
                        if (m_square[i].height == CommonStream.CGNSSGeoidBadHeight)
                        {
                            m_isSquareFull = false;
                            return false;
                        }
                        i++;
                    }
                }
                m_isSquareFull = true;
            }
            catch 
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Marks every window cell as empty, so cells beyond the file's edge stay flagged after
        /// LoadGrid.
        /// </summary>
        void InitLocalGrid()
        {
            for (int i = 0; i < CGNSSGeoidNumberOfLat; i++)
                for (int j = 0; j < CGNSSGeoidNumberOfLon; j++)
                    m_grid[j, i] = CommonStream.CGNSSGeoidBadHeight;
        }
        
        /// <summary>
        /// The first window row is round((NorthLat - lat) / LatStep - 5). With NorthLat 1.0,
        /// LatStep 0.01 and lat 0.9 this is 10 - 5 = 5, so rows 5 to 14 are loaded with the point
        /// near the middle. Columns are found the same way from the west edge, and both indexes are
        /// clamped to the grid.
        /// </summary>
        void LoadGrid(double lat, double lon)
        {
            InitLocalGrid();

            // The clamp is written into the shared header itself, so it persists for later calls.
            if (this.header.WestLong < -3.141592653589)
                this.header.WestLong = -3.141592653589;
            if (this.header.WestLong > 3.141592653589)
                this.header.WestLong = 3.141592653589;

            double gridlonmax = this.header.EastLong;
            double gridlonmin = this.header.WestLong;

            // An east bound below the west bound means the grid crosses the ±pi meridian; adding 2
            // pi puts the east bound and a point west of the grid on one continuous scale.
            if (gridlonmax < gridlonmin)
                gridlonmax += (2.0 * Math.PI);

            if (lon < gridlonmin)
                lon += (2.0 * Math.PI);

            double tmpSup = (this.header.NorthLat - lat) / this.header.LatStep;
            tmpSup -= CGNSSGeoidNumberOfLat / 2.0;
            int lat_lower_left = (int)Math.Round(tmpSup);

            if (lat_lower_left < 0)
            {
                lat_lower_left = 0;
            }
            else if ((lat_lower_left + CGNSSGeoidNumberOfLat) > (this.header.NbPointLat - 1))
            {
                lat_lower_left = this.header.NbPointLat - CGNSSGeoidNumberOfLat;
            }

            this.m_maxLat = this.header.NorthLat - lat_lower_left * this.header.LatStep;
            this.m_minLat = m_maxLat - (CGNSSGeoidNumberOfLat - 1) * this.header.LatStep;

            tmpSup = (lon - gridlonmin) / Math.Abs(this.header.LongStep);
            tmpSup -= CGNSSGeoidNumberOfLon / 2.0;
            int lon_lower_left = (int)Math.Round(tmpSup);

            if (lon_lower_left < 0)
            {
                lon_lower_left = 0;
            }
            else if ((lon_lower_left + CGNSSGeoidNumberOfLon) > (this.header.NbPointLong - 1))
            {
                lon_lower_left = this.header.NbPointLong - CGNSSGeoidNumberOfLon;
            }

            this.m_minLon = gridlonmin + (lon_lower_left) * Math.Abs(this.header.LongStep);
            this.m_maxLon = this.m_minLon + (CGNSSGeoidNumberOfLon - 1) * Math.Abs(this.header.LongStep);


            for (int i = 0; i < CGNSSGeoidNumberOfLat; i++)
            {
                if (lat_lower_left + i >= 0 && lat_lower_left + i < this.header.NbPointLat)
                {
                    for (int j = 0; j < CGNSSGeoidNumberOfLon; j++)
                    {
                        if (lon_lower_left + j >= 0 && lon_lower_left + j < this.header.NbPointLong)
                        {
                            // The stream stores heights row-major, northernmost row first, with
                            // NbPointLong values per row.
                            int index = (((lat_lower_left + i) * this.header.NbPointLong)) + (lon_lower_left + j);
                            m_grid[j,i] = this.commonStream.MapHeight(index);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Block width for the current mode: 2 for bilinear, 4 for spline, and 3 for biquadratic or
        /// any other value.
        /// </summary>
        short GetInterpolationSize()
        {
            short result = 3;
            switch (this.header.Nmode)
            {
                case (int)InterpolationType.Bilinear: result = 2; break;
                case (int) InterpolationType.Bispline: result = 4; break;
                case (int) InterpolationType.Biquadratic: result = 3; break;
                default: result = 3; break;
            }
            return result;
        }

        public bool ComputeUserGeoidHeight(double lat, double lon)
        {
            // A mode of None is replaced by biquadratic in the header itself, so the choice
            // persists.
            if(this.header.Nmode == (int)InterpolationType.None)
                this.header.Nmode = (int)InterpolationType.Biquadratic;

            // The window is reloaded on every call, but the block is rebuilt only when the point
            // has left the previous block, so LoadGrid must run before IsInSquare and LoadSquare.
            LoadGrid(lat, lon);

            if (lon < this.header.WestLong)
                lon += 2.0 * Math.PI;

            if (!m_isSquareFull || !IsInSquare(lat, lon))
                if(!LoadSquare(lat, lon))
                    return false;
            if (!m_isSquareFull) return false;

            switch (this.header.Nmode)
            {
                case GIM_BILINEAR:
                    heightCalculated = InterpolateHeight(lat, lon);
                    break;
                case GIM_BISPLINE:
                    double dUndulation = 0.0;
                    // The spline works in units of height / 1000. Its result is scaled back and
                    // truncated; a failed spline gives 0, while the method still returns true.
                    if (this.iGetGeoidUndulation(lat, lon, out dUndulation))
                        heightCalculated = (int)(dUndulation * 1000.0);
                    else
                        heightCalculated = 0;

                    break;

                default:    // USE_GIM_BIQUADRATIC:
                    heightCalculated = interpol(lat, lon);
                    break;
            }
            return true;
        }


        /// <summary>
        /// Checks whether the point lies within half a step of the centre of the current block,
        /// which is taken between node 0 and the last node (index n*n - 1, e.g. 8 for 3 by 3).
        /// </summary>
        bool IsInSquare(double lat, double lon)
        {
            double lonCentre, deltaDLon;

            short nMaxPoint = (short)(GetInterpolationSize() * GetInterpolationSize() - 1);
            lonCentre = (m_square[nMaxPoint].lon - m_square[0].lon) / 2.0 + m_square[0].lon;
            deltaDLon = Math.Abs(lon - lonCentre);
            if (deltaDLon > Math.Abs(this.header.LongStep) / 2.0)
                return false;
            
            double latCentre = (m_square[0].lat - m_square[nMaxPoint].lat) / 2.0 + m_square[nMaxPoint].lat;
            double deltaDLat = Math.Abs(lat - latCentre);
            if (deltaDLat > (this.header.LatStep / 2.0))
                return false;

            return true;
        }

        /// <summary>
        /// Uses a 2 by 2 block. The western column (nodes 0 and 2) and the eastern column (nodes 1
        /// and 3) are each interpolated in latitude, then the two results are interpolated in
        /// longitude, and the value is truncated to an integer.
        /// </summary>
        int InterpolateHeight(double lat, double lon)
        {
            double heightLeft = InterpolateUnit(m_square[0].lat, m_square[2].lat, m_square[0].height, m_square[2].height, lat);
            double heightRight = InterpolateUnit(m_square[1].lat, m_square[3].lat, m_square[1].height, m_square[3].height, lat);
            return (int)InterpolateUnit(m_square[0].lon, m_square[3].lon, heightLeft, heightRight, lon);
        }

        double InterpolateUnit(double xMin, double xMax, double yMin, double yMax, double x)
        {
            return ((yMax - yMin) * (x - xMin) / (xMax - xMin) + yMin);
        }

        bool iGetGeoidUndulation(double dLat, double dLon, out double dUndulation)
        {
            if (!this.dGetUnduBin(dLat, dLon, out dUndulation))
            {
                dUndulation = 0;
                return false;
            }

            return true;
        }


        /// <summary>
        /// Runs a bicubic spline on the 4 by 4 block. m and n are 1-based positions counted
        /// northward from the southern row (node 12) and eastward from node 0, so a point on node
        /// 12 gives m = n = 1. Each pass takes one row, southern first (nodes 12 to 15), splines it
        /// along longitude at n, and the four results are then splined along latitude at m.
        /// </summary>
        bool dGetUnduBin(double dLat, double dLon, out double dUndu)
        {

            double m = (dLat - m_square[12].lat) / this.header.LatStep + 1.0;
            double n = (dLon - m_square[0].lon) / Math.Abs(this.header.LongStep) + 1.0;

            int i = 4;
            double[] tabYX = new double[i];
            double[] tabRX = new double[i];
            double[] tabRY = new double[i];

            for (int l = 0; l < i; l++)
            {
                for (int k = 0; k < i; k++)
                    tabYX[k] = m_square[i * (i - 1 - l) + k].height / 1000.0;

                this.vINITSP(4, ref tabYX, ref tabRX);
                tabRY[l] = this.dSPLINE(i, tabYX, tabRX, n);
            }

            this.vINITSP(i, ref tabRY, ref tabRX);
            dUndu = this.dSPLINE(i, tabRY, tabRX, m);

            return true;
        }

        /// <summary>
        /// Below 1 or from N on, the value is extended linearly from the end segment. Otherwise
        /// segment i = floor(X), lying between Y[i-1] and Y[i], is used with dfrac = X - i; for
        /// example, X = 2.5 uses Y[1] and Y[2] with dfrac 0.5, and X = 1 gives exactly Y[0].
        /// </summary>
        double dSPLINE(int N, double[] Y, double[] R, double X)
        {
            double result;

            if (X < 1.0)
            {
                result = Y[0] + (X - 1.0) * (Y[1] - Y[0] - R[1] / 6.0);
            }
            else
                if (X >= N)
                {
                    result =
                      Y[N - 1] + (X - N) * (Y[N - 1] - Y[N - 2] + R[N - 2] / 6.0);
                }
                else
                {
                    double dfrac;
                    int i = this.iFraction(X);
                    dfrac = X - i;

                    result = (Y[i - 1] + dfrac * ((Y[i] - Y[i - 1]) - R[i - 1] / 3.0 - R[i] / 6.0
                      + dfrac * (R[i - 1] / 2.0 + dfrac * (R[i] - R[i - 1]) / 6.0)));
                }

            return result;
        }


        /// <summary>
        /// Builds the spline terms R with both end terms fixed at zero. A forward sweep eliminates
        /// the tridiagonal system into P and R, and a backward sweep substitutes back; P has room
        /// for the N of 4 used here.
        /// </summary>
        void vINITSP(int N, ref double[] Y, ref double[] R)
        {
            int i;
            double w;
            double[] P = new double[4];

            P[0] = R[0] = 0.0;

            for (i = 1; i < (N - 1); i++)
            {
                w = P[i - 1] / 2.0 + 2.0;
                P[i] = -0.5 / w;
                R[i] = (3.0 * (Y[i + 1] - 2.0 * Y[i] + Y[i - 1]) - R[i - 1] / 2.0) / w;
            }

            R[N - 1] = 0.0;

            for (i = N - 2; i >= 1; i--)
                R[i] = P[i] * R[i + 1] + R[i];
        }

        /// <summary>
        /// Computes the floor: truncates toward zero, then steps down by one for negative
        /// non-integers, so 2.7 gives 2 and -1.5 gives -2.
        /// </summary>
        int iFraction(double dR)
        {
            int i = (int)dR;

            if ((i < 0.0) && (dR != i))
                i--;

            return i;
        }

        /// <summary>
        /// xrel and yrel are the point's offsets from node 0 in grid steps. A quadratic is fitted
        /// along each of the three rows, then one through the three row values; xlat is reused for
        /// the third row. The result is rounded half away from zero, so 12.5 gives 13 and -12.5
        /// gives -13.
        /// </summary>
        int interpol(double xlat, double xlon)
        {
            double dTemp = -999;
            double z0 = m_square[0].height;
            double z1 = m_square[1].height;
            double z2 = m_square[2].height;
            double z3 = m_square[3].height;
            double z4 = m_square[4].height;
            double z5 = m_square[5].height;

            double z6 = m_square[6].height;
            double z7 = m_square[7].height;
            double z8 = m_square[8].height;

            double xtemp, binterp, xrel, yrel;

            xrel = (xlon - m_square[0].lon) / Math.Abs(this.header.LongStep);
            yrel = (m_square[0].lat - xlat) / this.header.LatStep;

            xtemp = qfit(xrel, z0, z1, z2);
            binterp = qfit(xrel, z3, z4, z5);
            xlat = qfit(xrel, z6, z7, z8);
            dTemp = qfit(yrel, xtemp, binterp, xlat);

            if (dTemp >= 0.0)
                dTemp += 0.5;
            else
                dTemp -= 0.5;

            return (int)dTemp;
        }
        /// <summary>
        /// Fits a quadratic through (0, f0), (1, f1) and (2, f2) in forward-difference form; x 0.5
        /// with f 0, 10, 30 gives 0 + 5 - 1.25 = 3.75.
        /// </summary>
        double qfit(double x, double f0, double f1, double f2)
        {
            double s, ss;
            s = f1 - f0;
            ss = f2 - f1;
            return f0 + x * s + 0.5 * x * (x - 1.0) * (ss - s);
        }
    }
}
