/*
 * Validates an anchor tie rod's inputs for a Dralelia scenario: its wall height, angle and the ULS
 * and SLS axial reactions per unit length. InternalValidated runs the four checks, and each check
 * passes at once unless the project type is AnchorWall. A failed check can add a formatted anchor
 * error naming the field to a supplied list.
 */
using System.Collections.Generic;
using Business.Dralelia.Interface;
using Business.Interfaces;
using Common.Enums;
using Common.Language;

namespace Business.Durability.Anchor
{
    public class DraleliaAnchorTieRodValidatable : DraleliaAnchorageValidatable
    {
        public DraleliaAnchorTieRodValidatable(IAnchorage item,
            IDraleliaScenario scenario, ISheetPileProvider provider) : base(item, scenario, provider)
        {
        }

        /// <summary>
        /// The single &amp; means all four checks run even after one fails, so Errors can gather
        /// several messages. CheckFed and CheckFtSer get null and so add no message, but a failure
        /// still makes the result false.
        /// </summary>
        public override bool InternalValidated()
        {
            return CheckZ(Item.ZAnchorWall, Errors)
                   & CheckAlpha(Item.Beta, Errors)
                   & CheckFed(Item.ReactionUlsAxialPerUnitLength, null)
                   & CheckFtSer(Item.ReactionSlsAxialPerUnitLength, null);
        }

        public bool CheckZ(double toCheck, List<string> errors = null)
        {
            if (_scenario.ProjectType != DraleliaProjectType.AnchorWall)
                return true;
            // The wall height must also not be above the top of the sheet pile. For example, with
            // ZTopSheetPile at 0, a z of 0.5 fails.
            bool result = CheckField(DataValueType.Z, toCheck) &&
                          toCheck <= _scenario.AnchorWall.Geometry.ZTopSheetPile;
            if (!result && errors != null)
                errors.Add(string.Format(LanguageProvider.GetError("AnchorGlobalError"),
                    "z"));
            return result;
        }

        public bool CheckAlpha(double toCheck, List<string> errors = null)
        {
            if (_scenario.ProjectType != DraleliaProjectType.AnchorWall)
                return true;
            bool result = CheckField(DataValueType.BetaAnchor, toCheck);
            if (!result && errors != null)
                errors.Add(string.Format(LanguageProvider.GetError("AnchorGlobalError"),
                    "α"));
            return result;
        }

        public bool CheckFed(double toCheck, List<string> errors = null)
        {
            if (_scenario.ProjectType != DraleliaProjectType.AnchorWall)
                return true;
            bool result = CheckField(DataValueType.AnchorFed, toCheck);
            if (!result && errors != null)
                errors.Add(string.Format(LanguageProvider.GetError("AnchorGlobalError"),
                    "Fed"));
            return result;
        }

        public bool CheckFtSer(double toCheck, List<string> errors = null)
        {
            // ClassicalMethod calculations skip the service-force check entirely.
            if (_scenario.ProjectType != DraleliaProjectType.AnchorWall ||
                _scenario.CalculationMethod == DraleliaCalculationMethod.ClassicalMethod)
                return true;
            // The service force is checked with the AnchorFed field type. It must be positive and
            // strictly below the ULS axial reaction, unless that reaction is NaN. For example,
            // with Fed at 100, an Ftser of 100 fails and 80 passes.
            bool result = CheckField(DataValueType.AnchorFed, toCheck) &&
                          toCheck > 0 && (double.IsNaN(Item.ReactionUlsAxialPerUnitLength) ||
                                          toCheck < Item.ReactionUlsAxialPerUnitLength);
            if (!result && errors != null)
                errors.Add(string.Format(LanguageProvider.GetError("AnchorGlobalError"),
                    "Ftser"));
            return result;
        }
    }
}
