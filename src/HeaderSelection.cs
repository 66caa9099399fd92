/*
 * Exposes the bounds and file size of a selected area as read-only property-grid entries. Bounds
 * are stored in radians and are filled either by SelectAll from a GeoidHeader or by
 * SelectRectangle from a Selection. Each bound property converts its value to degrees and formats
 * it through the latitude or longitude converter, while the center properties stay numeric and
 * hidden.
 */
using System.ComponentModel;
using System;

namespace Geoids
{

	public class HeaderSelection:GlobalizedObject
	{
		double westLong;
		double northLat;
		double eastLong;
		double southLat;
		/// <summary>
		/// Size in kilobytes as text; only SelectRectangle sets it, so SelectAll leaves the
		/// previous value in place.
		/// </summary>
		string size;
		
		[GlobalizedCategory("Description"),
		ReadOnly(true),
		DisplayName("GeoFileSize")]
		public string GeoFileSize
		{
			get{return size+" KB";}
		}
		
		[GlobalizedCategory("Description"),
		ReadOnly(true),
		DisplayName("GsfFileSize")]
		public string GsfFileSize
		{
			get{int i;
				if(Int32.TryParse(size,out i))
					return (i*9/4).ToString()+" KB";
				return "?";}
		}


		[ReadOnly(true),
		Browsable(true),
		DisplayName("NorthLatitude")]		
		[GlobalizedCategory("Coordinates")]		
		public string NorthLatitude
		{
			get{FieldLatConverter flc = new FieldLatConverter();
				return (flc.ConvertToString(CommonStream.ConvertRadToDeg(northLat)));}
		}


		[ReadOnly(true),
		Browsable(true),
		DisplayName("SouthLatitude")]		
		[GlobalizedCategory("Coordinates")]
		public string SouthLatitude
		{
			get{FieldLatConverter flc = new FieldLatConverter();
				return (flc.ConvertToString(CommonStream.ConvertRadToDeg(southLat)));}
		}


		[ReadOnly(true),
		Browsable(true),
		DisplayName("WestLongitude")]		
		[GlobalizedCategory("Coordinates")]
		public string WestLongitude
		{
			get{FieldLongConverter flc = new FieldLongConverter();
				return (flc.ConvertToString(CommonStream.ConvertRadToDeg(westLong)));}
		}
		
		[ReadOnly(true),
		Browsable(true),
		DisplayName("EastLongitude")]
		[GlobalizedCategory("Coordinates")]
		public string EastLongitude
		{
			get{FieldLongConverter flc = new FieldLongConverter();
				return (flc.ConvertToString(CommonStream.ConvertRadToDeg(eastLong)));}
		}
		[Browsable(false)]
		public double CenterLongitude
		{
			// Plain average of the radian bounds, for example west 0.1 and east 0.3 give 0.2.
			get{return(eastLong+westLong)/2;
			}
		}
		
		[Browsable(false)]
		public double CenterLatitude
		{
			get{return(northLat+southLat)/2;
			}
		}
		public void SelectAll(GeoidHeader header)
		{
			westLong = header.WestLongitudeInRadians;
			northLat = header.NorthLatitudeInRadians;
			eastLong = header.EastLongitudeInRadians;
			southLat = header.SouthLatitudeInRadians;
		}
		public void SelectRectangle(Selection selection)
		{
			westLong = selection.WestLongitude;
			northLat = selection.NorthLatitude;
			eastLong = selection.EastLongitude;
			southLat = selection.SouthLatitude;
			size = selection.FileSize;
		}
	}
}
