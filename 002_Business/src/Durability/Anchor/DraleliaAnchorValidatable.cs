/*
 * Validates the anchor data of an anchored-wall scenario. InternalValidated runs four field checks
 * on the item, and each failing check adds a localized error naming its field to the shared Errors
 * list. Each check returns true for any other project type. Range checks go through the inherited
 * CheckField. z1 must also not lie above the head wall's top sheet-pile level, and both lengths
 * reject zero.
 */
using System.Collections.Generic;
using Business.Interfaces;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Language;

namespace Business.Durability.Anchor
{
    /// <summary>
    /// Class DraleliaAnchorValidatable
    /// </summary>
    public class DraleliaAnchorValidatable : DraleliaAnchorageValidatable
    {
        public DraleliaAnchorValidatable(IAnchorage item, IDraleliaScenario scenario, ISheetPileProvider provider) : base(item, scenario, provider)
        {
        }

        public override bool InternalValidated()
        {
            // Uses the non-short-circuiting & so every check runs and each failing field reports
            // its error, even after an earlier check has failed.
            return CheckZ1(Item.ZHeadWall, Errors) & CheckAlpha(Item.Beta, Errors) &
                   CheckLFree(Item.LFree, Errors) & CheckLEmbedded(Item.LEmbedded, Errors);
        }

        public bool CheckZ1(double toCheck, List<string> errors = null)
        {
            // Only AnchoredWall projects are checked here; any other project type passes, so this
            // never blocks a tie rod scenario.
            if (_scenario.ProjectType != DraleliaProjectType.AnchoredWall)
                return true;

            // Example: with the head wall's top sheet pile at 2.0, z1 = 2.5 fails even if it lies
            // inside the Z range.
            var check = CheckField(DataValueType.Z, toCheck) && toCheck <= _scenario.HeadWall.Geometry.ZTopSheetPile;
            // Errors are collected only when a list is passed. Called alone, the method just
            // returns the result.
            if (!check && errors != null)
            {
                errors.Add(string.Format(LanguageProvider.GetError("AnchorGlobalError"), "z1"));
            }
            return check;
        }

        public bool CheckAlpha(double toCheck, List<string> errors = null)
        {
            if (_scenario.ProjectType != DraleliaProjectType.AnchoredWall)
                return true;

            var check = CheckField(DataValueType.BetaAnchor, toCheck);
            if (!check && errors != null)
            {
                errors.Add(string.Format(LanguageProvider.GetError("AnchorGlobalError"), "α"));
            }
            return check;
        }

        public bool CheckLFree(double toCheck, List<string> errors = null)
        {
            if (_scenario.ProjectType != DraleliaProjectType.AnchoredWall)
                return true;

            var check = CheckField(DataValueType.AnchorLFree, toCheck);
            // Zero is rejected even when CheckField accepts it, so the free length must be
            // nonzero.
            if (toCheck == 0) check = false;
            if (!check && errors != null)
            {
                errors.Add(string.Format(LanguageProvider.GetError("AnchorGlobalError"), "L " + LanguageProvider.Get("Free")));
            }
            return check;
        }

        public bool CheckLEmbedded(double toCheck, List<string> errors = null)
        {
            if (_scenario.ProjectType != DraleliaProjectType.AnchoredWall)
                return true;

            var check = CheckField(DataValueType.AnchorLEmbedded, toCheck);
            // As with the free length, an embedded length of exactly zero fails regardless of its
            // range.
            if (toCheck == 0) check = false;
            if (!check && errors != null)
            {
                errors.Add(string.Format(LanguageProvider.GetError("AnchorGlobalError"), "L " + LanguageProvider.Get("Embedded")));
            }
            return check;
        }
    }
}
