using System.Collections.Generic;
using Business.Shared.Interface;

namespace Business.Shared
{
    /// <summary>
    /// Steel grade types are the same kind when their Type is the same.
    /// </summary>
    public class SteelGradeTypeEqualityComparer : IEqualityComparer<ISteelGradeType>
    {
        public bool Equals(ISteelGradeType x, ISteelGradeType y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x == null || y == null)
                return false;
            return x.Type == y.Type;
        }

        public int GetHashCode(ISteelGradeType obj)
        {
            return obj == null ? 0 : obj.Type.GetHashCode();
        }
    }
}
