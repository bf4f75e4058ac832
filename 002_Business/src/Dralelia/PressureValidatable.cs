/*
 * Validates one pressure point of a hydraulic condition on one side of a wall. Both checks pass
 * unless the owning condition is HydrogeologicalCondition. In that case Z must be in the Z range
 * and U in the PressureU range. The condition is read through the stored reference at each check,
 * so its current Condition decides.
 */
using System.Collections.Generic;
using Business.Interfaces;

using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Language;
using Common.Extensions;

namespace Business.Dralelia
{
    public class PressureValidatable : Business.Shared.Validation.Validatable<IPressure, IDraleliaScenario>
    {

        private SideType _side;
        private IHydraulicCondition _condition;
        private IWall _wall;
        IDraleliaScenario _scenario;

        public PressureValidatable(IPressure item, IDraleliaScenario scenario, IWall wall, IHydraulicCondition condition, SideType side, ISheetPileProvider provider)
            : base(item, provider)
        {
            _condition = condition;
            _wall = wall;
            _side = side;
            _scenario = scenario;
        }

        public override bool InternalValidated()
        {
            // & runs both checks, so a bad Z and a bad U each add a message.
            return CheckZ(Item.Z, Errors)
                & CheckU(Item.U, Errors);
        }

        public bool CheckZ(double toCheck, List<string> errors = null)
        {
            // Pressure points are used only under HydrogeologicalCondition, so other conditions pass.
            if (_condition.Condition != HydraulicConditionType.HydrogeologicalCondition)
                return true;

            var res = CheckField(DataValueType.Z, toCheck);

            if (!res && errors != null)
                errors.Add(string.Format(LanguageProvider.GetError("PressureZGlobalError"), LanguageProvider.Get(_side.ToString())));

            return res;
        }

        public bool CheckU(double toCheck, List<string> errors = null)
        {
            if (_condition.Condition != HydraulicConditionType.HydrogeologicalCondition)
                return true;

            var res = CheckField(DataValueType.PressureU, toCheck);

            // The U message names the side and the point's depth: Z formatted to two decimals
            // through ToStrDepth with the scenario's elevation definition.
            if (!res && errors != null)
                errors.Add(string.Format(LanguageProvider.GetError("PressureUGlobalError"), LanguageProvider.Get(_side.ToString()), Item.Z.ToString("F2").ToStrDepth(_scenario.ElevationDefinition)));

            return res;
        }

    }
}
