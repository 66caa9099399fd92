/*
 * Attaches a resource name, a description key and a table name to one property; the class only
 * stores these strings for code that reads them by reflection.
 */
using System;


namespace Geoids
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple=false, Inherited=true )]
    public class GlobalizedPropertyAttribute : Attribute
    {
        string resourceName = string.Empty;
        string resourceDescription = string.Empty;
        string resourceTable = string.Empty;

        /// <summary>
        /// Only the name is set here; Description and Table stay empty unless they are given as
        /// named arguments.
        /// </summary>
        public GlobalizedPropertyAttribute( string name )
        {
            resourceName = name;
        }

        public string Name
        {
            get { return resourceName; }
            set { resourceName = value; }
        }

        public string Description
        {
            get { return resourceDescription; }
            set { resourceDescription = value; }
        }

        public string Table
        {
            get { return resourceTable; }
            set { resourceTable = value; }
        }
    }
}
