/*
 * Converts between a double holding decimal degrees and degree-minute-second text. There are two
 * converters: latitude uses N/S letters and longitude uses E/W letters. ConvertTo splits the
 * magnitude into whole degrees, whole minutes and seconds rounded to five decimals, carrying a
 * rounded 60 upward. ConvertFrom splits the text on the degree, minute and second marks and
 * rebuilds the double. The two classes repeat the same steps and differ only in letters, degree
 * width and spacing, and any other type pair is handed to the TypeConverter base.
 */
using System;
using System.Globalization;
using System.ComponentModel;
namespace Geoids
{
	public class FieldLatConverter : TypeConverter 
	{    
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,object value,Type destinationType) 
		{
			int degrees,minutes;
			if (destinationType == typeof(string) && value is double) 
			{	
				double res=(double)value;
				// The sign is stripped first so truncation and the hemisphere letter work on the
				// magnitude; for example -33.5 gives 33 degrees, 30 minutes, 0 seconds and S.
				bool sign=false;
				if(res<0)
				{
					sign = true;
					res=-res;
				}
				degrees=(int)(res);
				res = (res-degrees)*60;
				minutes=(int)res;
				res = (res - minutes)* 60;
				// Rounds seconds to five decimals by scaling, adding 0.5 and truncating; a value
				// such as 59.999996 becomes 60.0, which the block below carries into minutes and,
				// if minutes reach 60, into degrees.
				res=((int)(res * 1e5+0.5))/1e5;
				if (res >=60)
				{
					res = 0;
					minutes++;
					if(minutes>=60)
					{
						minutes=0;
						degrees++;
					}
				}
				string degreeText = String.Format("{0:00}",degrees);
				string minuteText = String.Format("{0:00}",minutes);
				string secondText = String.Format("{0:00.00000}",res);
				string hemisphere="N";
				if(sign)
					hemisphere="S";
				string text = String.Format("{0}° {1}' {2}\" {3}",degreeText,minuteText,secondText,hemisphere);
				return text;
			}
			return base.ConvertTo(context, culture, value, destinationType); 
		} 
		
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string)) 
			{
				return true;
			}
			return base.CanConvertFrom(context,sourceType);
		}
		
		
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) 
		{
			if (value is string) 
			{
				// Splitting on the three marks gives four parts for full text, three for degrees
				// and minutes with a letter, two for degrees with a letter, and one for a bare
				// number; 33° 30' 00.00000" S splits into 33, 30, 00.00000 and S, and the number
				// parse accepts the leading spaces.
				char[] delim={'°','\'','"'};
				string[] buf;
				string val=(string)value;
				buf = val.Split(delim);
				if(buf.Length == 4)
				{
					// The magnitude is taken here and the sign is reapplied after minutes and
					// seconds are added, so -0° 30' N still yields -0.5.
					double dLat = Math.Abs(Convert.ToDouble(buf[0]));	
					double minutes = Convert.ToDouble(buf[1]);
					double seconds = Convert.ToDouble(buf[2]);
					bool sign = buf[0].Contains("-"); 
					// Any S in the suffix, or a minus typed on the degrees, makes the value
					// negative.
					if(buf[3].Contains("S"))
						sign = true;
					dLat = dLat + minutes/60 + seconds/3600;
					
					if (sign)
						dLat =-dLat;
					
					return dLat;
				}
				if(buf.Length == 3)
				{
					double dLat = Math.Abs(Convert.ToDouble(buf[0]));	
					double minutes = Convert.ToDouble(buf[1]);
					bool sign = buf[0].Contains("-"); 
					if(buf[2].Contains("S"))
						sign = true;
					dLat = dLat + minutes/60;
					
					if (sign)
						dLat =-dLat;
					
					return dLat;
				}
				if(buf.Length == 2)
				{
					// With only a degree part, the parsed number keeps its own sign and an S in
					// the suffix negates it.
					double dLat = Convert.ToDouble(buf[0]);	
					if(buf[1].Contains("S"))
						dLat =-dLat;
					return dLat;
				}
				if(buf.Length == 1)
				{
					double dLat = Convert.ToDouble(buf[0]);	
					return dLat;
				}
			}
			// Texts splitting into more than four parts, and non-string values, go to the base
			// class.
			return base.ConvertFrom(context, culture, value); 
		}
	}
	
	public class FieldLongConverter : TypeConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,object value,Type destinationType) 
		{
			int degrees,minutes;
			if (destinationType == typeof(string) && value is double) 
			{	
				double res=(double)value;
				bool sign=false;
				if(res<0)
				{
					sign = true;
					res=-res;
				}
				degrees=(int)(res);
				res = (res-degrees)*60;
				minutes=(int)res;
				res = (res - minutes)* 60;
				res=((int)(res * 1e5+0.5))/1e5;
				if (res >=60)
				{
					res = 0;
					minutes++;
					if(minutes>=60)
					{
						minutes=0;
						degrees++;
					}
				}
				// Longitude degrees are padded to three digits, so 7 becomes 007, and the
				// hemisphere letter follows the second mark without a space.
				string degreeText = String.Format("{0:000}",degrees);
				string minuteText = String.Format("{0:00}",minutes);
				string secondText = String.Format("{0:00.00000}",res);
				string hemisphere="E";
				if(sign)
					hemisphere="W";
				string text = String.Format("{0}° {1}' {2}\"{3}",degreeText,minuteText,secondText,hemisphere);
				return text;
			}
			return base.ConvertTo(context, culture, value, destinationType); 
		} 
		
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string)) 
			{
				return true;
			}
			return base.CanConvertFrom(context,sourceType);
		}
		
		
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string) 
			{
				char[] delim={'°','\'','"'};
				string[] buf;				
				string val = (string)value;
				buf = val.Split(delim);
				if (buf.Length == 4)
				{
					double dLong = Math.Abs(Convert.ToDouble(buf[0]));	
					double minutes = Convert.ToDouble(buf[1]);
					double seconds = Convert.ToDouble(buf[2]);
					
					bool sign = buf[0].Contains("-"); 
					if(buf[3].Contains("W"))
						sign = true;
					dLong = dLong + minutes/60 + seconds/3600;
					
					
					if (sign)
						dLong =-dLong;
					
					return dLong;
				}
				if(buf.Length == 3)
				{
					double dLong = Math.Abs(Convert.ToDouble(buf[0]));	
					double minutes = Convert.ToDouble(buf[1]);
					bool sign = buf[0].Contains("-"); 
					if(buf[2].Contains("W"))
						sign = true;
					dLong = dLong + minutes/60;
					
					if (sign)
						dLong =-dLong;
					
					return dLong;
				}
				if(buf.Length == 2)
				{
					double dLong = Convert.ToDouble(buf[0]);	
					if(buf[1].Contains("W"))
						dLong =-dLong;
					return dLong;
				}
				if(buf.Length == 1)
				{
					double dLong = Convert.ToDouble(buf[0]);	
					return dLong;
				}
			}
			return base.ConvertFrom(context,culture,value);
		}
	}
}
