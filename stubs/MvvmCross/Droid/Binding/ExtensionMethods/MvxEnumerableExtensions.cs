// Stand-in for MvvmCross.Binding.ExtensionMethods.MvxEnumerableExtensions: Count and ElementAt of an untyped sequence
using System;
using System.Collections;

namespace MvvmCross.Binding.ExtensionMethods
{
    public static class MvxEnumerableExtensions
    {
        // A missing sequence counts as empty.
        public static int Count(this IEnumerable enumerable)
        {
            if (enumerable == null)
                return 0;
            if (enumerable is ICollection collection)
                return collection.Count;
            var count = 0;
            foreach (var item in enumerable)
                count++;
            return count;
        }

        public static object ElementAt(this IEnumerable enumerable, int position)
        {
            if (enumerable is IList list)
                return list[position];
            var index = 0;
            foreach (var item in enumerable)
            {
                if (index++ == position)
                    return item;
            }
            throw new ArgumentOutOfRangeException(nameof(position));
        }
    }
}
