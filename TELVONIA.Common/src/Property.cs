/*
 * Describes one row for a PropertyGrid-style display: an identifying name, an untyped value, and
 * display metadata (display name, category, description, read-only, visibility, converter and
 * editor). PropertyManager collects these and exposes them as grid properties. Visible defaults to
 * true and the text fields to empty strings; Converter and Editor stay null until assigned.
 */
using System;
using System.ComponentModel;

namespace TELVONIA.Common
{
    public class Property
    {
        private string _name;
        private object _value;
        private bool _readonly;
        private bool _visible;
        private string _category;
        private TypeConverter _converter;
        private object _editor;
        private string _displayname;
        private string _description;

        /// <summary>
        /// Keeps the value exactly as given, null included, and leaves ReadOnly false and Visible
        /// true. The empty-string assignment to _name is replaced by propertyName two lines later.
        /// </summary>
        public Property(string propertyName, object propertyValue)
        {
            _name = string.Empty;
            _visible = true;
            _category = string.Empty;
            _displayname = string.Empty;
            _description = string.Empty;
            // Store the name
            _name = propertyName;
            // Store the initial value
            _value = propertyValue;
        }

        /// <summary>
        /// Unlike the two-argument constructor, a null value is stored as an empty string. ReadOnly
        /// and Visible come from the arguments instead of the defaults.
        /// </summary>
        public Property(string propertyName, object propertyValue, bool propertyReadonly,
            bool propertyValueVisible)
        {
            _name = string.Empty;
            _visible = true;
            _category = string.Empty;
            _displayname = string.Empty;
            _description = string.Empty;
            // Store the name
            _name = propertyName;
            // Store the initial value
            if (propertyValue == null)
                _value = "";
            else
                _value = propertyValue;
            // Store readonly
            _readonly = propertyReadonly;
            // Store visible
            _visible = propertyValueVisible;
        }

        /// <summary>
        /// 属性标识名
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string DisplayName
        {
            get { return _displayname; }
            set { _displayname = value; }
        }

        /// <summary>
        /// 数据转换
        /// </summary>
        public TypeConverter Converter
        {
            get { return _converter; }
            set { _converter = value; }
        }

        /// <summary>
        /// PropertyGrid 分类名称
        /// </summary>
        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }

        /// <summary>
        /// 属性值
        /// </summary>
        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// 只读
        /// </summary>
        public bool ReadOnly
        {
            get { return _readonly; }
            set { _readonly = value; }
        }

        /// <summary>
        /// 显示在 PropertyGrid 里
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        /// <summary>
        /// 属性 Editor，一般不要赋值，会自动根据属性值获取 Editor
        /// </summary>
        public virtual object Editor
        {
            // Returns the stored field only; nothing in this class assigns it, so it is null
            // unless set or supplied by an override.
            get { return _editor; }
            set { _editor = value; }
        }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
    }
}
