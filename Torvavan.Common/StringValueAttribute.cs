/*
 * Attribute that attaches a display string to an enum field and returns it through Value. It can
 * be applied only to fields.
 */
using System;

namespace Torvavan.Common
{
    /// <summary>
    /// 枚举显示名称
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        public StringValueAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }
}
