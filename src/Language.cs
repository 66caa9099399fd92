/*
 * Enumerations for file type, linear unit, ellipsoid and interpolation choices.
 */
using System.ComponentModel;

namespace Geoids
{
	public enum TypeOfFile{GEO, GSF, CSV};
	[TypeConverter(typeof(GlobalizedEnumConverter<LinearUnit>))]
	public enum LinearUnit{Meters, Feet, SurveyFeet};
	public enum EllipsoidType{WGS84, Local};
	public enum InterpolationType{Biquadratic, Bilinear, Bispline, None};

}
