/*
 * Drives MainForm and its companion forms without a user. Private fields and handlers are reached
 * by reflection, grids are written with GridFiles, and File > Open is answered by a timer that
 * fills in or closes whatever dialog appears. The tests cover resource loading, drawing a grid
 * with its colour scale and coastlines, a large .csv, keeping the shown grid when an open fails,
 * key filtering before a selection exists, the about box and persisting the unit setting. Each
 * test shows its form and closes it inside a using block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Geoids.Tests
{
    public class MainWindowTests
    {
        static object Field(object form, string name)
        {
            // Reads a non-public instance field of MainForm by name. A wrong name makes GetField
            // return null, and the test then fails with a NullReferenceException.
            return typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static void Call(object form, string name, params object[] args)
        {
            // Invokes a non-public MainForm method by name; any exception thrown inside comes back
            // wrapped in a TargetInvocationException.
            typeof(MainForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        [Fact]
        public void MainWindowLoadsWithItsResourcesAndCoastlines()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                // Processes pending window messages so that the shown form finishes its layout and
                // painting before the checks run.
                Application.DoEvents();
                Assert.Equal("Geoids", form.Text);
                Assert.Equal("&File", form.MainMenuStrip.Items[0].Text);
                // Pins the height of the colour scale image and one entry of the polyline table,
                // which shows that both resources were loaded.
                Assert.Equal(1278, ((PictureBox)Field(form, "pictureBoxColorScale")).Image.Height);
                Assert.Equal(24140, ((Polyline)Field(form, "polyline")).TablePoly[268]);

                // Display name and category come from attributes on GeoidHeader, read through
                // TypeDescriptor as a PropertyGrid reads them.
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(new GeoidHeader());
                Assert.Equal("North latitude", properties["NorthLatitude"].DisplayName);
                Assert.Equal("Coordinates", properties["NorthLatitude"].Category);
                form.Close();
            }
        }

        [Fact]
        public void OpenedGridIsDrawnWithItsScaleAndCoastlinesInPlace()
        {
            // 51 rows over 35 to 60 and 81 columns over -10 to 30 give half-degree steps. Heights
            // run from 0 to 40000 mm by column, with a 4 by 4 block of empty nodes at rows and
            // columns 21 to 24.
            string path = GridFiles.WriteGeo(35, 60, -10, 30, 51, 81, (i, j) => i > 20 && i < 25 && j > 20 && j < 25 ? CommonStream.CGNSSGeoidBadHeight : 500 * j);
            using (MainForm form = new MainForm())
            {
                form.Show();
                Application.DoEvents();
                CommonStream stream = GridFiles.Open(new GeoFile(), path, (ToolStripProgressBar)Field(form, "ProgressBar"));
                Call(form, "GetColorScale", stream);
                Call(form, "CreateImg", stream);
                // The legend spans the grid's 0 to 40000 mm range, so the top label shows 40 m and
                // the bottom one 0 m.
                Assert.Equal("40.000 m", ((Label)Field(form, "level0")).Text);
                Assert.Equal("0.000 m", ((Label)Field(form, "level5")).Text);

                Bitmap heights = (Bitmap)Field(form, "bitmapHeight");
                // bitmapHeight has one pixel per node, x being the column and y the row. The empty
                // node at (22, 22) is white, column 1 (500 mm) takes colour index 15, and column
                // 80 (40000 mm) takes index 1269.
                Assert.Equal(Color.FromArgb(255, 255, 255).ToArgb(), heights.GetPixel(22, 22).ToArgb());
                Assert.Equal(ColorMap.GetColor(15).ToArgb(), heights.GetPixel(1, 40).ToArgb());
                Assert.Equal(ColorMap.GetColor(1269).ToArgb(), heights.GetPixel(80, 0).ToArgb());

                PictureGeodataTranslator translator = (PictureGeodataTranslator)Field(form, "pictureGeodataTransl");
                Bitmap picture = (Bitmap)((PictureBox)Field(form, "pictureBoxHeightImage")).Image;

                // Coastline vertices inside the grid fall on drawn (black) pixels
                Polyline polyline = (Polyline)Field(form, "polyline");
                int inside = 0, drawn = 0;
                // Only every seventh vertex below the value in TablePoly[268] is sampled, and
                // sampling stops after 300 vertices inside the grid.
                for (int k = 0; k < polyline.TablePoly[268] && inside < 300; k += 7)
                {
                    // Pts hold latitude in X and longitude in Y, in radians, so the GeoPoint below
                    // takes them as (Y, X).
                    double lat = GridFiles.Deg(polyline.Pts[k].X), lon = GridFiles.Deg(polyline.Pts[k].Y);
                    // A one-degree margin inside the grid keeps the sampled points away from its
                    // edges.
                    if (lat < 36 || lat > 59 || lon < -9 || lon > 29)
                        continue;
                    inside++;
                    Point p = translator.GeodataCoordinateToPictureCoordinate(new GeoPoint(polyline.Pts[k].Y, polyline.Pts[k].X));
                    // IsDark looks at the 3 by 3 block around the point, so a line drawn one pixel
                    // away still counts.
                    if (IsDark(picture, p))
                        drawn++;
                }
                Assert.True(inside > 100);
                // More than 90 percent of the inside vertices must fall on dark pixels; the
                // failure message gives both counts.
                Assert.True(drawn > inside * 9 / 10, drawn + " of " + inside);
                form.Close();
                stream.Dispose();
            }
        }

        [Fact]
        public void CsvOfShortLinesIsDrawnWithoutOverrunningTheProgressBar()
        {
            // The 4800 lines of longitude, latitude and value make 80 columns (i % 80) by 60 rows
            // (latitudes 60 down to 1), with values from 0 to 6.
            string[] lines = new string[4800];
            for (int i = 0; i < lines.Length; i++)
                lines[i] = (i % 80) + "," + (60 - i / 80) + "," + (i % 7);
            using (MainForm form = new MainForm())
            {
                form.Show();
                // The form's own progress bar is passed in. ToolStripProgressBar throws when Value
                // is set outside its range, so reaching the asserts shows that reading and drawing
                // kept it in range.
                CommonStream stream = GridFiles.Open(new CsvFile(), GridFiles.WriteText(".csv", lines), (ToolStripProgressBar)Field(form, "ProgressBar"));
                Call(form, "GetColorScale", stream);
                Call(form, "CreateImg", stream);
                // One pixel per column gives a width of 80.
                Assert.Equal(80, ((Bitmap)Field(form, "bitmapHeight")).Width);
                form.Close();
                stream.Dispose();
            }
        }

        /// <summary>
        /// Runs File > Open, answering its file dialog with path; returns the caption of the
        /// message box it showed, or null.
        /// </summary>
        static string OpenThroughMenu(MainForm form, string path)
        {
            // Stays null unless a dialog without an Open button appears.
            string caption = null;
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                // The tick runs while the menu handler is blocked in a modal dialog, because that
                // dialog's message loop still dispatches timer messages.
                timer.Tick += (s, e) =>
                {
                    // OpenForms is copied first because closing a dialog changes the collection
                    // during the loop.
                    foreach (Form dialog in new List<Form>(Application.OpenForms.Cast<Form>()))
                    {
                        if (dialog is MainForm)
                            continue;
                        // Every editable combo box gets the path. A dialog with an Open button is
                        // accepted, and any other dialog has its caption recorded and is closed.
                        foreach (ComboBox box in Descendants(dialog).OfType<ComboBox>())
                            if (box.DropDownStyle == ComboBoxStyle.DropDown)
                                box.Text = path;
                        Button open = Descendants(dialog).OfType<Button>().FirstOrDefault(b => b.Text == "Open");
                        if (open != null)
                            open.PerformClick();
                        else
                        {
                            caption = dialog.Text;
                            dialog.Close();
                        }
                    }
                };
                timer.Start();
                // Returns only after each dialog it opened has been dismissed; the timer is
                // disposed when the using block ends.
                Call(form, "OpenToolStripMenuItem_Click", form, EventArgs.Empty);
            }
            return caption;
        }

        static IEnumerable<Control> Descendants(Control control)
        {
            // Walks the whole control tree depth first, each parent before its children.
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control descendant in Descendants(child))
                    yield return descendant;
            }
        }

        [Fact]
        public void FailedOpenKeepsTheShownGridWithItsHeights()
        {
            // A 3 by 2 .csv whose first line, longitude 0 at latitude 11, is the north-west node,
            // so 1.1 m reads back as 1100 mm at index 0.
            string csv = GridFiles.WriteText(".csv", "0,11,1.1", "1,11,2.2", "2,11,3.3", "0,10,4.4", "1,10,5.5", "2,10,6.6");
            using (MainForm form = new MainForm())
            {
                form.Show();
                Assert.Null(OpenThroughMenu(form, csv));
                CommonStream shown = (CommonStream)Field(form, "commonStream");
                // A .gsf holding only "x" cannot be read. The form shows a message box captioned
                // WindowError and keeps the same stream, whose heights can still be read.
                Assert.Equal(Geoids.Properties.Resources.WindowError, OpenThroughMenu(form, GridFiles.WriteText(".gsf", "x")));
                Assert.Same(shown, Field(form, "commonStream"));
                Assert.Equal(1100, shown.MapHeight(0));

                // A grid that opens releases the one it replaces, temporary file included
                Assert.Null(OpenThroughMenu(form, csv));
                Assert.NotSame(shown, Field(form, "commonStream"));
                // The replaced stream's TmpFile, the .geo converted from the first .csv, has been
                // deleted.
                Assert.False(File.Exists(shown.TmpFile));
                form.Close();
            }
        }

        [Fact]
        public void KeysBeforeTheSelectionFrameExistsPassThroughTheFilter()
        {
            using (MainForm form = new MainForm())
            {
                KBMessageFilter filter = (KBMessageFilter)Field(form, "keybMsgFilter");
                // Reading form.Handle creates the window without showing it, so no selection frame
                // exists yet. PreFilterMessage must return false, which leaves the message to
                // normal dispatch.
                Message tab = Message.Create(form.Handle, 0x0100, (IntPtr)0x9, IntPtr.Zero);
                Assert.False(filter.PreFilterMessage(ref tab));
                form.Show();
                form.Close();
            }
        }

        static bool IsDark(Bitmap picture, Point p)
        {
            for (int x = p.X - 1; x <= p.X + 1; x++)
                for (int y = p.Y - 1; y <= p.Y + 1; y++)
                {
                    // Coordinates are clamped to the bitmap, so a point on the border checks only
                    // pixels that exist. A pixel counts as dark when all three channels are below
                    // 60.
                    Color c = picture.GetPixel(Math.Max(0, Math.Min(picture.Width - 1, x)), Math.Max(0, Math.Min(picture.Height - 1, y)));
                    if (c.R < 60 && c.G < 60 && c.B < 60)
                        return true;
                }
            return false;
        }

        [Fact]
        public void AboutBoxClosesOnOk()
        {
            using (AboutBox about = new AboutBox())
            {
                about.Show();
                Assert.Contains("Geoids", about.Text);
                Assert.Equal("Version 1.0.0.0", about.Controls.Find("labelVersion", true)[0].Text);
                ((Button)about.Controls.Find("okButton", true)[0]).PerformClick();
                // PerformClick on OK sets the form's DialogResult.
                Assert.Equal(DialogResult.OK, about.DialogResult);
            }
        }

        [Fact]
        public void UnitIsSavedAndReadAgain()
        {
            bool changed = false;
            PropertyChangedEventHandler handler = (s, e) => changed = true;
            // GeneralSettings is static, so the finally block removes the handler and saves metres
            // again, leaving other tests with metres both in memory and in the stored settings.
            GeneralSettings.PropertyChanged += handler;
            try
            {
                GeneralSettings.Unit = LinearUnit.SurveyFeet;
                Assert.True(changed);
                // 1200/3937 metres is the US survey foot.
                Assert.Equal(1200.0 / 3937.0, GeneralSettings.MetersPerUnits);
                GeneralSettings.SaveDefaults();
                GeneralSettings.Unit = LinearUnit.Meters;
                // Reload replaces the in-memory values with the stored ones, so LoadDefaults can
                // only get SurveyFeet from what SaveDefaults stored.
                Geoids.Properties.Settings.Default.Reload();
                GeneralSettings.LoadDefaults();
                Assert.Equal(LinearUnit.SurveyFeet, GeneralSettings.Unit);
            }
            finally
            {
                GeneralSettings.PropertyChanged -= handler;
                GeneralSettings.Unit = LinearUnit.Meters;
                GeneralSettings.SaveDefaults();
            }
        }
    }
}
