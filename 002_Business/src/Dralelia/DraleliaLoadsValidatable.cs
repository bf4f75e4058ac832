/*
 * Base validator for Dralelia loads: derived classes supply the Z check and its message text, and
 * the wall given at construction stays available to them.
 */
using System.Collections.Generic;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Business.Shared.Validation;

namespace Business.Dralelia
{
    public abstract class DraleliaLoadsValidatable : Validatable<IDraleliaLoads , IDraleliaScenario>
    {
        #region implementation IDraleliaLoadsValidatable

        protected IWall _wall;
        protected abstract string _zError { get; }
        #endregion

        #region method IValidatable
        public abstract bool CheckZ(double toCheck, List<string> errors = null);
        #endregion 

        #region constructor
        public DraleliaLoadsValidatable(IDraleliaLoads item,IWall wall , Interfaces.ISheetPileProvider provider) : base(item, provider)
        {
            _wall = wall;
        }

        /// <summary>
        /// Validation here consists only of the Z check on the item, with messages going to the
        /// shared Errors list.
        /// </summary>
        public override bool InternalValidated()
        {
            return CheckZ(Item.Z,Errors);
        }
        #endregion
    }
}
