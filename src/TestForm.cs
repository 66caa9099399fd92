/*
 * Looks up the geoid height at a point of the loaded grid. The point is shown and typed in degrees
 * through FieldLatConverter and FieldLongConverter; Compute interpolates it with the header's
 * method and shows the height in the unit chosen here, which is the program's unit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Geoids.Properties;

namespace Geoids
{
    /// <summary>
    /// Reads the grid only through commonStream's Header and an Interpolation made on each Compute;
    /// the unit chosen here is the program-wide GeneralSettings.Unit, so the choice stays after the
    /// dialog closes.
    /// </summary>
    public class TestForm : Form
    {
        /// <summary>
        /// Point shown when the dialog opens, in radians.
        /// </summary>
        public double latitudeInRadians;
        /// <summary>
        /// Like latitudeInRadians, set by the caller before the dialog is shown; both are read only
        /// when the form loads.
        /// </summary>
        public double longitudeInRadians;

        private CommonStream commonStream;
        private TextBox textBoxLatitude = new TextBox();
        private TextBox textBoxLongitude = new TextBox();
        private ComboBox comboBoxUnit = new ComboBox();
        private TextBox textBoxHeight = new TextBox();

        public TestForm(CommonStream commonStream)
        {
            this.commonStream = commonStream;

            Button buttonCompute = new Button();
            buttonCompute.Name = "buttonCompute";
            buttonCompute.Text = "Compute";
            buttonCompute.SetBounds(152, 124, 90, 25);
            // Compute has no DialogResult, so clicking it keeps the dialog open while showing a
            // new height.
            buttonCompute.Click += new EventHandler(buttonCompute_Click);

            Button buttonClose = new Button();
            buttonClose.Name = "buttonClose";
            buttonClose.Text = "Close";
            // Close returns Cancel and is also the CancelButton, so Escape closes the dialog too.
            buttonClose.DialogResult = DialogResult.Cancel;
            buttonClose.SetBounds(248, 124, 90, 25);

            textBoxLatitude.Name = "textBoxLatitude";
            textBoxLongitude.Name = "textBoxLongitude";
            comboBoxUnit.Name = "comboBoxUnit";
            // DropDownList forbids typed text, so SelectedIndex always names a listed unit.
            comboBoxUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            // Les unités sous leurs noms traduits
            TypeConverter unitConverter = TypeDescriptor.GetConverter(typeof(LinearUnit));
            // Items follow Enum.GetValues order, sorted by value; the index and the enum value are
            // treated as the same number here and in the unit handler, which holds while
            // LinearUnit's values run from 0 with no gaps.
            foreach (LinearUnit unit in Enum.GetValues(typeof(LinearUnit)))
                comboBoxUnit.Items.Add(unitConverter.ConvertToString(unit));
            comboBoxUnit.SelectedIndex = (int)GeneralSettings.Unit;
            // The handler is attached after the first selection, so opening the dialog neither
            // resets the unit nor computes.
            comboBoxUnit.SelectedIndexChanged += new EventHandler(comboBoxUnit_SelectedIndexChanged);
            textBoxHeight.Name = "textBoxHeight";
            textBoxHeight.ReadOnly = true;

            string[] labels = { "Latitude", "Longitude", "Unit", "Geoid height" };
            Control[] fields = { textBoxLatitude, textBoxLongitude, comboBoxUnit, textBoxHeight };
            for (int i = 0; i < fields.Length; i++)
            {
                Label label = new Label();
                label.Text = labels[i];
                label.SetBounds(12, 15 + i * 27, 100, 20);
                // Rows are 27 pixels apart, with labels 3 pixels lower than their fields so the
                // texts line up; the fourth row has its field at y 93.
                fields[i].SetBounds(118, 12 + i * 27, 220, 20);
                this.Controls.Add(label);
                this.Controls.Add(fields[i]);
            }
            this.Controls.Add(buttonCompute);
            this.Controls.Add(buttonClose);

            this.Text = "Geoid height";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(350, 161);
            this.AcceptButton = buttonCompute;
            this.CancelButton = buttonClose;
            // Filling the boxes in Load, not in the constructor, lets the caller set the point
            // fields after constructing the form.
            this.Load += new EventHandler(TestForm_Load);
        }

        private void TestForm_Load(object sender, EventArgs e)
        {
            // The converters work in degrees, so the stored radians are converted first.
            textBoxLatitude.Text = new FieldLatConverter().ConvertToString(CommonStream.ConvertRadToDeg(latitudeInRadians));
            textBoxLongitude.Text = new FieldLongConverter().ConvertToString(CommonStream.ConvertRadToDeg(longitudeInRadians));
        }

        private void buttonCompute_Click(object sender, EventArgs e)
        {
            double lat, lon;
            // Any failure, a converter throwing or a result that is not a double, shows
            // BadCoordinate and stops, so no height from an earlier point stays on screen.
            try
            {
                lat = CommonStream.ConvertDegToRad((double)new FieldLatConverter().ConvertFrom(textBoxLatitude.Text));
                lon = CommonStream.ConvertDegToRad((double)new FieldLongConverter().ConvertFrom(textBoxLongitude.Text));
            }
            catch
            {
                textBoxHeight.Text = Resources.BadCoordinate;
                return;
            }

            // Interpolation extrapolates from the edge of the grid, so a point outside it is refused
            // here; a grid whose east bound is below its west bound crosses the ±180° meridian.
            Header header = commonStream.Header;
            // Example of a grid across ±180°: west 170°, east -170°; 175° passes the first test,
            // -175° the second, and 0° fails both.
            bool inside = lat >= header.SouthLat && lat <= header.NorthLat && (header.WestLong <= header.EastLong
                ? lon >= header.WestLong && lon <= header.EastLong : lon >= header.WestLong || lon <= header.EastLong);
            Interpolation interpolation = new Interpolation(commonStream);
            // The && skips ComputeUserGeoidHeight for a point outside the grid; on success
            // heightCalculated goes from millimetres to metres and then to the unit, e.g. 46000 mm
            // is 46 m, or about 150.92 ft with 0.3048 m a foot.
            if (inside && interpolation.ComputeUserGeoidHeight(lat, lon))
            {
                // heightCalculated est en millimètres
                textBoxHeight.Text = new FieldDistanceConverter().ConvertToString(interpolation.heightCalculated / 1000 / GeneralSettings.MetersPerUnits) + " " + GeneralSettings.UnitLabel;
            }
            else
            {
                // A point outside the grid and a failed interpolation both show the same NoHeight
                // text.
                textBoxHeight.Text = Resources.NoHeight;
            }
        }

        private void comboBoxUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Setting the shared unit raises GeneralSettings.PropertyChanged, so other listeners
            // follow the choice.
            GeneralSettings.Unit = (LinearUnit)comboBoxUnit.SelectedIndex;
            // Recomputing parses the boxes again, so a point that was typed but not yet computed
            // is computed too; an empty height box means nothing was shown yet.
            if (textBoxHeight.Text != string.Empty)
                buttonCompute_Click(sender, e);
        }
    }
}
