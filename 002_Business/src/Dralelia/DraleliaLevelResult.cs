/*
 * Stores the computed values of one level of a wall on top of the members inherited from Loads,
 * and clones them through CopyFromResult. The clone is built by letting Loads fill its own members
 * first and then assigning each member declared here, so a change to the clone does not reach the
 * original result.
 */
using System.Collections.Generic;
using Business.Dralelia.Interface;
using Business.Shared;

namespace Business.Dralelia
{
    public class DraleliaLevelResult : Loads, IDraleliaLevelResult
    {
        /// <summary>
        /// FillProperties copies the base members before the members declared here are assigned.
        /// DifferentialVerticalPressure is assigned along with the other members declared here.
        /// </summary>
        public IDraleliaLevelResult CopyFromResult()
        {
            // Created with the parameterless constructor, so any member not assigned below keeps
            // its default value in the clone.
            DraleliaLevelResult newResult = new DraleliaLevelResult();
            FillProperties(newResult);
            // E is not declared in this class; it is reached through the base type and assigned
            // explicitly here.
            newResult.E = E;
            newResult.Rotation = Rotation;
            newResult.TotalPressure = TotalPressure;
            newResult.PassiveEarthPressure = PassiveEarthPressure;
            newResult.ActiveEarthPressure = ActiveEarthPressure;
            newResult.LeftWaterPressure = LeftWaterPressure;
            newResult.RightWaterPressure = RightWaterPressure;
            newResult.WaveLoad = WaveLoad;
            // ConvertAll with an identity lambda builds a new list holding the same numbers, so
            // adding or removing loads on the clone leaves the original list intact; a null list
            // stays null instead of throwing.
            newResult.BoussinesqLoads = BoussinesqLoads?.ConvertAll(x => x);
            newResult.DifferentialWaterPressure = DifferentialWaterPressure;
            newResult.DifferentialHorizontalPressure = DifferentialHorizontalPressure;
            newResult.DifferentialVerticalPressure = DifferentialVerticalPressure;
            newResult.GlobalMomentumAtBottomLevel = GlobalMomentumAtBottomLevel;
            newResult.ExternalHorizontalLinearForce = ExternalHorizontalLinearForce;
            newResult.ExternalVerticalLinearForce = ExternalVerticalLinearForce;
            newResult.ExternalHorizontalDistributedStress = ExternalHorizontalDistributedStress;
            newResult.ExternalVerticalDistributedStress = ExternalVerticalDistributedStress;
            newResult.DeadWeightDistributedVerticalStress = DeadWeightDistributedVerticalStress;
            newResult.CounterPassiveReactionHorizontalDistributedStress = CounterPassiveReactionHorizontalDistributedStress;
            newResult.CounterPassiveReactionVerticalDistributedStress = CounterPassiveReactionVerticalDistributedStress;
            newResult.ExternalLinearMoment = ExternalLinearMoment;
            return newResult;
        }

        public double Rotation { get; set; }

        public double TotalPressure { get; set; }

        public double PassiveEarthPressure { get; set; }

        public double ActiveEarthPressure { get; set; }

        public double LeftWaterPressure { get; set; }

        public double RightWaterPressure { get; set; }

        public double WaveLoad { get; set; }

        /// <summary>
        /// Can be null; CopyFromResult keeps null as null, so any reader has to allow for it.
        /// </summary>
        public List<double> BoussinesqLoads { get; set; }

        public double DifferentialHorizontalPressure { get; set; }

        public double DifferentialVerticalPressure { get; set; }

        public double DifferentialWaterPressure { get; set; }

        public double ExternalHorizontalLinearForce { get; set; }

        public double ExternalVerticalLinearForce { get; set; }

        public double DeadWeightDistributedVerticalStress { get; set; }

        public double ExternalVerticalDistributedStress { get; set; }
        public double ExternalHorizontalDistributedStress { get; set; }        
        public double ExternalLinearMoment { get; set; }
        /// <summary>
        /// Like the other doubles here, it is 0 in a new instance and is copied by value in
        /// CopyFromResult.
        /// </summary>
        public double GlobalMomentumAtBottomLevel { get; set; }


        public double CounterPassiveReactionHorizontalDistributedStress { get; set; }
        public double CounterPassiveReactionVerticalDistributedStress { get; set; }
    }
}
