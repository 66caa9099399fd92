/*
 * Checks that CsvFile turns "longitude,latitude,height" lines in metres into a grid of millimetre
 * heights, north row first and each row west to east, as MapHeight reads from a .geo file. Lines
 * that do not parse are passed over, a missing node gets CGNSSGeoidBadHeight, and a file with no
 * usable point is refused with the WrongFormat message.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Geoids.Tests
{
    public class CsvFileTests
    {
        [Fact]
        public void CsvPointsBecomeTheGridThatGeoWouldHold()
        {
            // The title line and "a,b,c" are passed over; two latitudes and three longitudes make
            // a 2 by 3 grid.
            CommonStream stream = GridFiles.Open(new CsvFile(), GridFiles.WriteText(".csv", "longitude,latitude,height", "0,11,1.1", "1,11,2.2", "2,11,3.3", "0,10,4.4", "1,10,5.5", "2,10,6.6", "a,b,c"));
            Assert.Equal(2, stream.Header.NbPointLat);
            Assert.Equal(3, stream.Header.NbPointLong);
            Assert.Equal(1, GridFiles.Deg(stream.Header.LatStep), 5);
            // A 1° eastward spacing is expected as LongStep -1°, while the 1° latitude spacing is
            // +1°.
            Assert.Equal(-1, GridFiles.Deg(stream.Header.LongStep), 5);
            Assert.Equal(11, GridFiles.Deg(stream.Header.NorthLat), 9);
            Assert.Equal(0, GridFiles.Deg(stream.Header.WestLong), 9);
            // Heights in metres become millimetres: 1.1 gives 1100 and 6.6 gives 6600.
            Assert.Equal(1100, stream.Header.MinHeight);
            Assert.Equal(6600, stream.Header.MaxHeight);
            // The 11° row comes first, so indices 0 to 5 hold 1.1 to 6.6 m, that is 1100 * (index
            // + 1).
            for (int index = 0; index < 6; index++)
                Assert.Equal(1100 * (index + 1), stream.MapHeight(index));
            stream.Dispose();
        }

        [Fact]
        public void CsvCellsThatAreNotSquareAndMissingPointsFindTheirPlace()
        {
            // Four latitudes by three longitudes make 12 nodes; one is left out, so 11 lines.
            string[] lines = new string[11];
            int n = 0;
            foreach (double lat in new[] { 48, 47.5, 47, 46.5 })
                foreach (int lon in new[] { 2, 3, 4 })
                    if (lat != 47 || lon != 3)
                        lines[n++] = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2}", lon, lat, 10 * lon + lat);
            CommonStream stream = GridFiles.Open(new CsvFile(), GridFiles.WriteText(".csv", lines));
            Assert.Equal(4, stream.Header.NbPointLat);
            Assert.Equal(3, stream.Header.NbPointLong);
            // Latitude steps of 0.5° beside longitude steps of 1° check cells that are not square.
            Assert.Equal(0.5, GridFiles.Deg(stream.Header.LatStep), 5);
            for (int row = 0; row < 4; row++)
                for (int col = 0; col < 3; col++)
                    Assert.Equal(row == 2 && col == 1 ? CommonStream.CGNSSGeoidBadHeight : (int)(1000 * (10 * (col + 2) + 48 - row * 0.5)), stream.MapHeight(row * 3 + col));
            stream.Dispose();
        }

        [Fact]
        public void CsvWithoutAnyPointIsRefused()
        {
            CsvFile csvFile = new CsvFile();
            // Semicolons and letters give no parsable point, so only the refusal is left.
            csvFile.FileName = GridFiles.WriteText(".csv", "longitude,latitude,height", "1;2;3", "x,y,z");
            Exception e = Assert.Throws<Exception>(() => csvFile.OpenFile(new ToolStripProgressBar()));
            Assert.Equal(Geoids.Properties.Resources.WrongFormat, e.Message);
        }
    }
}
