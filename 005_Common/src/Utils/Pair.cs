/*
 * An immutable pair with value equality. Equals compares both members with their default
 * comparers, and GetHashCode mixes the same members, so equal pairs hash alike and work as
 * dictionary keys.
 */
using System.Collections.Generic;

namespace Common.Utils
{
    public class Pair<T1, T2>
    {
        public T1 First { get; private set; }
        public T2 Second { get; private set; }

        public Pair(T1 first, T2 second)
        {
            First = first;
            Second = second;
        }

        public override bool Equals(object obj)
        {
            // If parameter is null, return false
            Pair<T1, T2> p = obj as Pair<T1, T2>;
            // The as cast also gives null for a pair with different type arguments, so such pairs
            // never compare equal.
            if ((object)p == null)
            {
                return false;
            }

            // Return true if the fields match
            return EqualityComparer<T1>.Default.Equals(First, p.First) && EqualityComparer<T2>.Default.Equals(Second, p.Second);
        }

        public override int GetHashCode()
        {
            var hashCode = 43270662;
            hashCode = hashCode * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(First);
            hashCode = hashCode * -1521134295 + EqualityComparer<T2>.Default.GetHashCode(Second);
            return hashCode;
        }
    }
}
