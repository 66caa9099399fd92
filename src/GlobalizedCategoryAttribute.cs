/*
 * Category attribute for the property grid whose displayed text is looked up in the application's
 * string resources.
 */
using System;
using System.ComponentModel;

namespace Geoids
{
	[AttributeUsage( AttributeTargets.Property, AllowMultiple=false, Inherited=true )]
	public class GlobalizedCategoryAttribute : CategoryAttribute
	{
        string table = string.Empty;

		public GlobalizedCategoryAttribute()
		{}

		public GlobalizedCategoryAttribute(string name) : base(name)
		{}

        public string TableName
        {
            get { return table; }
            set { table = value; }
        }

		/// <summary>
		/// CategoryAttribute calls this with the raw name. A missing key makes GetString return
		/// null, so the base keeps the raw name, and a lookup exception also falls back to it.
		/// </summary>
		protected override string GetLocalizedString( string value )
		{
            try
            {
                return Geoids.Properties.Resources.ResourceManager.GetString(value);
            }
            catch (Exception) 
            {
                return value;
            }
		}
	}
}
