/*
 * Checks an earth-pressure parameter set against the provider's ranges for δ/φ, kγ, kc and kmin,
 * while DeltaK and DeltaD get no check. Two constructor flags gate the checks: toBeChecked covers
 * the first three and toBeCheckedGammaMin covers kmin alone. A skipped check counts as valid and
 * adds no message. Each failure adds a localized message naming the field, the side and the soil
 * layer's top depth in the scenario's elevation format.
 */
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Validation;
using Common;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using System.Collections.Generic;
using Business.Interfaces;
using Business.Shared.Interface;

namespace Business.Dralelia
{
    public class EarthPressureParametersValidatable : Validatable<IEarthPressureParameters, IDraleliaScenario>
    {
        /// <summary>
        /// Picks which δ/φ range applies: the passive range when true, the active range otherwise.
        /// </summary>
        private bool _isPassive;
        /// <summary>
        /// Only changes which kγ message is reported, never whether the value passes.
        /// </summary>
        private bool _isSeismic;
        private bool _toBeCheckedGammaMin;
        private IWall _wall;
        private bool _toBeChecked;
        private IDraleliaScenario _scenario;
        private ISoilLayer _soilLayer;
        private SideType _side;

        public EarthPressureParametersValidatable(IEarthPressureParameters item, IDraleliaScenario scenario, IWall wall, ISoilLayer soilLayer, SideType side, bool isPassive, bool isSeismic, ISheetPileProvider provider, bool toBeChecked, bool toBeCheckedGammaMin)
            : base(item, provider)
        {
            _toBeChecked = toBeChecked;
            _scenario = scenario;
            _wall = wall;
            _soilLayer = soilLayer;
            _side = side;
            _isPassive = isPassive;
            _isSeismic = isSeismic;
            _toBeCheckedGammaMin = toBeCheckedGammaMin;
        }

        public override bool InternalValidated() 
        {
            // All four checks run even after one fails, because & does not short-circuit, so every
            // bad coefficient is reported at once.
            return CheckDeltaPhi(Item.DeltaPhi, Errors) & CheckKGamma(Item.KGamma, Errors) & CheckKC(Item.KC, Errors) & CheckKMin(Item.KMin, Errors);
        }

        public bool CheckDeltaPhi(double toCheck, List<string> errors = null)
        {
            if (!_toBeChecked)
                return true;

            // The same ratio can pass on one side and fail on the other, since passive and active
            // use separate DeltaPPhi and DeltaPhi ranges.
            bool valid = _isPassive ?
                CheckField(Common.Enums.DataValueType.DeltaPPhi, toCheck) :
                CheckField(Common.Enums.DataValueType.DeltaPhi, toCheck);

            if (!valid && errors != null)
            {
                // The side's enum name is looked up as a language key, so the side is shown in the
                // user's language.
                errors.Add(string.Format(LanguageProvider.GetError("SoilLayerGlobalError"), ("δ/φ"),
                                                    LanguageProvider.Get(_side.ToString()), _soilLayer.ZTop.ToString("F2").ToStrDepth(_scenario.ElevationDefinition)));
            }

            return valid;
        }

        public bool CheckKGamma(double toCheck, List<string> errors = null)
        {
            if (!_toBeChecked)
                return true;

            bool valid = CheckField(Common.Enums.DataValueType.KGamma, toCheck);
            if (!valid && errors != null)
            {
                // A non-seismic wall whose soil layer is LayerBehindGuideSpace gets one dedicated kγ
                // message without depth.
                // Every other case names the side and the layer's top depth.
                if (_wall.SoilLayer == SoiLayerType.LayerBehindGuideSpace && !_isSeismic)
                    errors.Add(LanguageProvider.GetError("SelnozaAbsiKGammaError"));
                else
                    errors.Add(string.Format(LanguageProvider.GetError("SoilLayerGlobalError"), ("kγ"),
                                             LanguageProvider.Get(_side.ToString()), _soilLayer.ZTop.ToString("F2").ToStrDepth(_scenario.ElevationDefinition)));
            }

            return valid;
        }

        public bool CheckKC(double toCheck, List<string> errors = null)
        {
            if (!_toBeChecked)
                return true;

            bool valid = CheckField(Common.Enums.DataValueType.KC, toCheck);
            if (!valid && errors != null)
            {
                errors.Add(string.Format(LanguageProvider.GetError("SoilLayerGlobalError"), ("kc"),
                    LanguageProvider.Get(_side.ToString()), _soilLayer.ZTop.ToString("F2").ToStrDepth(_scenario.ElevationDefinition)));
            }

            return valid;
        }

        public bool CheckKMin(double toCheck, List<string> errors = null)
        {
            // Has its own flag, so kmin can be checked while the other three are skipped, or the
            // other way round.
            if (!_toBeCheckedGammaMin)
                return true;

            bool valid = CheckField(Common.Enums.DataValueType.KMin, toCheck);
            if (!valid && errors != null)
            {
                errors.Add(string.Format(LanguageProvider.GetError("SoilLayerGlobalError"), ("kmin"),
                    LanguageProvider.Get(_side.ToString()), _soilLayer.ZTop.ToString("F2").ToStrDepth(_scenario.ElevationDefinition)));
            }

            return valid;
        }
    }
}
