/*
 * Holds one data series as parallel arrays, where index i of RangeDatas and DomainDatas together
 * form one point, and answers the ISeries min and max queries by scanning those arrays with LINQ.
 * The array lengths are checked once, at construction, and the arrays are never replaced
 * afterwards.
 */
using System;
using System.Linq;

namespace ChartControl.Data
{
    public class Series : ISeries
    {
        #region Properties

        public Double[] RangeDatas { get; }

        public Double[] DomainDatas { get; }

        public String[] Descriptions { get; }

        public Boolean[] Displayed { get; }

        #endregion Properties

        #region Ctor

        public Series()
        {
        }

        public Series(Double[] rangeDatas, Double[] domainDatas)
            : this(rangeDatas, domainDatas, null, null)
        {
        }

        public Series(Double[] rangeDatas, Double[] domainDatas, String[] descriptions)
            : this(rangeDatas, domainDatas, descriptions, null)
        {
        }

        /// <summary>
        /// Range and domain arrays must match in length, and descriptions must match too when
        /// given; the display flags array is stored without a length check. The arrays are kept by
        /// reference, not copied.
        /// </summary>
        public Series(Double[] rangeDatas, Double[] domainDatas, String[] descriptions, Boolean[] displayed)
        {
            if (rangeDatas.Length != domainDatas.Length)
            {
                throw new ArgumentException("xDatas and yDatas should have same Length");
            }

            if (descriptions != null && rangeDatas.Length != descriptions.Length)
            {
                throw new ArgumentException("Descriptions and datas should have same length");
            }

            RangeDatas = rangeDatas;
            DomainDatas = domainDatas;
            Descriptions = descriptions;
            Displayed = displayed;
        }
        #endregion Ctor

        #region Methods
        /// <summary>
        /// Returns 0 for an empty array, because Enumerable.Min throws on an empty sequence; for
        /// {3, -1, 7} it returns -1. The other three extremes follow the same rule.
        /// </summary>
        public double GetRangeMin()
        {
            if (RangeDatas.Length == 0)
            {
                return 0;
            }

            return RangeDatas.Min();
        }

        public double GetRangeMax()
        {
            if (RangeDatas.Length == 0)
            {
                return 0;
            }

            return RangeDatas.Max();
        }

        public double GetDomainMin()
        {

            if (DomainDatas.Length == 0)
            {
                return 0;
            }

            return DomainDatas.Min();
        }

        public double GetDomainMax()
        {

            if (DomainDatas.Length == 0)
            {
                return 0;
            }

            return DomainDatas.Max();
        }

        /// <summary>
        /// Needs RangeDatas to be set, which only the constructors that take arrays do.
        /// </summary>
        public int Count => RangeDatas.Length;
        #endregion Methods
    }
}
