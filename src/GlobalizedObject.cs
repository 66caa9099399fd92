/*
 * Base of the objects shown in a property grid. Each property is shown under the text that the
 * application's string resources hold for the key its DisplayName attribute gives, or under the key
 * itself when the resources have none.
 */
using System;
using System.ComponentModel;

namespace Geoids
{
	/// <summary>
	/// A property grid asks this object for its description; every member but GetProperties hands
	/// the call to TypeDescriptor with noCustomTypeDesc set to true, which describes the object by
	/// reflection instead of calling back into this interface, and so avoids endless recursion.
	/// </summary>
	public class GlobalizedObject : ICustomTypeDescriptor
	{
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// A collection made from null starts empty and stays writable, so Add can fill it.
			PropertyDescriptorCollection globalizedProps = new PropertyDescriptorCollection(null);
			// The grid's attribute filter is passed on, so filtering such as Browsable still
			// applies before each reflected property is wrapped.
			foreach (PropertyDescriptor oProp in TypeDescriptor.GetProperties(this, attributes, true))
				globalizedProps.Add(new GlobalizedPropertyDescriptor(oProp));
			return globalizedProps;
		}

		public PropertyDescriptorCollection GetProperties()
		{
			// An empty array means no filter: every property is returned wrapped.
			return GetProperties(new Attribute[0]);
		}

		public String GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		public String GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// Each property belongs to this object itself, so the grid reads and writes values on
			// it directly.
			return this;
		}
	}

	/// <summary>
	/// Hands every call on to the wrapped descriptor, but for the display name.
	/// </summary>
	public class GlobalizedPropertyDescriptor : PropertyDescriptor
	{
		private PropertyDescriptor basePropertyDescriptor;

		/// <summary>
		/// The base constructor takes the name and attributes of the wrapped descriptor, so Name
		/// and Category stay unchanged and only DisplayName is replaced.
		/// </summary>
		public GlobalizedPropertyDescriptor(PropertyDescriptor basePropertyDescriptor) : base(basePropertyDescriptor)
		{
			this.basePropertyDescriptor = basePropertyDescriptor;
		}

		public override string DisplayName
		{
			get
			{
				// The key is the DisplayName attribute's text, or the property name when there is
				// none.
				string key = basePropertyDescriptor.DisplayName;
				// ResourceManager.GetString looks the key up in the current UI culture and returns
				// null when no resource has that name, which triggers the fallback to the key.
				string text = Geoids.Properties.Resources.ResourceManager.GetString(key);
				return text ?? key;
			}
		}

		public override bool CanResetValue(object component)
		{
			return basePropertyDescriptor.CanResetValue(component);
		}

		public override Type ComponentType
		{
			get { return basePropertyDescriptor.ComponentType; }
		}

		/// <summary>
		/// Values are read and written through the wrapped descriptor, so the real property on the
		/// component is used.
		/// </summary>
		public override object GetValue(object component)
		{
			return basePropertyDescriptor.GetValue(component);
		}

		public override bool IsReadOnly
		{
			get { return basePropertyDescriptor.IsReadOnly; }
		}

		public override Type PropertyType
		{
			get { return basePropertyDescriptor.PropertyType; }
		}

		public override void ResetValue(object component)
		{
			basePropertyDescriptor.ResetValue(component);
		}

		public override void SetValue(object component, object value)
		{
			basePropertyDescriptor.SetValue(component, value);
		}

		public override bool ShouldSerializeValue(object component)
		{
			return basePropertyDescriptor.ShouldSerializeValue(component);
		}
	}
}
