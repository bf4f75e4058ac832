/*
 * Base data for an anchor or a bolt: strengths, diameters, a stressed area and geometry values.
 * Two areas are computed from those values. Subclasses implement CopyFrom by creating their own
 * type and filling it through CopyTo.
 */
using System;
using Common.Enums;

namespace Business.Durability.Anchor
{
    public abstract class AnchorFixation : IAnchorFixation {
        public abstract IAnchorFixation CopyFrom();

        public string Name { get; set; }
        public double Fy { get; set; }
        public double Fua { get; set; }
        public double UpsetThreadDiameter { get; set; }
        public double OptimumShaftDiameter { get; set; }
        public double AsIni { get; set; }
        
        /// <summary>
        /// Gross area of the shaft circle. A shaft diameter of 0.04 gives π × 0.0016 / 4 ≈
        /// 0.001257.
        /// </summary>
        public double AgIni {
            get {
                return Math.PI * Math.Pow(OptimumShaftDiameter, 2) / 4;
            }
        }

        /// <summary>
        /// Inverse of the circle area: the diameter whose circle has area AsIni.
        /// AnchorFixationContext subtracts the loss of diameter from it.
        /// </summary>
        public double DiameterInitialEquivalent { 
            get { 
                return Math.Sqrt(4 * AsIni / Math.PI); 
            } 
        }
        
        public double DistA { get; set; }
        public AnchorType AnchorType { get; set; }
        public double Tolerance { get; set; }
        public double C { get; set; }
        public double E { get; set; }



        /// <summary>
        /// Copies every settable property. AgIni and DiameterInitialEquivalent need no copy because
        /// they are recomputed from the copied inputs.
        /// </summary>
        protected void CopyTo(IAnchorFixation res) {
            res.Fy = this.Fy;
            res.Fua = this.Fua;
            res.OptimumShaftDiameter = this.OptimumShaftDiameter;
            res.UpsetThreadDiameter = this.UpsetThreadDiameter;
            res.AsIni = this.AsIni;
            res.DistA = this.DistA;
            res.Name = this.Name;
            res.AnchorType = this.AnchorType;
            res.Tolerance = this.Tolerance;
            res.C = this.C;
            res.E = E;
        }
    }
}
