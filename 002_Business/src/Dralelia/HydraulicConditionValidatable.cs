/*
 * Validates the hydraulic condition of one side of a wall. With initAll, the constructor also
 * builds a PressureValidatable for every pressure point and hands each one the condition, so it
 * can tell whether its own checks apply. Without initAll, Pressures stays null. InternalValidated
 * checks only Zw and does not run those pressure validators.
 */
using Business.Interfaces;
using Business.Shared.Interface;
using Business.Dralelia.Interface;
using System.Collections.Generic;
using Common.Enums;
using Common.Language;


namespace Business.Dralelia
{
    public class HydraulicConditionValidatable : Business.Shared.Validation.Validatable<IHydraulicCondition, IDraleliaScenario>
    {
        private IDraleliaScenario _scenario;
        private IWall _wall;
        private SideType _side;

        public List<PressureValidatable> Pressures { get; private set; }

        public HydraulicConditionValidatable(IHydraulicCondition item, IDraleliaScenario scenario, IWall wall, SideType side, ISheetPileProvider provider, bool initAll)
            : base(item, provider)
        {
            _scenario = scenario;
            _wall = wall;
            _side = side;

            if (initAll)
            {
                Pressures = new List<PressureValidatable>();
                foreach (var p in Item.Pressures)
                    Pressures.Add(new PressureValidatable(p, scenario, wall, Item, side, provider));
            }
        }

        public override bool InternalValidated()
        {
            return CheckZw(Item.Zw, Errors);
        }

        public bool CheckZw(double toCheck, List<string> errors = null)
        {
            // Zw is required only for the Phreatic condition type.
            if (Item.Condition != HydraulicConditionType.Phreatic)
                return true;

            // On failure, one message is added, formatted with the localized text looked up by the
            // side's enum name.
            var res = CheckField(DataValueType.Z, toCheck);
            if (!res && errors != null)
                errors.Add(string.Format(LanguageProvider.GetError("HydraulicConditionGlobalError"), LanguageProvider.Get(_side.ToString())));

            return res;
        }
    }
}
