/*
 * Holds the diameter and Fy filter settings, each as an on/off switch with a value. CopyFrom
 * returns a separate instance with the same four values.
 */
using Common.Enums;

namespace Business.Durability.Anchor
{
    public class FilterAnchor : IFilterAnchor
    {
        public IFilterAnchor CopyFrom() {
            return new FilterAnchor() { 
              FilterOnDiameter = this.FilterOnDiameter,
              FilterDiameter = this.FilterDiameter,
              FilterOnFy = this.FilterOnFy,
              FilterFy = this.FilterFy
            };
        }

        public bool FilterOnDiameter
        {
            get;
            set;
        }
        /// <summary>
        /// Defaults to 0, not NaN, so switching the diameter filter on without setting a value
        /// makes GetFilter add a diameter filter of 0.
        /// </summary>
        public double FilterDiameter
        {
            get;
            set;
        }
        public bool FilterOnFy
        {
            get;
            set;
        }
        public double FilterFy
        {
            get;
            set;
        }
    }
}
