/*
 * Helpers that check a sequence for duplicates and drain enumerators into lazy sequences or eager
 * lists.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CaltaRia.Extensions
{
    public static class CollectionExtensions
    {
        public static bool AllUnique<T>(this IEnumerable<T> collection)
        {
            collection.ThrowIfNull(nameof(collection));

            // Enumerates the collection twice and compares the counts under default equality; for
            // example {1, 2, 2} gives 3 against 2, so the result is false.
            return collection.Count() == collection.Distinct().Count();
        }

        public static IEnumerable<T> ToIEnumerable<T>(this IEnumerator<T> enumerator)
        {
            // Because this method is an iterator, the check runs only when enumeration begins, not
            // when the method is called.
            enumerator.ThrowIfNull(nameof(enumerator));

            while (enumerator.MoveNext()) yield return enumerator.Current;
        }

        public static IEnumerable<T> ToIEnumerable<T>(this IEnumerator enumerator) where T : class
        {
            enumerator.ThrowIfNull(nameof(enumerator));

            while (enumerator.MoveNext()) yield return enumerator.Current as T;
        }

        public static List<T> SaveRest<T>(this IEnumerator enumerator) where T : class
        {
            enumerator.ThrowIfNull(nameof(enumerator));

            List<T> list = new List<T>();

            while (enumerator.MoveNext()) list.Add(enumerator.Current as T);
            return list;
        }
    }
}
