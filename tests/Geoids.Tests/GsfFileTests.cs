/*
 * Checks how .gsf text is read and written through GridFiles.Open, which converts each .gsf into a
 * temporary .geo before its heights are read. One test reads a small hand-written grid that
 * crosses longitude 0. Another writes a .geo grid out as .gsf and reads it back. A third feeds two
 * malformed files straight to OpenFile.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace Geoids.Tests
{
    public class GsfFileTests
    {
        /// <summary>
        /// 3 rows by 4 columns from west 358 (-2) to east 2, south 10 to north 12.
        /// </summary>
        static string WriteGsf()
        {
            // Header lines are south, west, north, east, columns and rows. Values then follow row
            // by row in metres, and the file's row 0 is the southern row at latitude 10, as the
            // MapHeight checks show. The node at row 1, column 1 holds 9999 and reads back as
            // CGNSSGeoidBadHeight.
            List<string> lines = new List<string> { "10", "358", "12", "2", "4", "3" };
            for (int row = 0; row < 3; row++)
                for (int col = 0; col < 4; col++)
                    lines.Add(row == 1 && col == 1 ? "9999" : (10 * row + col + 0.5).ToString(System.Globalization.CultureInfo.InvariantCulture));
            return GridFiles.WriteText(".gsf", lines.ToArray());
        }

        [Fact]
        public void GsfOpensAsTheSameGridInGeo()
        {
            CommonStream stream = GridFiles.Open(new GsfFile(), WriteGsf());
            Assert.Equal(-2, GridFiles.Deg(stream.Header.WestLong), 9);
            Assert.Equal(2, GridFiles.Deg(stream.Header.EastLong), 9);
            Assert.Equal(12, GridFiles.Deg(stream.Header.NorthLat), 9);
            Assert.Equal(3, stream.Header.NbPointLat);
            Assert.Equal(4, stream.Header.NbPointLong);
            // Three rows over 2 degrees give 1 degree steps. Four columns over the 4 degrees from
            // 358 to 2 give 4/3 degree steps, which the header holds with a negative sign.
            Assert.Equal(1, GridFiles.Deg(stream.Header.LatStep), 5);
            Assert.Equal(-4.0 / 3, GridFiles.Deg(stream.Header.LongStep), 5);
            Assert.Equal(500, stream.Header.MinHeight);
            Assert.Equal(23500, stream.Header.MaxHeight);
            // North row first, west to east
            Assert.Equal(20500, stream.MapHeight(0));
            Assert.Equal(23500, stream.MapHeight(3));
            Assert.Equal(CommonStream.CGNSSGeoidBadHeight, stream.MapHeight(5));
            Assert.Equal(500, stream.MapHeight(8));
            stream.Dispose();
        }

        [Fact]
        public void SavedGsfOpensWithTheSameHeightsAndBounds()
        {
            CommonStream stream = GridFiles.OpenGeo(GridFiles.WriteGeo(40, 50, -5, 5, 11, 21, (i, j) => 1000 * i + j));
            stream.Header.MaximizeArea();
            string path = GridFiles.TempPath(".gsf");
            stream.SaveInGsf(path, false, new ToolStripProgressBar());
            // The west bound of -5 degrees is written as 355, and it reads back as -5, as the
            // bound comparison below shows.
            Assert.Equal("355", System.IO.File.ReadAllLines(path)[1]);

            CommonStream saved = GridFiles.Open(new GsfFile(), path);
            Assert.Equal(stream.Header.SouthLat, saved.Header.SouthLat, 12);
            Assert.Equal(stream.Header.WestLong, saved.Header.WestLong, 12);
            Assert.Equal(stream.Header.EastLong, saved.Header.EastLong, 12);
            Assert.Equal(11, saved.Header.NbPointLat);
            for (int index = 0; index < 11 * 21; index++)
                Assert.Equal(stream.MapHeight(index), saved.MapHeight(index));
            stream.Dispose();
            saved.Dispose();
        }

        [Fact]
        public void MalformedGsfIsRefused()
        {
            // The first file declares 2 by 2 nodes but gives only three values; the second has a
            // non-numeric value. Assert.Throws needs the exact type Exception, not a subclass, and
            // the message must be the WrongFormat resource.
            foreach (string path in new[] { GridFiles.WriteText(".gsf", "10", "358", "12", "2", "2", "2", "1", "2", "3"),
                                            GridFiles.WriteText(".gsf", "10", "358", "12", "2", "2", "2", "1", "2", "x", "4") })
            {
                GsfFile gsfFile = new GsfFile();
                gsfFile.FileName = path;
                Exception e = Assert.Throws<Exception>(() => gsfFile.OpenFile(new ToolStripProgressBar()));
                Assert.Equal(Geoids.Properties.Resources.WrongFormat, e.Message);
            }
        }
    }
}
