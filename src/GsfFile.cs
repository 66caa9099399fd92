/*
 * Reads a .gsf text grid: minimum latitude, minimum longitude, maximum latitude, maximum longitude
 * (degrees, longitudes on the 0 to 360 circle), number of columns, number of rows, then one height
 * in metres a line from the south-west node, west to east, row by row northward.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Geoids
{
    public class GsfFile : CommonStream
    {
        public GsfFile()
            : base()
        {
            this.FileType = TypeOfFile.GSF;
        }

        /// <summary>
        /// Renvoie les hauteurs en millimètres, rangée nord en premier, chaque rangée d'ouest en
        /// est, comme dans un fichier geo.
        /// </summary>
        public override List<int> OpenFile(ToolStripProgressBar progressbar)
        {
            try
            {
                List<double> values = new List<double>();
                double value;
                foreach (string line in File.ReadAllLines(this.FileName))
                {
                    if (line.Trim().Length == 0)
                        continue;
                    if (!DoubleParseSep(line, out value))
                        throw new Exception();
                    values.Add(value);
                }
                int nbPointLong = (int)values[4], nbPointLat = (int)values[5];
                if (values.Count != 6 + nbPointLat * nbPointLong)
                    throw new Exception();

                this.Header.FileSize = (new FileInfo(this.FileName).Length / 1024).ToString();
                this.Header.SouthLat = ConvertDegToRad(values[0]);
                this.Header.NorthLat = ConvertDegToRad(values[2]);
                // Longitudes du cercle 0 à 360 ramenées entre -180 et 180
                this.Header.WestLong = ConvertDegToRad(values[1] > 180 ? values[1] - 360 : values[1]);
                this.Header.EastLong = ConvertDegToRad(values[3] > 180 ? values[3] - 360 : values[3]);
                this.Header.NbPointLat = (short)nbPointLat;
                this.Header.NbPointLong = (short)nbPointLong;
                this.Header.LatStep = Header.CalculLatStep((float)this.Header.SouthLat, (float)this.Header.NorthLat, nbPointLat);
                this.Header.LongStep = Header.CalculLongStep((float)this.Header.WestLong, (float)this.Header.EastLong, nbPointLong);

                // A quarter of the bar for the reading; SaveInGeo and the picture take the rest.
                progressbar.Maximum = int.MaxValue;
                this.ScaleIncrementProgressbar = progressbar.Maximum / (nbPointLat * nbPointLong * 4);
                this.ValueProgress = 0;

                this.Header.MaxHeight = int.MinValue;
                this.Header.MinHeight = int.MaxValue;
                List<int> heights = new List<int>();
                for (int lat = nbPointLat - 1; lat >= 0; lat--)
                {
                    for (int lon = 0; lon < nbPointLong; lon++)
                    {
                        int height = (int)Math.Round(values[6 + lat * nbPointLong + lon] * 1000.0);
                        heights.Add(height);
                        if (height != CGNSSGeoidBadHeight)
                        {
                            this.Header.MaxHeight = Math.Max(this.Header.MaxHeight, height);
                            this.Header.MinHeight = Math.Min(this.Header.MinHeight, height);
                        }
                        this.ValueProgress += this.ScaleIncrementProgressbar;
                    }
                }
                progressbar.Value = (int)this.ValueProgress;
                return heights;
            }
            catch
            {
                throw new Exception(Geoids.Properties.Resources.WrongFormat);
            }
        }
    }
}
