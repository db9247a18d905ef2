using System.Collections.Generic;

namespace VelteVio.Extensions
{
    /// <summary>
    /// Reads property dictionaries such as those of Room and User.
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Copies the value under key into field when it is of the field's type. An absent key or a
        /// value of another type leaves the field unchanged; a null value is taken only when
        /// acceptNull is true.
        /// </summary>
        public static void Read<T>(this IDictionary<string, object> properties, string key, ref T field, bool acceptNull = false)
        {
            object value;
            if (!properties.TryGetValue(key, out value))
                return;

            if (value is T)
                field = (T)value;
            else if (value == null && acceptNull)
                field = default(T);
        }
    }
}
