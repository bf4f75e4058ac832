/*
 * Anchor fixation read from the database that adds a Kt value and keeps it when the fixation is
 * copied.
 */
using Business.Durability.Anchor;
using System;
using System.Collections.Generic;

namespace Providers.Database.Data
{
    public class DbAnchorFixation : AnchorFixation, IAnchor, IBolt
    {
        /// <summary>
        /// The copy is created as DbAnchorFixation, so casts back to it succeed. The base copy runs
        /// first, then Kt is set from this instance.
        /// </summary>
        public override IAnchorFixation CopyFrom()
        {
            DbAnchorFixation result = new DbAnchorFixation();
            base.CopyTo(result);
            result.Kt = this.Kt;
            return result;
        }
        
        #region Properties

        /// <summary>
        /// NaN means no value; comparisons with NaN are always false, so test it with double.IsNaN.
        /// </summary>
        public double Kt { get; set; } = double.NaN;

        #endregion
    }
}
