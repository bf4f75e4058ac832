/*
 * Validates wall loads by adding an alpha check to the inherited load validation, with subclasses
 * supplying the alpha error text. Alpha is tested against the LoadsAlpha field rule.
 */
using System.Collections.Generic;
using Business.Dralelia.Interface;
using Business.Interfaces;
using Business.Shared.Interface;
using Common.Enums;

namespace Business.Dralelia
{
    public abstract class WallLoadsValidatable : DraleliaLoadsValidatable
    {
        public WallLoadsValidatable(IWallLoads item, IWall wall, ISheetPileProvider provider) : 
            base(item, wall, provider)
        {
        }

        private IWallLoads _soilLoads { get { return Item as IWallLoads; } }
        protected abstract string _alphaError { get; }

        public override bool InternalValidated()
        {
            // Because && short-circuits, alpha is only checked, and its error only added, once
            // base validation passes.
            return base.InternalValidated() && CheckAlpha(_soilLoads.Alpha, Errors);
        }

        public bool CheckAlpha(double toCheck, List<string> errors = null)
        {
            bool valid = CheckField(DataValueType.LoadsAlpha, toCheck, null);
            // A null list lets callers test alpha without recording a message.
            if (!valid && errors != null)
            {
                errors.Add(_alphaError);
            }

            return valid;
        }
    }
}
