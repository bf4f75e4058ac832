/*
 * Describes one slice of wall between a top level and a bottom level, with a soil element on each
 * side and a link to the element above it. Implementations produce results at each end of the
 * element, a resultant horizontal force and the level where it acts, and moments about a reference
 * level. Vertical load terms are split by source (left, right, external, dead weight, Chd), and
 * each Pv value has a Delta counterpart. The two sweeps run in opposite directions:
 * CalculateDownwards takes a reference level for moments, and CalculateUpwards takes the element
 * below.
 */
using Kernel.Dralelia.WallCase.ElementCalculation.Soil;
using Business.Dralelia.Interface;

namespace Kernel.Dralelia.WallCase.ElementCalculation
{
    public interface IWallElement
    {
        ISoilElement LeftSoilElement { get; set; }
        ISoilElement RightSoilElement { get; set; }
        IWallElement UpperWallElement { get; }
        
        /// <summary>
        /// This is the only way to change UpperWallElement, because that property has no setter.
        /// </summary>
        void UpdateUpperWallElement(IWallElement newUpperWallElement);
        double ResultantHorizontalForce { get; }
        double ResultantHorizontalForceLevel { get; }

        IDraleliaLevelResult BottomResultsLevel { get; set; }
        void CalculateBottomLevelResults();

        double DeltaGlobalMomentum { get; set; }
        double GlobalMomentumFromReferenceLevel { get; set; }
                
        IDraleliaLevelResult TopResultsLevel { get; set; }
        void CalculateTopLevelResults();
                     
        void CalculateDownwards(double referenceLevelForMomentsCalculation);
        void CalculateUpwards(IWallElement lowerWallElement, bool calculateBottomLevelResults);
        double EI { get; set; }
                
        double DeltaPvLeft { get; }
        double DeltaPvRight { get; }
        double DeltaPvExternal { get; }
        double PvLeft { get; }
        double PvRight { get; }
        double PvExternal { get; }
        double PvDeadWeight { get; }
        double DeltaPvDeadWeight { get; }
        double DeltaPvChd { get; }
        double PvChd { get; }

        double GetDeltaMomentOfPassiveEarthPressureFromReferenceLevel(double referenceLevel);
        void GetGlobalMomentOfAllButPassiveEarthPressureFromReferenceLevel(double referenceLevelForMomentEquilibrium);
        double GetDeltaResultantPassiveEarthPressure();
        void CalculateElementToGetGlobalHorizontalForceOfAllButPassiveEarthPressure();
        void ImposeNullValuesOnTopAndBottomResultsLevels();
    }
}
