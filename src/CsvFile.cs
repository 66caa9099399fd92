/*
 * Imports a comma-separated file of longitude, latitude and height lines as a regular height grid.
 * OpenFile parses the lines and tracks the bounds. BuildHeader infers the steps and point counts
 * from the most frequent difference between consecutive points, AddListeHt drops each height into
 * its cell, and ReorganisationListeHt reverses the row order. These steps work in degrees; only
 * then are the bounds converted to radians and the steps recomputed. Any failure surfaces as one
 * wrong-format exception.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using System.IO;

namespace Geoids
{
    public class CsvFile : CommonStream
    {
        /// <summary>
        /// points and listAltitudeCsv are parallel: index i in one belongs to index i in the other.
        /// </summary>
        private List<GeoPoint> points;
        private List<int> listAltitudeCsv;
        private char separator = ',';
        /// <summary>
        /// Tolerance in degrees, used for bound updates, for zero differences and for matching a
        /// point to a grid node.
        /// </summary>
        private double epsilon = 0.00001;

        public CsvFile()
            : base()
        {
            this.FileType = TypeOfFile.CSV;
        }

        public override List<int> OpenFile(ToolStripProgressBar progressbar)
        {
            StreamReader SourceCsv = null;
            int altitudePoint;
            double latitudePoint, longitudePoint;
            double valueHt;

            try
            {
                SourceCsv = new StreamReader(this.FileName);
                FileInfo inf = new FileInfo(this.FileName);
                this.Header.FileSize = (inf.Length / (1024)).ToString();
                listAltitudeCsv = new List<int>();
                // Maximum is forced to int.MaxValue, and each parsed line adds Maximum / (4 *
                // length / 20) to ValueProgress; a file under 20 bytes makes that divisor zero and
                // ends in the wrong-format exception.
                progressbar.Maximum = int.MaxValue;
                this.ScaleIncrementProgressbar = progressbar.Maximum / ((inf.Length / (20)) * 4);
                this.ValueProgress = 0.0;
                points = new List<GeoPoint>();
                // The bounds start inverted so the points replace them. Latitude widens South and
                // North, while WestLong ends up holding the largest longitude and EastLong the
                // smallest; BuildHeader later swaps these two.
                this.Header.NorthLat = -90;
                this.Header.SouthLat = 90;
                this.Header.WestLong = -180;
                this.Header.EastLong = 180;
                this.Header.MaxHeight = int.MinValue;
                this.Header.MinHeight = int.MaxValue;
                int value = 0;
                while (SourceCsv.Peek() >= 0)
                {
                    // Every 1000th line, the bar is updated and pending window messages are
                    // processed, so the form stays responsive.
                    if (Math.IEEERemainder(value, 1000.0) == 0)
                    {
                        progressbar.Value = (int)this.ValueProgress;
                        Application.DoEvents();
                    }
                    value++;
                    string[] valueCsv = SourceCsv.ReadLine().Split(separator);

                    // Lines with fewer than three fields, or whose first three fields
                    // DoubleParseSep rejects, are skipped.
                    if (valueCsv.Length >= 3 && DoubleParseSep(valueCsv[0], out valueHt))
                    {
                        longitudePoint = valueHt;
                        if (DoubleParseSep(valueCsv[1], out valueHt))
                        {
                            latitudePoint = valueHt;
                            if (DoubleParseSep(valueCsv[2], out valueHt))
                            {
                                // The height is scaled by 1000 and truncated, so 47.1234 becomes
                                // 47123.
                                altitudePoint = (int)(valueHt * 1000.0);
                                points.Add(new GeoPoint(longitudePoint, latitudePoint));
                                listAltitudeCsv.Add(altitudePoint);
                                if (latitudePoint < Header.SouthLat - epsilon)
                                    Header.SouthLat = latitudePoint;
                                else if (latitudePoint > Header.NorthLat + epsilon)
                                    Header.NorthLat = latitudePoint;
                                if (longitudePoint > Header.WestLong + epsilon)
                                    Header.WestLong = longitudePoint;
                                else if (longitudePoint < Header.EastLong - epsilon)
                                    Header.EastLong = longitudePoint;
                                if (altitudePoint > Header.MaxHeight)
                                    Header.MaxHeight = altitudePoint;
                                if (altitudePoint < Header.MinHeight)
                                    Header.MinHeight = altitudePoint;
                                this.ValueProgress += this.ScaleIncrementProgressbar;
                            }
                        }
                    }
                }
                // BuildHeader and AddListeHt rely on degrees, so the radian conversion must follow
                // them; the steps BuildHeader found are then replaced by steps computed from the
                // radian bounds.
                BuildHeader();

                List<int> listAlti = AddListeHt();

                Header.SouthLat = CommonStream.ConvertDegToRad(Header.SouthLat);
                Header.NorthLat = CommonStream.ConvertDegToRad(Header.NorthLat);
                Header.WestLong = CommonStream.ConvertDegToRad(Header.WestLong);
                Header.EastLong = CommonStream.ConvertDegToRad(Header.EastLong);

                Header.LatStep = Header.CalculLatStep((float)Header.SouthLat, (float)Header.NorthLat, Header.NbPointLat);
                Header.LongStep = Header.CalculLongStep((float)Header.WestLong, (float)Header.EastLong, Header.NbPointLong);

                return ReorganisationListeHt(listAlti);
            }
            catch
            {
                // The caught exception is replaced by the localized wrong-format message; finally
                // still closes the reader.
                throw new Exception(Geoids.Properties.Resources.WrongFormat );
            }
            finally
            {
                if (SourceCsv != null)
                    SourceCsv.Close();
            }
        }

        /// <summary>
        /// Construction de l'entete a partir des points extrait du csv.
        /// Utilisation de liste afin de determiner le pas en latitude et longitude.
        /// Le pas principal est le plus rependu dans ses listes.
        /// </summary>
        public void BuildHeader()
        {
            // dataLatStep gathers the latitude differences between consecutive points, and
            // dataLongStep the longitude differences. Each non-zero difference records how often
            // that exact value has appeared so far; the value with the highest count becomes the
            // step, and the earliest one wins a tie. The step is positive when the values
            // decrease.
            List<double> dataLatStep = new List<double>(), dataLongStep = new List<double>();
            List<int> countStepLat = new List<int>(), countStepLong = new List<int>();
            int indexStepLat = 0, indexStepLong = 0;
            int maxPointStepLat = 0, maxPointStepLong = 0;
            for (int i = 1; i < points.Count; i++)
            {
                dataLatStep.Add(points[i - 1].Lat - points[i].Lat);
                if (Math.Abs(dataLatStep[i - 1]) > epsilon)
                {
                    double val = dataLatStep[i - 1];
                    countStepLat.Add(dataLatStep.FindAll(d => d == val).Count);
                }
                else
                    countStepLat.Add(0);

                dataLongStep.Add(points[i - 1].Long - points[i].Long);
                if (Math.Abs(dataLongStep[i - 1]) > epsilon)
                {
                    double val = dataLongStep[i - 1];
                    countStepLong.Add(dataLongStep.FindAll(d => d == val).Count);
                }
                else
                {
                    countStepLong.Add(0);
                }
            }

            for (int i = 0; i < points.Count - 1; i++)
            {
                if (countStepLat[i] > maxPointStepLat)
                {
                    indexStepLat = i;
                    maxPointStepLat = countStepLat[i];
                }
                if (countStepLong[i] > maxPointStepLong)
                {
                    indexStepLong = i;
                    maxPointStepLong = countStepLong[i];
                }
            }
            Header.LatStep = dataLatStep[indexStepLat];
            Header.LongStep = dataLongStep[indexStepLong];

            // NbPointLat is the latitude span over LatStep plus one, so 40 to 50 degrees at 0.5
            // gives 21; NbPointLong is the longitude span over LongStep plus one, so that a point
            // missing from the file leaves an empty cell.
            Header.NbPointLat = (short)Math.Round((Header.NorthLat - Header.SouthLat) / Header.LatStep + 1, 0);
            Header.NbPointLong = (short)Math.Round(Math.Abs((Header.WestLong - Header.EastLong) / Header.LongStep) + 1, 0);

            // Both differences have the same magnitude, so the strict comparison never holds and
            // the bounds are always swapped, leaving the smallest longitude in WestLong.
            double xStpt1 = Math.Abs(Header.LongStep) - Math.Abs((Header.WestLong - Header.EastLong) / Header.NbPointLong);
            double xStpt2 = Math.Abs(Header.LongStep) - Math.Abs((Header.EastLong - Header.WestLong) / Header.NbPointLong);
            if (Math.Abs(xStpt1) < Math.Abs(xStpt2))
                return;
            else
            {
                double temp = Header.WestLong;
                Header.WestLong = Header.EastLong;
                Header.EastLong = temp;
            }
        }


        /// <summary>
        /// Outputs the rows in reverse order, keeping the order within each row: 3 rows of 2 come
        /// out as indices 4, 5, 2, 3, 0, 1. The input list is cleared.
        /// </summary>
        private List<int> ReorganisationListeHt(List<int> listHeight)
        {
            List<int> listAltitudeFile = new List<int>();
            for (int i = Header.NbPointLat - 1; i >= 0; i--)
                for (int j = 0; j < Header.NbPointLong; j++)
                    listAltitudeFile.Add(listHeight[(i * Header.NbPointLong) + j]);
            listHeight.Clear();
            return listAltitudeFile;

        }

        /// <summary>
        /// Fills every cell with the empty-cell marker, then places the points, rows from the
        /// south. lat is the latitude offset from SouthLat over LatStep, and lon is the longitude
        /// offset from WestLong over LongStep, both rounded and made positive. A height is stored
        /// only when both offsets fall within epsilon of whole steps; any other point is dropped.
        /// </summary>
        private List<int> AddListeHt()
        {
            List<int> listAltitudeFile = new List<int>();
            int lat, lon;
            double restlong, restlat;
            for (int i = 0; i < Header.NbPointLat; i++)
                for (int j = 0; j < Header.NbPointLong; j++)
                    listAltitudeFile.Add(CGNSSGeoidBadHeight);

            // pour chaque point lu dans le fichier csv
            for (int i = 0; i < points.Count; i++)
            {
                restlat = points[i].Lat - Header.SouthLat;
                restlong = points[i].Long - Header.WestLong;
                lat = (int)Math.Abs(Math.Round(restlat / Header.LatStep, 0));
                lon = (int)Math.Abs(Math.Round(restlong / Header.LongStep, 0));
                if (lat < Header.NbPointLat &&
                    lon < Header.NbPointLong &&
                    Math.Abs((Math.Abs(lat * Header.LatStep) - Math.Abs(restlat))) < epsilon &&
                    Math.Abs((Math.Abs(lon * Header.LongStep) - Math.Abs(restlong))) < epsilon)
                    listAltitudeFile[lon + ( lat * Header.NbPointLong)] = (listAltitudeCsv[i]);

            }
            return listAltitudeFile;
        }

    }
}
