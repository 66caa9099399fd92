/*
 * Exercises TestForm, which computes the height at a typed point from an opened grid, and the
 * converters for latitude and longitude text. A plane-shaped grid makes every interpolation method
 * give one known value. Compute drives the form as a user would and returns the height text it
 * shows.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Geoids.Tests
{
    public class TestFormTests
    {
        /// <summary>
        /// A plane, 2 x latitude + 3 x longitude metres, on 40 to 45 N and 0 to 5 E, with an empty
        /// cell at 41 N 1 E.
        /// </summary>
        static CommonStream Plane()
        {
            // Row i is latitude 45 - i and column j is longitude j, so each height is 2 * lat + 3
            // * lon metres, stored in mm. The empty node is at row 4, column 1.
            return GridFiles.OpenGeo(GridFiles.WriteGeo(40, 45, 0, 5, 6, 6, (i, j) => i == 4 && j == 1 ? CommonStream.CGNSSGeoidBadHeight : 1000 * (2 * (45 - i) + 3 * j)));
        }

        /// <summary>
        /// Sets the point in radians, can replace the latitude text, clicks Compute and only then
        /// picks the unit, so the shown text must follow a unit change made after the result.
        /// </summary>
        static string Compute(CommonStream stream, double lat, double lon, string latitudeText = null, int unit = 0)
        {
            using (TestForm form = new TestForm(stream))
            {
                form.latitudeInRadians = GridFiles.Rad(lat);
                form.longitudeInRadians = GridFiles.Rad(lon);
                form.Show();
                if (latitudeText != null)
                    form.Controls.Find("textBoxLatitude", true)[0].Text = latitudeText;
                ((Button)form.Controls.Find("buttonCompute", true)[0]).PerformClick();
                ((ComboBox)form.Controls.Find("comboBoxUnit", true)[0]).SelectedIndex = unit;
                // The form stays open after computing.
                Assert.True(form.Visible);
                return form.Controls.Find("textBoxHeight", true)[0].Text;
            }
        }

        [Theory]
        [InlineData(InterpolationType.Bilinear)]
        [InlineData(InterpolationType.Biquadratic)]
        [InlineData(InterpolationType.Bispline)]
        public void HeightBetweenNodesIsInterpolatedWithTheHeaderMethod(InterpolationType method)
        {
            CommonStream stream = Plane();
            stream.Header.Nmode = (short)method;
            string text = Compute(stream, 44.5, 3.25);
            Assert.EndsWith(" m", text);
            // 2 * 44.5 + 3 * 3.25 = 98.75 m; each method reproduces a plane, so all three agree.
            Assert.Equal(98.75, double.Parse(text.Split(' ')[0]), 2);
            // On the grid's northern edge
            Assert.Equal(99.75, double.Parse(Compute(stream, 45, 3.25).Split(' ')[0]), 2);
            stream.Dispose();
        }

        [Fact]
        public void TypedMinusOnTheDegreesMakesTheWholeAngleNegative()
        {
            // -10° 30' 36" is -(10 + 30/60 + 36/3600) = -10.51, so the minus applies to minutes
            // and seconds as well; an S suffix has the same effect.
            Assert.Equal(-10.51, (double)new FieldLatConverter().ConvertFrom("-10° 30' 36\""), 9);
            Assert.Equal(-10.5, (double)new FieldLatConverter().ConvertFrom("-10° 30'"), 9);
            Assert.Equal(-10.51, (double)new FieldLongConverter().ConvertFrom("-10° 30' 36\""), 9);
            Assert.Equal(-10.5, (double)new FieldLongConverter().ConvertFrom("-10° 30'"), 9);
            Assert.Equal(-10.51, (double)new FieldLatConverter().ConvertFrom("10° 30' 36\" S"), 9);
        }

        [Fact]
        public void HeightIsShownInTheChosenUnit()
        {
            CommonStream stream = Plane();
            try
            {
                string text = Compute(stream, 44.5, 3.25, null, (int)LinearUnit.Feet);
                // Picking the unit in the combo box changes the global GeneralSettings.Unit, which
                // the finally block resets.
                Assert.Equal(LinearUnit.Feet, GeneralSettings.Unit);
                Assert.EndsWith(" ft", text);
                // 98.75 m divided by 0.3048 m per foot.
                Assert.Equal(98.75 / 0.3048, double.Parse(text.Split(' ')[0]), 2);
            }
            finally
            {
                GeneralSettings.Unit = LinearUnit.Meters;
                stream.Dispose();
            }
        }

        [Fact]
        public void EmptyCellPointOutsideAndUnreadableLatitudeGiveTheirMessages()
        {
            CommonStream stream = Plane();
            stream.Header.Nmode = (short)InterpolationType.Bilinear;
            // 41.2 N 1.2 E lies in the cell whose corner at 41 N 1 E is empty, 45.4 N is north of
            // the grid and -1 E is west of it. An empty latitude text gives BadCoordinate instead.
            Assert.Equal(Geoids.Properties.Resources.NoHeight, Compute(stream, 41.2, 1.2));
            Assert.Equal(Geoids.Properties.Resources.NoHeight, Compute(stream, 45.4, 2));
            Assert.Equal(Geoids.Properties.Resources.NoHeight, Compute(stream, 42, -1));
            Assert.Equal(Geoids.Properties.Resources.BadCoordinate, Compute(stream, 44.5, 3.25, ""));
            stream.Dispose();
        }
    }
}
