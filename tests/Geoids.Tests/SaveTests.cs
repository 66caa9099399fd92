/*
 * Checks saving to .geo in three cases: the whole grid saved over the file it was read from, the
 * part chosen by dragging a frame over a picture box, and the completeness check a header must
 * pass. Grids come from GridFiles.WriteGeo and are read back through GridFiles.OpenGeo.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Geoids.Tests
{
    public class SaveTests
    {
        [Fact]
        public void WholeGridIsSavedOverItsOwnFileWithTheEditedHeader()
        {
            string path = GridFiles.WriteGeo(40, 50, -5, 5, 11, 21, (i, j) => 1000 * i + j);
            CommonStream stream = GridFiles.OpenGeo(path);
            GeoidHeader gridHeader = new GeoidHeader();
            // IniInfo binds the GeoidHeader to the stream's header, and the edits below reach the
            // saved file as Description, Nmode and Reserved2.
            gridHeader.IniInfo(ref stream);
            gridHeader.Description = "Edited";
            gridHeader.InterpolationMethod = InterpolationType.Bispline;
            gridHeader.ReferenceEllipsoid = EllipsoidType.Local;
            stream.Header.MaximizeArea();
            stream.Header.NomGeoid = "saved";
            // path is also the stream's TmpFile, so the save overwrites the very file the heights
            // are read from; no height list is passed.
            stream.SaveInGeo(path, null, false, false, new ToolStripProgressBar());
            stream.Dispose();

            CommonStream saved = GridFiles.OpenGeo(path);
            Assert.Equal("Edited", saved.Header.Description);
            // Only the start of the name is checked.
            Assert.StartsWith("saved", saved.Header.NomGeoid);
            Assert.Equal((short)InterpolationType.Bispline, saved.Header.Nmode);
            Assert.Equal((short)EllipsoidType.Local, saved.Header.Reserved2);
            Assert.Equal(stream.Header.NorthLat, saved.Header.NorthLat);
            Assert.Equal(stream.Header.EastLong, saved.Header.EastLong);
            Assert.Equal(21, saved.Header.NbPointLong);
            for (int index = 0; index < 11 * 21; index++)
                Assert.Equal(1000 * (index / 21) + index % 21, saved.MapHeight(index));
            saved.Dispose();
        }

        [Fact]
        public void DraggedSelectionIsSavedAsThatPartOfTheGrid()
        {
            CommonStream stream = GridFiles.OpenGeo(GridFiles.WriteGeo(40, 50, -5, 5, 11, 21, (i, j) => 1000 * i + j));
            using (Form form = new Form())
            {
                PictureBox picture = new PictureBox();
                picture.Bounds = new Rectangle(0, 0, 200, 100);
                form.Controls.Add(picture);
                form.Show();
                PictureGeodataTranslator translator = new PictureGeodataTranslator(stream.Header, picture);

                // As MainForm does on a drag from (50, 20) to (150, 80), then on Save selection
                FrameSelectionIntoControl frame = new FrameSelectionIntoControl(picture);
                frame.StartSelection(new Point(50, 20));
                frame.DragUpdate(new Point(150, 80));
                Rectangle rect = frame.GetSelection();
                frame.GetLatLongSelection(translator.PictureCoordinateToGeodataCoordinate(rect.Location), translator.PictureCoordinateToGeodataCoordinate(new Point(rect.Right, rect.Bottom)));
                stream.HeaderSelection = new Header();
                stream.HeaderSelection.Description = "Part";
                ToolStripProgressBar progressbar = new ToolStripProgressBar();
                progressbar.Maximum = int.MaxValue;
                // With half-degree columns and one-degree rows, the frame covers columns 5 to 15
                // and rows 2 to 8 of the grid, which is 11 by 7 nodes.
                frame.CreateListeHtSel(ref stream, 200, 100, progressbar);
                string path = GridFiles.TempPath(".geo");
                stream.SaveInGeo(path, null, true, false, progressbar);
                // After the save the bar must be within 100 steps of its Maximum, which shows the
                // progress was run to the end.
                Assert.InRange(progressbar.Value, progressbar.Maximum - 100, progressbar.Maximum);

                CommonStream saved = GridFiles.OpenGeo(path);
                Assert.Equal("Part", saved.Header.Description);
                Assert.Equal(7, saved.Header.NbPointLat);
                Assert.Equal(11, saved.Header.NbPointLong);
                Assert.Equal(48, GridFiles.Deg(saved.Header.NorthLat), 6);
                Assert.Equal(42, GridFiles.Deg(saved.Header.SouthLat), 6);
                Assert.Equal(-2.5, GridFiles.Deg(saved.Header.WestLong), 6);
                Assert.Equal(2.5, GridFiles.Deg(saved.Header.EastLong), 6);
                // Saved node (i, j) is grid node (i + 2, j + 5), so its height is 1000 * (i + 2) +
                // j + 5.
                for (int i = 0; i < 7; i++)
                    for (int j = 0; j < 11; j++)
                        Assert.Equal(1000 * (i + 2) + j + 5, saved.MapHeight(i * 11 + j));
                saved.Dispose();
            }
            stream.Dispose();
        }

        [Fact]
        public void HeaderMustBeCompleteToBeSavedAsGeo()
        {
            CommonStream stream = GridFiles.OpenGeo(GridFiles.WriteGeo(40, 50, -5, 5, 11, 21, (i, j) => 0));
            GeoidHeader gridHeader = new GeoidHeader();
            // A GeoidHeader not yet bound to a stream fails the check.
            Assert.False(gridHeader.DataIsCorrect());
            gridHeader.IniInfo(ref stream);
            Assert.True(gridHeader.DataIsCorrect());
            // The bound GeoidHeader sees changes made on stream.Header. NmodeDefault fails the
            // check, and so does an empty description even with Nmode back at 0.
            stream.Header.Nmode = Header.NmodeDefault;
            Assert.False(gridHeader.DataIsCorrect());
            stream.Header.Nmode = 0;
            gridHeader.Description = string.Empty;
            Assert.False(gridHeader.DataIsCorrect());
            stream.Dispose();
        }
    }
}
