/*
 * Class-level attribute holding a single resource table name, which is fixed by the constructor
 * and exposed read-only.
 */
using System;

namespace Geoids
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=false, Inherited=true)]
    public class GlobalizedObjectAttribute : Attribute
    {
        string resourceTable = string.Empty;

        public GlobalizedObjectAttribute( string name )
        {
            resourceTable = name;
        }

        public string Table
        {
            get { return resourceTable; }
        }
    }
}
