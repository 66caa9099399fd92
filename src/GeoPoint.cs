/*
 * Holds a longitude and latitude pair; the constructor takes longitude first.
 */
namespace Geoids
{
	public class GeoPoint
	{
		double longitude, latitude;
		public GeoPoint(double longitude, double latitude)
		{
			Long = longitude;
			Lat = latitude;
		}
		public double Long
		{
			get{return longitude;}
			set{longitude = value;}
		}
		public double Lat
		{
			get{return latitude;}
			set{latitude = value;}
		}

	}
}
