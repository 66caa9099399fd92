/*
 * Shows the header of a loaded grid in a property grid. Coordinate bounds appear as formatted
 * degree strings, steps are recomputed from the bounds and point counts, and the description,
 * interpolation mode and ellipsoid can be edited. Every property reads or writes the Header of the
 * CommonStream passed to IniInfo, so edits go straight into that shared header. Until IniInfo has
 * been called, each getter returns an empty string, zero or a default enum value. DataIsCorrect
 * checks the editable fields.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Geoids
{
    /// <summary>
    /// Browsable(false) keeps the raw radian values out of the grid while leaving them readable
    /// from code; GlobalizedCategory resolves each group name through the resources.
    /// </summary>
    public class GeoidHeader : GlobalizedObject
    {
        /// <summary>
        /// Upper bound on description length; a longer value given to the Description setter is cut
        /// to its first 49 characters.
        /// </summary>
        public const int MaxCharDesc = 49;

        /// <summary>
        /// Stays null until IniInfo is called; every getter tests it first, so an empty grid can
        /// still be displayed.
        /// </summary>
        private CommonStream commonStream = null;

        [Browsable(false)]
        public double NorthLatitudeInRadians 
        {
            get
            {
                if (commonStream == null)
                    return 0;
                return commonStream.Header.NorthLat;
            }
        }
        [Browsable(false)]
        public double SouthLatitudeInRadians
        {
            get
            {
                if (commonStream == null)
                    return 0;
                return commonStream.Header.SouthLat;
            }
        }
        [Browsable(false)]
        public double WestLongitudeInRadians
        {
            get
            {
                if (commonStream == null)
                    return 0;
                return commonStream.Header.WestLong;
            }
        }
        [Browsable(false)]
        public double EastLongitudeInRadians
        {
            get
            {
                if (commonStream == null)
                    return 0;
                return commonStream.Header.EastLong;
            }
        }

        [Browsable(true), ReadOnly(false), DisplayName("valueDescription"), GlobalizedCategory("Description")]
        public string Description
        {
            get
            {
                if (commonStream == null) return string.Empty;
                return commonStream.Header.Description;
            }
            set
            {
                // A value up to the limit is stored as given; a longer one shows an error box and
                // is then truncated, so a 60-character entry keeps its first 49 characters. While
                // no stream is attached, writes are dropped, as for the other fields.
                if (commonStream == null)
                    return;
                if (value.Length <= MaxCharDesc)
                    commonStream.Header.Description = value;
                else
                {
                    MessageBox.Show(Geoids.Properties.Resources.MaxNumberDescription, Geoids.Properties.Resources.WindowError);
                    commonStream.Header.Description = value.Substring(0, MaxCharDesc);
                }
            }
        }

        [Browsable(true), ReadOnly(true), DisplayName("NorthLatitude"), GlobalizedCategory("Coordinates")]
        public string NorthLatitude
        {
            get
            {
                if (commonStream == null) return "";
                FieldLatConverter flc = new FieldLatConverter();
                // The header keeps radians, so the value is turned into degrees before
                // FieldLatConverter formats it.
                return flc.ConvertToString(CommonStream.ConvertRadToDeg(commonStream.Header.NorthLat));
            }
        }

        [Browsable(true), ReadOnly(true), DisplayName("SouthLatitude"), GlobalizedCategory("Coordinates")]
        public string SouthLatitude
        {
            get
            {
                if (commonStream == null) return "";
                FieldLatConverter flc = new FieldLatConverter();
                return flc.ConvertToString(CommonStream.ConvertRadToDeg(commonStream.Header.SouthLat));
            }
        }

        [Browsable(true), ReadOnly(true), DisplayName("WestLongitude"), GlobalizedCategory("Coordinates")]
        public string WestLongitude
        {
            get
            {
                if (commonStream == null) return "";
                FieldLongConverter flc = new FieldLongConverter();
                return flc.ConvertToString(CommonStream.ConvertRadToDeg(commonStream.Header.WestLong));
            }
        }

        [Browsable(true), ReadOnly(true), DisplayName("EastLongitude"), GlobalizedCategory("Coordinates")]
        public string EastLongitude
        {
            get
            {
                if (commonStream == null) return "";
                FieldLongConverter flc = new FieldLongConverter();
                return flc.ConvertToString(CommonStream.ConvertRadToDeg(commonStream.Header.EastLong));
            }
        }

        [Browsable(true), ReadOnly(true), DisplayName("LatitudeStep"), GlobalizedCategory("Step")]
        public string LatitudeStep
        {
            get
            {
                if (commonStream == null) return "";
                // The step is not taken from the stored LatStep; it is recomputed on every read
                // from the two bounds (narrowed to float) and the number of latitude points, then
                // shown with two decimals.
                return Header.FormatDMDeci((CommonStream.ConvertRadToDeg(Header.CalculLatStep((float)commonStream.Header.SouthLat, (float)commonStream.Header.NorthLat, commonStream.Header.NbPointLat))), Header.DisplayMinDecimal);
            }
        }

        [Browsable(true), ReadOnly(true), DisplayName("LongitudeStep"), GlobalizedCategory("Step")]
        public string LongitudeStep
        {
            get
            {
                if (commonStream == null) return "";
                return Header.FormatDMDeci((CommonStream.ConvertRadToDeg(Header.CalculLongStep((float)commonStream.Header.WestLong, (float)commonStream.Header.EastLong, commonStream.Header.NbPointLong))), Header.DisplayMinDecimal);
            }
        }

        [Browsable(true), ReadOnly(false), DisplayName("InterpolationMethod"), GlobalizedCategory("Description")]
        public InterpolationType InterpolationMethod
        {
            get
            {
                if (commonStream == null) return InterpolationType.None;
                // Nmode is a raw short, so this cast can yield a value outside the enum;
                // DataIsCorrect rejects that case.
                return (InterpolationType)commonStream.Header.Nmode;
            }
            set
            {
                // While no stream is attached, writes are dropped without notice.
                if (commonStream != null)
                {
                    commonStream.Header.Nmode = (short)value;
                }
            }
        }

        [Browsable(true), ReadOnly(false), DisplayName("ReferenceEllipsoid"), GlobalizedCategory("Description")]
        public EllipsoidType ReferenceEllipsoid
        {
            get
            {
                if( commonStream == null) return EllipsoidType.WGS84;
                // The ellipsoid is kept in the header's Reserved2 field.
                return (EllipsoidType)commonStream.Header.Reserved2;
            }
            set
            {
                if (commonStream != null)
                {
                    commonStream.Header.Reserved2 = (short)value;
                }
            }
        }

        [Browsable(true), ReadOnly(true), DisplayName("FileSize"), GlobalizedCategory("Description")]
        public string FileSize
        {
            get
            {
                if (commonStream == null)
                    return string.Empty;
                // FileSize already holds the whole number of kilobytes as text.
                return commonStream.Header.FileSize + " KB";
            }
        }

        public void IniInfo(ref CommonStream pcommonStream)
        {
            // Only the reference is kept, and each property reads the header anew, so changes made
            // through the stream and edits made here meet in the same header.
            commonStream = pcommonStream;
        }

        /// <summary>
        /// Returns false for an interpolation or ellipsoid code that is not a defined enum value,
        /// and for a null or empty description; with no stream attached, the description is empty,
        /// so the result is false.
        /// </summary>
        public bool DataIsCorrect()
        {
            if (!Enum.IsDefined(typeof(InterpolationType), this.InterpolationMethod))
                return false;
            if (!Enum.IsDefined(typeof(EllipsoidType), this.ReferenceEllipsoid))
                return false;
            if (this.Description == null)
                return false;
            if (this.Description.Length <= 0)
                return false;
            return true;
        }
    }
}
