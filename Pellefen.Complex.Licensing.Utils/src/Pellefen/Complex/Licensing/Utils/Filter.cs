/*
 * Filters a sequence by reading one public instance property of each element through reflection
 * and passing its value, with the filter text, to a comparer the caller supplies. A blank or
 * whitespace filter returns the sequence unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Pellefen.Complex.Licensing.Utils {
    public static class Filter {
        public static IEnumerable<T>
            FilteredByProperty<T>(IEnumerable<T> collection, string propertyName, string filter,
                Func<object, object, bool> Comparer) {
            if (collection == null) {
                throw new ArgumentNullException(nameof(collection));
            }


            // IsNullOrWhiteSpace alone already covers the empty and null cases.
            if (string.IsNullOrEmpty(filter) || string.IsNullOrWhiteSpace(filter)) {
                return collection;
            }

            var propertyInfo = typeof(T).GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);

            if (propertyInfo == null) {
                throw new ArgumentException("'" + propertyName + "'" + " is not a property of " + typeof(T).Name + ".");
            }

            // The argument checks above run at call time, but Where is deferred, so property
            // reads, comparer calls and any exceptions they throw happen only when the result is
            // enumerated.
            return collection.Where(x => FilterByPropertyValue(x, propertyInfo, filter, Comparer));
        }

        private static bool FilterByPropertyValue<T>(T obj, PropertyInfo propertyInfo, string filter,
            Func<object, object, bool> Comparer) {
            var propertyValue = propertyInfo.GetValue(obj, null);
            // Elements whose property is null are dropped without calling the comparer.
            return propertyValue != null
                   && Comparer(propertyValue, filter);
        }
    }
}
