/*
 * Holds Property items in a CollectionBase and implements ICustomTypeDescriptor, so a
 * PropertyGrid-style consumer sees each stored Property as one property of this object. Each one
 * is wrapped in a CustomPropertyDescriptor by the attribute-taking GetProperties overload. The
 * other descriptor members pass the question to TypeDescriptor for the class itself. Add keeps
 * names unique, and the private indexer gives typed access for building descriptors.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using TELVONIA.Common;

namespace TELVONIA.Common
{
    /// <summary>
    /// 属性列表
    /// </summary>
    public class PropertyManager : CollectionBase, ICustomTypeDescriptor
    {
        /// <summary>
        /// 向属性集合添加属性
        /// </summary>
        /// <param name="value">集合成员</param>
        public void Add(Property value)
        {
            // Null is ignored. When an item with the same Name already exists, the new one is
            // dropped and the existing one kept. Otherwise the new item goes last: with A,B
            // stored, Add(B2) leaves A,B and Add(C) gives A,B,C. The list is rebuilt by copy,
            // clear and re-add, which keeps the order.
            int index = -1;
            if (value != null)
            {
                if (List.Count > 0)
                {
                    IList<Property> obj = new List<Property>();

                    for (int i = 0; i < List.Count; i++)
                    {
                        Property item = List[i] as Property;
                        if (value.Name == item.Name)
                        {
                            index = i;
                        }
                        obj.Add(item);
                    }
                    if (index == -1)
                    {
                        obj.Add(value);
                    }
                    List.Clear();

                    foreach (Property p in obj)
                    {
                        List.Add(p);
                    }
                }
                else
                {
                    List.Add(value);
                }
            }
        }

        /// <summary>
        /// Private typed view over the untyped list; it throws InvalidCastException if a stored
        /// entry is not a Property.
        /// </summary>
        private Property this[int index]
        {
            get { return (Property)List[index]; }
            set { List[index] = value; }
        }

        #region ICustomTypeDescriptor 成员

        /// <summary>
        /// 获取属性集合
        /// </summary>
        /// <returns></returns>
        public AttributeCollection GetAttributes()
        {
            // Passing true tells TypeDescriptor to ignore this object's ICustomTypeDescriptor
            // implementation and read the class metadata directly. Without it, the call would come
            // back into this method and recurse.
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// 获取类名
        /// </summary>
        /// <returns></returns>
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// 获取组件名
        /// </summary>
        /// <returns></returns>
        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// 获取类型转换器
        /// </summary>
        /// <returns></returns>
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// 获取默认事件
        /// </summary>
        /// <returns></returns>
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// 获取默认属性
        /// </summary>
        /// <returns></returns>
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// Editor
        /// </summary>
        /// <param name="editorBaseType"></param>
        /// <returns></returns>
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// 获取事件集合
        /// </summary>
        /// <returns></returns>
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// 获取事件集合
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// 获取属性集合
        /// </summary>
        /// <returns></returns>
        public PropertyDescriptorCollection GetProperties()
        {
            // Returns the class's own public properties such as Count and Capacity, not the stored
            // items. Only the overload taking attributes maps the items.
            return TypeDescriptor.GetProperties(this, true);
        }

        /// <summary>
        /// 获取属性集合
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // One descriptor per stored item, in list order, each given the caller's attribute
            // filter; an empty collection yields an empty result.
            PropertyDescriptor[] newProps = new PropertyDescriptor[this.Count];
            for (int i = 0; i < Count; i++)
            {
                Property prop = this[i];
                newProps[i] = new CustomPropertyDescriptor(ref prop, attributes);
            }
            return new PropertyDescriptorCollection(newProps);
        }

        /// <summary>
        /// 获取属性所有者
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public object GetPropertyOwner(PropertyDescriptor property)
        {
            // Every descriptor is owned by this manager, so value reads and writes are routed
            // through it.
            return this;
        }

        /// <summary>
        /// 移除指定成员
        /// </summary>
        /// <param name="value"></param>
        public void Remove(Property value)
        {
            // Matching uses Equals, which Property leaves as reference identity, so another
            // instance with the same Name does not match. CollectionBase throws ArgumentException
            // when the item is not in a non-empty list.
            if (value != null && List.Count > 0)
            {
                List.Remove(value);
            }
        }
        #endregion
    }
}
