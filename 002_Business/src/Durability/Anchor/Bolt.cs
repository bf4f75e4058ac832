/*
 * Bolt adds no data to AnchorFixation; CopyFrom makes a new Bolt filled through the base CopyTo.
 */
using System;
using System.Collections.Generic;
using Common.Enums;

namespace Business.Durability.Anchor {
    public class Bolt : AnchorFixation, IBolt {
        public override IAnchorFixation CopyFrom() {
            var result = new Bolt();
            base.CopyTo(result);
            return result;
        }
    }
}
