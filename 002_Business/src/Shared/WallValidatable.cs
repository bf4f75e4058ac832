using System.Collections.Generic;
using Business.Interfaces;
using Business.Shared.Interface;
using Business.Shared.Validation;
using Common.Language;

namespace Business.Shared
{
    /// <summary>
    /// Validation of a wall shared by both modules: a sheet pile must be chosen; the beta factors
    /// and the geometry are validated as children when the module sets them.
    /// </summary>
    public abstract class WallValidatable<TScenario> : Validatable<IWall, TScenario>
        where TScenario : IScenario
    {
        protected WallValidatable(IWall item, ISheetPileProvider provider)
            : base(item, provider)
        {
        }

        public BetaFactorsValidatable<TScenario> BetaFactors { get; protected set; }

        public IValidatable Geometry { get; protected set; }

        public override bool InternalValidated()
        {
            return CheckSheetPile(Errors);
        }

        public bool CheckSheetPile(List<string> errors = null)
        {
            bool valid = Item.MainPicker?.SheetSection != null;
            if (!valid && errors != null)
            {
                errors.Add(LanguageProvider.GetError("NoSelectionOnSheetPile"));
            }
            return valid;
        }
    }
}
