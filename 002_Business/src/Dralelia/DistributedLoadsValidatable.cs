/*
 * Validates a distributed wall load: the inherited WallLoadsValidatable checks run first, then q1,
 * z2 and q2 are tested against the provider's ranges. Each failure adds a localized message naming
 * the field and the load's Z in the scenario's elevation format.
 */
using System.Collections.Generic;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Business.Shared.Interface;
using Business.Interfaces;

namespace Business.Dralelia
{
    public class DistributedLoadsValidatable : WallLoadsValidatable
    {
        private readonly IDraleliaScenario _scenario;

        public DistributedLoadsValidatable(IDistributedLoads item, IDraleliaScenario scenario, IWall wall, ISheetPileProvider provider) : base(item, wall, provider)
        {
            _scenario = scenario;
        }

        private IDistributedLoads _distributedLoads 
        {
            get {return (Item as IDistributedLoads);}
        }

        public override bool InternalValidated()
        {
            // The non-short-circuit & runs every check even after one fails, so Errors gets a
            // message for each bad field, not just the first.
            return base.InternalValidated()
            & CheckQ(_distributedLoads.Q1, Errors)
            & CheckZ2(_distributedLoads.Z2, Errors)
            & CheckQ2(_distributedLoads.Q2, Errors);
        }

        protected override string _alphaError
        {
            get { return string.Format(LanguageProvider.GetError("DistributedLoadsGlobalError"), ("α"), Item.Z.ToString("F2").ToStrDepth(_scenario.ElevationDefinition)); }
        }

        protected override string _zError
        {
            get { return string.Format(LanguageProvider.GetError("DistributedLoadsZGlobalError")); }
        }

        public bool CheckQ(double toCheck, List<string> errors = null)
        {
            // Q1 and Q2 share the DistributedLoadsQ range, and only the label in the message
            // differs.
            bool valid = CheckField(Common.Enums.DataValueType.DistributedLoadsQ, toCheck);
            if (!valid && errors!=null)
                errors.Add(string.Format(LanguageProvider.GetError("DistributedLoadsGlobalError"), ("q"), Item.Z.ToString("F2").ToStrDepth(_scenario.ElevationDefinition)));
            return valid;
        }

        public bool CheckQ2(double toCheck, List<string> errors = null)
        {
            bool valid = CheckField(Common.Enums.DataValueType.DistributedLoadsQ, toCheck);
            if (!valid && errors!=null)
                errors.Add(string.Format(LanguageProvider.GetError("DistributedLoadsGlobalError"), ("q2"), Item.Z.ToString("F2").ToStrDepth(_scenario.ElevationDefinition)));
            return valid;
        }

        public bool CheckZ2(double toCheck, List<string> errors = null)
        {
            // Z2 must lie within the Z range, be at most ZTopSheetPile and be at most the load's
            // own Z. For example, with Z = 2 and ZTopSheetPile = 5, Z2 = 3 fails.
            bool valid = CheckField(Common.Enums.DataValueType.Z, toCheck)
                         && toCheck <= _wall.Geometry.ZTopSheetPile
                         && toCheck <= Item.Z;
            if (!valid && errors!=null)
                errors.Add(string.Format(LanguageProvider.GetError("DistributedLoadsGlobalError"), ("z2"), Item.Z.ToString("F2").ToStrDepth(_scenario.ElevationDefinition)));
            return valid;
        }

        public override bool CheckZ(double toCheck, List<string> errors = null)
        {
            // Replaces the base Z check: Z must be in range and at most ZTopSheetPile, and a
            // failure reports _zError, which carries no depth.
            bool valid = CheckField(Common.Enums.DataValueType.Z, toCheck) && toCheck <= _wall.Geometry.ZTopSheetPile;
            if (!valid && errors != null)
                errors.Add(_zError);
            return valid;
        }
    }
}
