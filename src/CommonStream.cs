/*
 * Base of the grid readers (GeoFile, GsfFile, CsvFile). It holds the header of the whole grid and
 * of the selection, reads single heights from the .geo data file named by TmpFile, and writes the
 * grid or the selection as .geo or .gsf.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Geoids
{
    public abstract class CommonStream
    {
        /// <summary>
        /// Hauteur d'une case vide de la grille, en millimètres
        /// </summary>
        public const int CGNSSGeoidBadHeight = 9999000;

        /// <summary>
        /// Taille de l'entête d'un fichier geo en octets
        /// </summary>
        public const int SizeHeaderGeo = 119;

        private string fileName;
        private string tmpFile;
        private FileStream dataStream;
        private BinaryReader dataReader;
        private TypeOfFile fileType;
        private Header header = new Header();
        private Header headerSelection;
        private double scaleIncrementProgressbar;
        private double valueProgress;

        public string FileName
        {
            get { return this.fileName; }
            set { this.fileName = value; }
        }

        /// <summary>
        /// The .geo file that holds the heights: the opened file itself, or the temporary file
        /// that a converted input was written to.
        /// </summary>
        public string TmpFile
        {
            get { return this.tmpFile; }
            set { this.tmpFile = value; }
        }

        public FileStream DataStream
        {
            get { return this.dataStream; }
        }

        public TypeOfFile FileType
        {
            get { return this.fileType; }
            set { this.fileType = value; }
        }

        public Header Header
        {
            get { return this.header; }
            set { this.header = value; }
        }

        public Header HeaderSelection
        {
            get { return this.headerSelection; }
            set { this.headerSelection = value; }
        }

        public double ScaleIncrementProgressbar
        {
            get { return this.scaleIncrementProgressbar; }
            set { this.scaleIncrementProgressbar = value; }
        }

        public double ValueProgress
        {
            get { return this.valueProgress; }
            set { this.valueProgress = value; }
        }

        /// <summary>
        /// Lit le fichier FileName, remplit Header et renvoie les hauteurs à écrire dans le fichier
        /// temporaire, ou null quand le fichier est déjà au format geo.
        /// </summary>
        public abstract List<int> OpenFile(ToolStripProgressBar progressbar);

        /// <summary>
        /// Hauteur en millimètres du point d'indice index de la grille geo de TmpFile. The stream
        /// is opened again after Dispose or after a caller closed it.
        /// </summary>
        public int MapHeight(int index)
        {
            if (this.dataStream == null || !this.dataStream.CanRead)
            {
                this.dataStream = new FileStream(this.tmpFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                this.dataReader = new BinaryReader(this.dataStream);
            }
            this.dataStream.Seek(SizeHeaderGeo + 4L * index, SeekOrigin.Begin);
            return this.dataReader.ReadInt32();
        }

        /// <summary>
        /// Closes the data file; DataStream stays set, so the caller still knows that a file was
        /// read, and MapHeight opens it again when needed.
        /// </summary>
        public void Dispose()
        {
            if (this.dataStream != null)
            {
                this.dataStream.Close();
            }
        }

        public static double ConvertRadToDeg(double angle)
        {
            return angle * 180.0 / Math.PI;
        }

        public static double ConvertDegToRad(double angle)
        {
            return angle * Math.PI / 180.0;
        }

        /// <summary>
        /// Lit un nombre dont le séparateur décimal est le point, quelle que soit la culture.
        /// </summary>
        public static bool DoubleParseSep(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Ecrit la grille (Header) ou la sélection (HeaderSelection) au format geo. The heights
        /// come from the list when fromList is set (a converted input), else from the data file;
        /// the file is written once all is read, so it may be the data file itself.
        /// </summary>
        public void SaveInGeo(string fileName, List<int> heights, bool selection, bool fromList, ToolStripProgressBar progressbar)
        {
            Header headerOut = selection ? this.HeaderSelection : this.Header;
            MemoryStream buffer = new MemoryStream();
            using (BinaryWriter writer = new BinaryWriter(buffer))
            {
                writer.Write((byte)Header.Stb);
                writer.Write((byte)Header.IdFile);
                writer.Write((byte)Header.NumVersion);
                WriteChars(writer, headerOut.NomGeoid, 9);
                WriteChars(writer, headerOut.Description, 49);
                WriteChars(writer, headerOut.Date, 18);
                writer.Write(headerOut.SouthLat);
                writer.Write(headerOut.NorthLat);
                writer.Write(headerOut.NbPointLat);
                writer.Write(headerOut.WestLong);
                writer.Write(headerOut.EastLong);
                writer.Write(headerOut.NbPointLong);
                writer.Write(headerOut.Nmode);
                writer.Write(headerOut.Reserved2);

                // Rangées du nord au sud, chacune d'ouest en est
                for (int lat = headerOut.PointStartLat; lat < headerOut.PointEndLat; lat++)
                {
                    for (int lon = headerOut.PointStartLong; lon < headerOut.PointEndLong; lon++)
                    {
                        int index = lat * this.Header.NbPointLong + lon;
                        writer.Write(fromList ? heights[index] : this.MapHeight(index));
                        this.ValueProgress += this.ScaleIncrementProgressbar;
                    }
                    this.ShowProgress(progressbar);
                }
                writer.Write((byte)Header.Etb);
            }
            File.WriteAllBytes(fileName, buffer.ToArray());
        }

        /// <summary>
        /// Ecrit la grille (Header) ou la sélection (HeaderSelection) au format gsf: bounds in
        /// degrees with longitudes on the 0 to 360 circle, counts, then heights in metres from the
        /// south-west node, west to east, row by row northward.
        /// </summary>
        public void SaveInGsf(string fileName, bool selection, ToolStripProgressBar progressbar)
        {
            Header headerOut = selection ? this.HeaderSelection : this.Header;
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                writer.WriteLine(FormatGsf(ConvertRadToDeg(headerOut.SouthLat)));
                writer.WriteLine(FormatGsf(LongitudeOnCircle(headerOut.WestLong)));
                writer.WriteLine(FormatGsf(ConvertRadToDeg(headerOut.NorthLat)));
                writer.WriteLine(FormatGsf(LongitudeOnCircle(headerOut.EastLong)));
                writer.WriteLine(headerOut.NbPointLong);
                writer.WriteLine(headerOut.NbPointLat);
                for (int lat = headerOut.PointEndLat - 1; lat >= headerOut.PointStartLat; lat--)
                {
                    for (int lon = headerOut.PointStartLong; lon < headerOut.PointEndLong; lon++)
                    {
                        int index = lat * this.Header.NbPointLong + lon;
                        writer.WriteLine(FormatGsf(this.MapHeight(index) / 1000.0));
                        this.ValueProgress += this.ScaleIncrementProgressbar;
                    }
                    this.ShowProgress(progressbar);
                }
            }
        }

        private static string FormatGsf(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Longitude en degrés sur le cercle de 0 à 360: -2° devient 358°.
        /// </summary>
        private static double LongitudeOnCircle(double longitude)
        {
            double degrees = ConvertRadToDeg(longitude);
            return degrees < 0 ? 360 - Math.Abs(degrees) : degrees;
        }

        /// <summary>
        /// Shows the progress after each row, never past the bar's maximum.
        /// </summary>
        private void ShowProgress(ToolStripProgressBar progressbar)
        {
            progressbar.Value = (int)Math.Min(this.ValueProgress, progressbar.Maximum);
            Application.DoEvents();
        }

        /// <summary>
        /// Ecrit text sur length caractères d'un octet, complétés par des caractères nuls.
        /// </summary>
        private static void WriteChars(BinaryWriter writer, string text, int length)
        {
            for (int i = 0; i < length; i++)
            {
                writer.Write((byte)(text != null && i < text.Length ? text[i] : '\0'));
            }
        }
    }
}
