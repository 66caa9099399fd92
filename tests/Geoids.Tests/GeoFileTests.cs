/*
 * Checks GeoFile on .geo files written for each test: the header it reads, heights fetched by
 * index through MapHeight, also after Dispose, the texts GeoidHeader makes from that header, and
 * the messages OpenFile throws for damaged or cut files.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Geoids.Tests
{
    public class GeoFileTests
    {
        /// <summary>
        /// With 11 rows and 21 columns, row i and column j hold 1000 * i + j millimetres, so values
        /// run from 0 to 10020 and MapHeight(i * 21 + j) returns them, except the hole at row 3,
        /// column 4.
        /// </summary>
        static Func<int, int, int> Heights = (i, j) => i == 3 && j == 4 ? CommonStream.CGNSSGeoidBadHeight : 1000 * i + j;

        [Fact]
        public void OpenedGeoGivesItsHeaderAndHeightsThroughMapHeight()
        {
            // Bounds 40° to 50° and -5° to 5° with 11 and 21 points give steps of 10 / 10 = 1° and
            // 10 / 20 = 0.5°.
            CommonStream stream = GridFiles.OpenGeo(GridFiles.WriteGeo(40, 50, -5, 5, 11, 21, Heights));
            Header header = stream.Header;
            Assert.Equal("A test grid", header.Description);
            Assert.Equal(40, GridFiles.Deg(header.SouthLat), 9);
            Assert.Equal(-5, GridFiles.Deg(header.WestLong), 9);
            Assert.Equal(11, header.NbPointLat);
            Assert.Equal(21, header.NbPointLong);
            Assert.Equal(1, GridFiles.Deg(header.LatStep), 5);
            Assert.Equal(-0.5, GridFiles.Deg(header.LongStep), 5);
            // The hole's 9999000 is left out, so MaxHeight is 10020, the last node.
            Assert.Equal(0, header.MinHeight);
            Assert.Equal(10020, header.MaxHeight);
            Assert.Equal(2005, stream.MapHeight(2 * 21 + 5));
            Assert.Equal(CommonStream.CGNSSGeoidBadHeight, stream.MapHeight(3 * 21 + 4));

            // A disposed stream opens its data file again to read a height
            stream.Dispose();
            // Index 230 is row 10, column 20, the last height in the file.
            Assert.Equal(10020, stream.MapHeight(11 * 21 - 1));

            GeoidHeader gridHeader = new GeoidHeader();
            gridHeader.IniInfo(ref stream);
            Assert.Equal("50° 00' 00.00000\" N", gridHeader.NorthLatitude);
            Assert.Equal("005° 00' 00.00000\"W", gridHeader.WestLongitude);
            Assert.Equal("1° 00.00'", gridHeader.LatitudeStep);
            Assert.Equal("-30.00'", gridHeader.LongitudeStep);
            // -10.99999° is -10° 59.9994'; rounded to two decimals the minutes reach 60.00, which
            // carries into the degrees.
            Assert.Equal("-11° 00.00'", Header.FormatDMDeci(-10.99999, 2));
            Assert.Equal(InterpolationType.Bilinear, gridHeader.InterpolationMethod);
            stream.Dispose();
        }

        [Fact]
        public void DamagedGeoIsRefusedWithItsMessage()
        {
            string badStart = GridFiles.WriteGeo(40, 50, -5, 5, 11, 21, Heights);
            byte[] data = File.ReadAllBytes(badStart);
            // The second byte is the file identifier that SaveInGeo writes after the start byte.
            data[1] = (byte)'x';
            File.WriteAllBytes(badStart, data);
            Assert.Equal(Geoids.Properties.Resources.WrongFormat, OpenError(badStart));

            string badEnd = GridFiles.WriteGeo(40, 50, -5, 5, 11, 21, Heights);
            data = File.ReadAllBytes(badEnd);
            // The last byte is the end mark that SaveInGeo writes after the heights.
            data[data.Length - 1] = 5;
            File.WriteAllBytes(badEnd, data);
            Assert.Equal(Geoids.Properties.Resources.WrongFormat, OpenError(badEnd));

            string cut = GridFiles.WriteGeo(40, 50, -5, 5, 11, 21, Heights);
            data = File.ReadAllBytes(cut);
            // The 119-byte header plus 40 bytes leaves ten of the 231 heights; only a non-empty
            // message is required.
            Array.Resize(ref data, 119 + 40);
            File.WriteAllBytes(cut, data);
            Assert.NotEmpty(OpenError(cut));

            Assert.NotEmpty(OpenError(GridFiles.WriteGeo(40, 50, -5, 5, 11, 21, Heights, false)));
            Assert.Equal(Geoids.Properties.Resources.AlreadyOpen, OpenError(GridFiles.TempPath(".geo")));
        }

        static string OpenError(string path)
        {
            GeoFile geoFile = new GeoFile();
            geoFile.FileName = path;
            // Assert.Throws requires exactly Exception, not a subclass, and its message is
            // returned for comparison.
            return Assert.Throws<Exception>(() => geoFile.OpenFile(new ToolStripProgressBar())).Message;
        }
    }
}
