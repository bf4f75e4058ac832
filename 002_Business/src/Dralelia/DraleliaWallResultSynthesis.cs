/*
 * Holds the summary figures of one wall's results, with CopyFrom returning a member-by-member
 * copy.
 */
using System;
using Business.Dralelia.Interface;

namespace Business.Dralelia
{
    public class DraleliaWallResultSynthesis : IDraleliaWallResultSynthesis
    {
        public IDraleliaWallResultSynthesis CopyFrom()
        {
            return new DraleliaWallResultSynthesis()
            {
                LSSPMin = LSSPMin,Mass = Mass,FAnchorMax = FAnchorMax,
                MMax = MMax,VMax = VMax,NMax = NMax,IsVertOk = IsVertOk,IsKranzOk = IsKranzOk,HasError = HasError
            };
        }

        public double LSSPMin { get; set; }
        /// <summary>
        /// Rounds up to the next tenth: 12.31 gives 12.4 and -12.35 gives -12.3, since Math.Ceiling
        /// rounds toward positive infinity. Computed on each read, so it follows LSSPMin.
        /// </summary>
        public double RoundedLSSPMin { get { return Math.Ceiling(LSSPMin * 10) / 10; } }
        public double Mass { get; set; }
        public double FAnchorMax { get; set; }

        public double MMax { get; set; }
        public double VMax { get; set; }
        public double NMax { get; set; }
        public bool IsVertOk { get; set; }
        public bool IsKranzOk { get; set; }
        public bool HasError { get; set; }

    }
}
