/*
 * Checks a Dralelia wall's geometry against the ranges CheckField gives for each DataValueType. A
 * failing value adds a message in the current language. Each Check method takes the value and an
 * optional error list, so it can test a value without recording anything. InternalValidated runs
 * all three checks on the stored geometry and collects every failure in Errors.
 */
using System.Collections.Generic;
using Business.Dralelia.Interface;
using Business.Interfaces;
using Business.Shared.Interface;
using Business.Shared.Validation;
using Common.Enums;
using Common.Language;

namespace Business.Shared
{
    /// <summary>
    /// Validation of the geometry of a Dralelia wall: top level, buckling factor and, with an
    /// HZM combination, the HZM share.
    /// </summary>
    public class DraleliaGeometryValidatable : Validatable<IGeometry, IDraleliaScenario>
    {
        /// <summary>
        /// May be null; then the HZM share is never checked.
        /// </summary>
        private readonly ISheetPilePicker _picker;

        public DraleliaGeometryValidatable(IGeometry item, ISheetPileProvider provider, ISheetPilePicker picker)
            : base(item, provider)
        {
            _picker = picker;
        }

        public override bool InternalValidated()
        {
            // The non-short-circuit & makes every check run. If ZTop fails, Lambda and the HZM
            // share are still checked, and each failure adds its own message.
            return
                CheckZtop(Item.ZTopSheetPile, Errors) &
                CheckLambda(Item.Lambda, Errors) &
                CheckHzmAzRatio(Item.HzmAzRatio, Errors);
        }

        public bool CheckZtop(double toCheck, List<string> errors = null)
        {
            bool valid = CheckField(DataValueType.ZTop, toCheck);
            if (!valid && errors != null)
            {
                errors.Add(LanguageProvider.GetError("IncorrectZTop"));
            }
            return valid;
        }

        public bool CheckLambda(double toCheck, List<string> errors = null)
        {
            bool valid = CheckField(DataValueType.WallLambda, toCheck);
            if (!valid && errors != null)
            {
                errors.Add(LanguageProvider.GetError("WallLambdaError"));
            }
            return valid;
        }

        /// <summary>
        /// The HZM share counts only when the picker holds an HZM combination.
        /// </summary>
        public bool CheckHzmAzRatio(double toCheck, List<string> errors = null)
        {
            // With no picker, or a picker that reports no HZM, any share passes. For example, an
            // AZ-only wall with HzmAzRatio 0 is valid.
            bool valid = _picker == null || !_picker.IsHzmPresent || CheckField(DataValueType.HzmAzRatio, toCheck);
            if (!valid && errors != null)
            {
                errors.Add(LanguageProvider.GetError("HzmAzRatioError"));
            }
            return valid;
        }
    }
}
