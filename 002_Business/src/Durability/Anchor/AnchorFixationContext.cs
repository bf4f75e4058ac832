/*
 * Shared state for choosing an anchor or a bolt: the selected fixation, its front and back plates,
 * the database type, the filter, Kt and a loss of diameter. The reduced areas are recomputed from
 * the selected fixation minus LossOfDiameter on each read. Subclasses fill Anchors in Refresh,
 * passing GetFilter's pairs to the provider, and implement CopyFrom through CopyTo.
 */
using System;
using System.Collections.Generic;
using Business.Interfaces;
using Business.Durability.Interface;
using Common.Enums;
using Common.Utils;

namespace Business.Durability.Anchor
{
    public abstract class AnchorFixationContext : IAnchorFixationContext
    {
        public IFilterAnchor Filter { get; set; } = new FilterAnchor();

        public abstract IAnchorFixationContext CopyFrom();

        public IPlate FrontPlate { get; set; } = new Plate(true);

        public IPlate BackPlate { get; set; } = new Plate(true);

        public abstract IAnchorFixation AnchorFixation { get; set; }

        public DataBaseAnchorType DbType { get; set; }

        public double LossOfDiameter { get; set; }

        /// <summary>
        /// The loss is taken off the equivalent diameter before squaring. AsIni 0.001 gives an
        /// equivalent diameter ≈ 0.03568; a loss of 0.002 leaves 0.03368, so AsRed ≈ 0.000891. With
        /// no fixation it is 0.
        /// </summary>
        public double AsRed {
            get {
                if (AnchorFixation == null) return 0;
                return Math.PI * Math.Pow(DiameterRedEquivalent(), 2) / 4;
            }
        }

        /// <summary>
        /// Unlike AsRed, the loss is taken off the shaft diameter itself. Shaft 0.04 with loss
        /// 0.002 gives π × 0.038² / 4 ≈ 0.001134.
        /// </summary>
        public double AgRed
        {
            get
            {
                if (AnchorFixation == null) return 0;
                return Math.PI * Math.Pow(AnchorFixation.OptimumShaftDiameter - LossOfDiameter, 2) / 4;
            }
        }

        public double Kt { get; set; }

        private double DiameterRedEquivalent() {
            if (this.AnchorFixation == null) return 0;
            return AnchorFixation.DiameterInitialEquivalent - LossOfDiameter;    
        }


        public List<DataBaseAnchorType> AnchorTypes { get; set; }

        public List<IAnchorFixation> Anchors { get; set; }

        public abstract bool ShowTORREVANAnchors(IDurabilityScenario scenario, IAnchorage anchorage);

        public abstract void Refresh(ISheetPileProvider provider, IDurabilityScenario scenario, IAnchorage anchorage);

        /// <summary>
        /// Only the fixation is copied when it is null; every later field keeps the copy's
        /// defaults. AnchorTypes and Anchors are never copied, so the copy has no lists until it is
        /// refreshed.
        /// </summary>
        protected void CopyTo(IAnchorFixationContext res)
        {
            res.AnchorFixation = this.AnchorFixation?.CopyFrom();
            if(res.AnchorFixation == null)
                return;
            res.DbType = DbType;
            res.FrontPlate = FrontPlate.CopyFrom();
            res.BackPlate = BackPlate.CopyFrom();
            res.LossOfDiameter = LossOfDiameter;
            res.Kt = Kt;
            res.Filter = Filter.CopyFrom();     
        }

        /// <summary>
        /// A filter is added only when its switch is on and its value is not NaN; with both off the
        /// list is empty. The diameter pair always comes before the Fy pair.
        /// </summary>
        protected List<Pair<AnchorFilterType, double>> GetFilter() { 
            var result = new List<Pair<AnchorFilterType,double>>();
            if (Filter.FilterOnDiameter && !double.IsNaN(Filter.FilterDiameter)) {
                result.Add(new Pair<AnchorFilterType,double>(AnchorFilterType.Diameter,Filter.FilterDiameter));
            }

            if (Filter.FilterOnFy && !double.IsNaN(Filter.FilterFy)) {
                result.Add(new Pair<AnchorFilterType,double>(AnchorFilterType.Fy,Filter.FilterFy));
            }
            return result;
        }
    }
}
