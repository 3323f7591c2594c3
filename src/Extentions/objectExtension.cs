/*
 * Makes shallow copies of objects through reflection, and cuts a sequence into runs of consecutive
 * items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZeiterfassungSDK.Extentions
{
    public static class objectExtension
    {
        /// <summary>
        /// Creates a fresh instance through the parameterless constructor and copies every public
        /// property that can be both read and written. Values are assigned as they are, so
        /// referenced objects end up shared by both instances.
        /// </summary>
        public static TState CloneIntoNewInstance<TState>(this TState state) where TState : new()
        {
            var newStateInstance = new TState();

            foreach (var property in typeof(TState).GetProperties())
            {
                if (property.CanWrite && property.CanRead)
                {
                    var value = property.GetValue(state);
                    property.SetValue(newStateInstance, value);
                }
            }
            return newStateInstance;
        }

        public static T CloneObject<T>(this T source)
        where T : class
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            // MemberwiseClone is protected on object, so it is reached through reflection to get a
            // shallow field-by-field copy.
            var method = typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            if (method == null)
                throw new InvalidOperationException("MemberwiseClone method not found.");

            return (T)method.Invoke(source, null);
        }

        public static IEnumerable<HashSet<T>> GroupConsecutive<T>(
            this IEnumerable<T> source, Func<T, T, bool> areConsecutive)
        {
            var group = new HashSet<T>();

            using (var enumerator = source.GetEnumerator())
            {
                if (!enumerator.MoveNext()) yield break;

                group.Add(enumerator.Current);

                while (enumerator.MoveNext())
                {
                    // Each incoming item is tested against group.Last(). When the test fails, the
                    // current run is closed and the item starts a new run. Because runs are
                    // HashSets, equal items within one run collapse into a single entry.
                    if (areConsecutive(group.Last(), enumerator.Current))
                    {

                        group.Add(enumerator.Current);
                    }
                    else
                    {
                        // A copy is yielded here because group is cleared and reused for the next
                        // run; the final run needs no copy. An empty source yields no groups at
                        // all.
                        yield return new HashSet<T>(group);

                        group.Clear();
                        group.Add(enumerator.Current);
                    }
                }

                yield return group;
            }
        }
    }
}
