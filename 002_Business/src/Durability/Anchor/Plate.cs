/*
 * Defines plate geometry and a Plate that holds a nut, a swivel, a steel grade and a nested
 * suggested plate. Refresh asks the provider for the grade list that matches whether the anchor is
 * TORREVAN. It keeps the current grade only when that list holds the same reference, and otherwise
 * takes the first entry. It then refreshes the swivel with this plate, so the swivel's list can
 * depend on the plate grade's MaxFy. Fy is read from the chosen grade at Ta.
 */
using System.Collections.Generic;
using Common.Enums;
using Business.Shared.Interface;
using Business.Interfaces;
using Business.Durability.Interface;

namespace Business.Durability.Anchor
{
    public enum EnumCasePlate
    {
        A,
        B,
        C,
        D,
        E,
        F,
    }

    public interface IPlate
    {
        IPlate CopyFrom();

        IPlate SuggestedPlate { get; set; }
        IPlateSteelGrade SteelGrade { get; set; }

        double Fy { get; }
        double Ba { get; set; }
        double Ha { get; set; }
        double Da { get; set; }

        INut Nut { get; set; }
        ISwivel Swivel { get; set; }

        double Ta { get; set; }

        double D { get; set; }
        
        double DPrime { get; set; }

        double LengthTolerance { get; set; }
        
        double E { get; set; }

        void Refresh(ISheetPileProvider provider, IDurabilityScenario scenario,
                        IWall wall, bool isAnchorWall, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorContext);
        List<IPlateSteelGrade> SteelGrades { get; }
    }

    public class Plate : IPlate
    {
        public IPlateSteelGrade SteelGrade { get; set; } = new PlateSteelGrade();

        public INut Nut { get; set; } = new Nut();
        public ISwivel Swivel { get; set; } = new Swivel();

        public double LengthTolerance { get; set; } = 0.01d;

        /// <summary>
        /// The nested plate is built with false, which stops recursion after one level: new Plate()
        /// has a SuggestedPlate whose own SuggestedPlate is null.
        /// </summary>
        public Plate(bool initSuggested = true)
        {
            if (initSuggested)
            {
                SuggestedPlate = new Plate(false);
            }
        }

        public IPlate CopyFrom()
        {
            // Nut and Swivel are copied through their own CopyFrom, but SteelGrade keeps the same
            // reference, so it can still match an entry in SteelGrades. SteelGrades itself is not
            // copied and stays null on the copy until Refresh runs.
            var c = new Plate(true)
            {
                Ba = this.Ba,
                Ha = this.Ha,
                Ta = this.Ta,
                D = this.D,
                E = this.E,
                Da = this.Da,
                DPrime = this.DPrime,
                SteelGrade = this.SteelGrade,
                LengthTolerance = this.LengthTolerance,
                Nut = this.Nut.CopyFrom(),
                Swivel = this.Swivel.CopyFrom(),
            };

            // When the source has no suggested plate, the copy keeps the empty one made by new
            // Plate(true) instead of holding null.
            if (this.SuggestedPlate != null)
                c.SuggestedPlate = this.SuggestedPlate.CopyFrom();
            return c;
        }

        public IPlate SuggestedPlate { get; set; }

        public double Fy
        {
            get
            {
                // With no grade, Fy is 0, whereas Swivel.Fy returns NaN.
                if (this.SteelGrade == null)
                    return 0d;
                return this.SteelGrade.GetFy(this.Ta);
            }
        }

        public double Ba { get; set; }

        public double Ha { get; set; }

        public double Ta { get; set; }

        public double D { get; set; }

        public double Da { get; set; }

        public double DPrime { get; set; }

        public List<IPlateSteelGrade> SteelGrades { get; private set; }

        public double E { get; set; }

        public void Refresh(ISheetPileProvider provider, IDurabilityScenario scenario,
                            IWall wall, bool isAnchorWall, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorContext)
        {
            // The argument is true only when the context and the fixation are both non-null and
            // the AnchorType is TORREVAN.
            this.SteelGrades = provider.GetPlateSteelGradeList(anchorContext?.AnchorFixation?.AnchorType == AnchorType.TORREVAN);
            if (this.SteelGrades != null)
            {
                if (this.SteelGrades.Count > 0)
                {
                    // The == here compares references. A grade that is equal in value but comes
                    // from an earlier list is replaced by the first entry. A null or empty list
                    // leaves SteelGrade unchanged.
                    if (this.SteelGrade == null || !this.SteelGrades.Exists(x => x == this.SteelGrade))
                        this.SteelGrade = this.SteelGrades[0];
                }
            }

            // This must run after the plate grade is settled, because Swivel.Refresh reads
            // plate.SteelGrade.MaxFy to limit its own list.
            this.Swivel.Refresh(provider, scenario, wall, isAnchorWall, wallAnchorParameters, anchorContext, this);
        }
    }
}
