/*
 * Defines a swivel with a steel grade and five dimensions, and a Swivel whose Refresh chooses the
 * provider list to use. The plate grade list applies on a non-anchor wall when the method is not
 * EC35, or on a Z pile in one of the four Case75 cases. In every other case the swivel list
 * applies, limited by the plate grade's MaxFy. The chosen grade then follows the same
 * keep-or-first rule as Plate.
 */
using System;
using System.Collections.Generic;
using Common.Enums;
using Business.Shared.Interface;
using Business.Interfaces;
using Business.Durability.Interface;

namespace Business.Durability.Anchor
{
    public interface ISwivel
    {
        ISwivel CopyFrom();

        IPlateSteelGrade SteelGrade { get; set; }
        
        double Fy { get; }

        double Bsp { get; set; }

        double Hsp { get; set; }

        double Tsp { get; set; }

        double Dsp { get; set; }

        double Wsp { get; set; }

        List<IPlateSteelGrade> SteelGrades { get; }

        void Refresh(ISheetPileProvider provider, IDurabilityScenario scenario,
                            IWall wall, bool isAnchorWall, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorContext, IPlate plate);
    }

    public class Swivel : ISwivel
    {
        public IPlateSteelGrade SteelGrade { get; set; } = new PlateSteelGrade();

        public Swivel()
        {
        }

        public ISwivel CopyFrom()
        {
            // SteelGrade is shared by reference, and SteelGrades stays null on the copy until
            // Refresh.
            return new Swivel()
            {
                Bsp = this.Bsp,
                Hsp = this.Hsp,
                Tsp = this.Tsp,
                Dsp = this.Dsp,
                Wsp = this.Wsp,
                SteelGrade = this.SteelGrade,
            };
        }

        public double Fy
        {
            get
            {
                // Returns NaN with no grade, unlike Plate.Fy, which returns 0; NaN carries through
                // any later arithmetic.
                if (this.SteelGrade == null)
                    return Double.NaN;
                return this.SteelGrade.GetFy(this.Tsp);
            }
        }

        public double Bsp { get; set; }

        public double Hsp { get; set; }

        public double Tsp { get; set; }

        public double Dsp { get; set; }

        public double Wsp { get; set; }

        public List<IPlateSteelGrade> SteelGrades { get; private set; }

        public void Refresh(ISheetPileProvider provider, IDurabilityScenario scenario,
                            IWall wall, bool isAnchorWall, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorContext, IPlate plate)
        {
            // The scenario must be non-null. wall.MainPicker is read unless the first clause is
            // true, and EurocodeCase only for a Z pile. Example: isAnchorWall false with Eccentric
            // gives the plate list. An anchor wall with EC35, a Z section and Case75b_Swivel also
            // gives it. An anchor wall with EC35 and a non-Z section gives the swivel list.
            if ((!isAnchorWall && scenario.AnchorCalculationMethod != AnchorCalculationMethod.EC35)
                || (wall.MainPicker.SheetSection != null && wall.MainPicker.SheetSection.Type == SheetPileType.ZPile
                    && (wallAnchorParameters.EurocodeCase.Case == EnumEurocodeAnchoringCase.Case75a
                        || wallAnchorParameters.EurocodeCase.Case == EnumEurocodeAnchoringCase.Case75a_Swivel
                        || wallAnchorParameters.EurocodeCase.Case == EnumEurocodeAnchoringCase.Case75b
                        || wallAnchorParameters.EurocodeCase.Case == EnumEurocodeAnchoringCase.Case75b_Swivel)))
            {
                this.SteelGrades = provider.GetPlateSteelGradeList(anchorContext?.AnchorFixation?.AnchorType == AnchorType.TORREVAN);
            }
            else
            {
                // When the plate or its grade is null, -1 is passed as MaxFy.
                this.SteelGrades = provider.GetSwivelSteelGradeList(anchorContext?.AnchorFixation?.AnchorType == AnchorType.TORREVAN, plate?.SteelGrade == null ? -1d : plate.SteelGrade.MaxFy);
            }
            if (this.SteelGrades != null)
            {
                if (this.SteelGrades.Count > 0)
                {
                    // Keeps the grade only if the new list holds that exact reference, else takes
                    // the first entry.
                    if (this.SteelGrade == null || !this.SteelGrades.Exists(x => x == this.SteelGrade))
                        this.SteelGrade = this.SteelGrades[0];
                }
            }
        }
    }
}
