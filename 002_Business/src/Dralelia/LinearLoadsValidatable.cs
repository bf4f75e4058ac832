/*
 * Adds linear-load rules to the wall load validation: F must be in the LoadsF range, and Z may not
 * lie above the top of the sheet pile. It also overrides the alpha and Z error texts with
 * linear-load wording that names the load by its depth.
 */
using Business.Interfaces;
using Business.Shared.Interface;
using Business.Dralelia.Interface;
using System.Collections.Generic;
using Common.Enums;
using Common.Language;
using Common.Extensions;


namespace Business.Dralelia
{
    public class LinearLoadsValidatable : WallLoadsValidatable
    {
        private IDraleliaScenario _scenario;

        public LinearLoadsValidatable(ILinearLoads item, IDraleliaScenario scenario, IWall wall, ISheetPileProvider provider) 
            : base(item, wall, provider)
        {
            _scenario = scenario;
        }

        private ILinearLoads _linearLoads => Item as ILinearLoads;

        public override bool InternalValidated()
        {
            // The base checks and CheckF both run through &, so every failure is recorded.
            return base.InternalValidated()
                & CheckF(_linearLoads.F, Errors);
        }

        protected override string _alphaError => string.Format(LanguageProvider.GetError("LinearLoadsGlobalError"), "α", Item.Z.ToString("F2").ToStrDepth(_scenario.ElevationDefinition));

        protected override string _zError => string.Format(LanguageProvider.GetError("LinearLoadsZGlobalError"));

        public bool CheckF(double toCheck, List<string> errors = null)
        {
            var res = CheckField(DataValueType.LoadsF, toCheck);
            if (!res && errors != null)
                errors.Add(string.Format(LanguageProvider.GetError("LinearLoadsGlobalError"), "F", Item.Z.ToString("F2").ToStrDepth(_scenario.ElevationDefinition)));

            return res;
        }

        public override bool CheckZ(double toCheck, List<string> errors = null)
        {
            // With a pile top at 5.00, Z = 5.00 passes and Z = 5.01 fails, even though 5.01 may be
            // inside the Z range.
            var res = CheckField(DataValueType.Z, toCheck)
                && toCheck <= _wall.Geometry.ZTopSheetPile;

            if (!res && errors != null)
                errors.Add(_zError);

            return res;
        }
    }
}
