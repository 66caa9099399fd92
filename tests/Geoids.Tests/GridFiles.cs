/*
 * Helpers the test classes share: they write grid files into the temp directory and open them the
 * way the main form does, so every test reads heights from a .geo file. WriteGeo and WriteText
 * produce the inputs. Open converts any non-.geo input into a temporary .geo after widening the
 * header to the whole grid, while a .geo input is read in place and becomes its own TmpFile. Rad
 * and Deg convert between the radians stored in headers and the degrees the tests write. Parallel
 * test runs are turned off for the assembly, since tests change static settings and open forms.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Geoids.Tests
{
    /// <summary>
    /// Writes grid files for the tests and opens them as MainForm does.
    /// </summary>
    static class GridFiles
    {
        public static string TempPath(string extension)
        {
            // The GUID in "N" format is 32 hex digits with no hyphens, so names from separate
            // calls do not collide.
            return Path.Combine(Path.GetTempPath(), "geoids_test_" + Guid.NewGuid().ToString("N") + extension);
        }

        /// <summary>
        /// .geo file of nlat rows (north first) by nlon columns; height(row, column) in mm.
        /// </summary>
        public static string WriteGeo(double south, double north, double west, double east, short nlat, short nlon, Func<int, int, int> height, bool withEnd = true)
        {
            string path = TempPath(".geo");
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                // Text fields are written as fixed-length, NUL-padded byte runs, so the bounds
                // always start at the same offset.
                writer.Write(new byte[] { 1, (byte)'g', 0 });
                writer.Write(Encoding.ASCII.GetBytes("TESTGRID\0"));
                writer.Write(Encoding.ASCII.GetBytes("A test grid".PadRight(49, '\0')));
                writer.Write(Encoding.ASCII.GetBytes("01/02/26 10:00:00\0"));
                // Bounds are little-endian doubles in radians, and each count is a 16-bit short;
                // for example, south 40 is written as about 0.698.
                writer.Write(Rad(south));
                writer.Write(Rad(north));
                writer.Write(nlat);
                writer.Write(Rad(west));
                writer.Write(Rad(east));
                writer.Write(nlon);
                writer.Write((short)1);
                writer.Write((short)0);
                // Heights are 32-bit integers in row-major order, with row 0 the northernmost;
                // height(i, j) gives row i, column j.
                for (int i = 0; i < nlat; i++)
                    for (int j = 0; j < nlon; j++)
                        writer.Write(height(i, j));
                // With withEnd false the trailing byte is left out, so the file ends one byte
                // short.
                if (withEnd)
                    writer.Write((byte)4);
            }
            return path;
        }

        public static string WriteText(string extension, params string[] lines)
        {
            string path = TempPath(extension);
            File.WriteAllLines(path, lines);
            return path;
        }

        public static double Rad(double degrees)
        {
            return degrees * Math.PI / 180;
        }

        public static double Deg(double radians)
        {
            return radians * 180 / Math.PI;
        }

        /// <summary>
        /// Opens the file as MainForm.OpenToolStripMenuItem_Click does: a converted input is
        /// written to a temporary .geo that then holds the heights.
        /// </summary>
        public static CommonStream Open(CommonStream stream, string path, ToolStripProgressBar progressbar = null)
        {
            stream.FileName = path;
            progressbar = progressbar ?? new ToolStripProgressBar();
            System.Collections.Generic.List<int> heights = stream.OpenFile(progressbar);
            // Only non-.geo inputs are converted, and the area is maximised first so that the
            // temporary .geo holds every node.
            if (stream.FileType != TypeOfFile.GEO)
            {
                stream.Header.MaximizeArea();
                stream.TmpFile = TempPath(".geo");
                stream.SaveInGeo(stream.TmpFile, heights, false, true, progressbar);
            }
            else
            {
                // A .geo input is its own TmpFile, so its heights are read from the test's file
                // itself.
                stream.TmpFile = path;
            }
            return stream;
        }

        public static CommonStream OpenGeo(string path)
        {
            return Open(new GeoFile(), path);
        }
    }
}
