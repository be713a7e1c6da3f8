/*
 * Presents one Property to a PropertyGrid as a PropertyDescriptor. Each of its members reads the
 * wrapped Property each time it is asked, so changes to that Property show up on the next read.
 * Getting and setting the value ignore the component argument and go straight to Property.Value,
 * so the descriptor needs no owning object. Reset is never offered, and values are never marked
 * for serialization.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace TELVONIA.Common
{
    /// <summary>
    /// PropertyManager 中一个 Property 在属性表格里的描述
    /// </summary>
    public class CustomPropertyDescriptor : PropertyDescriptor
    {
        private Property _property;

        /// <summary>
        /// Property.Visible becomes the BrowsableAttribute that a PropertyGrid filters by.
        /// </summary>
        public CustomPropertyDescriptor(ref Property property, Attribute[] attributes)
            : base(property.Name, (attributes ?? new Attribute[0]).Where(a => !(a is BrowsableAttribute))
                .Concat(new Attribute[] { new BrowsableAttribute(property.Visible) }).ToArray())
        {
            _property = property;
        }

        public override Type ComponentType
        {
            // Returning null is possible here because no component type is ever used: values live
            // in the wrapped Property.
            get { return null; }
        }

        public override bool IsReadOnly
        {
            get { return _property.ReadOnly; }
        }

        public override bool IsBrowsable
        {
            get { return _property.Visible; }
        }

        public override Type PropertyType
        {
            // Follows the runtime type of the current value, so a null value shows as string.
            // Assigning a value of another type changes the type reported on the next read.
            get { return _property.Value == null ? typeof(string) : _property.Value.GetType(); }
        }

        public override string DisplayName
        {
            // An empty or null DisplayName falls back to Name.
            get { return string.IsNullOrEmpty(_property.DisplayName) ? _property.Name : _property.DisplayName; }
        }

        public override string Category
        {
            get { return _property.Category; }
        }

        public override string Description
        {
            get { return _property.Description; }
        }

        public override TypeConverter Converter
        {
            // A null Converter or Editor on the Property falls back to the default from the base
            // class, which is chosen by PropertyType.
            get { return _property.Converter ?? base.Converter; }
        }

        public override object GetEditor(Type editorBaseType)
        {
            return _property.Editor ?? base.GetEditor(editorBaseType);
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override object GetValue(object component)
        {
            return _property.Value;
        }

        public override void ResetValue(object component)
        {
        }

        public override void SetValue(object component, object value)
        {
            // The new value replaces Property.Value as given, without any conversion or type
            // check.
            _property.Value = value;
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}
