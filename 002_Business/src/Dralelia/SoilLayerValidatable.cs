/*
 * Validates one soil layer of a Dralelia scenario on one side of a wall, collecting localized
 * error messages as it goes. The constructor fixes the side, whether the wall is the head wall,
 * and the top of the next lower layer from the given list. With initAll it also builds validators
 * for the layer's four earth pressure parameter sets. InternalValidated runs every field check;
 * each compares the value with CheckField's range for its data type, and some add further rules.
 * The h ref checks apply only when the seismic calculation and Westergaard on that side are both
 * active.
 */
namespace Business.Dralelia
{
	using System;
	using Business.Dralelia.Interface;
	using Business.Shared.Interface;
	using Business.Shared.Validation;
	using Common.Enums;
	using Common.Extensions;
	using Common.Language;
	using System.Collections.Generic;
	using System.Linq;
	using Business.Interfaces;
	
	public class SoilLayerValidatable : Validatable<ISoilLayer, IDraleliaScenario>
	{
		private SideType _side;
		protected IDraleliaScenario _scenario;
		private IWall _wall;
		private WallDisplayType _wallType;

		/// <summary>
		/// soils is read only here, to find the next layer down. The item's own entry is excluded
		/// because its ZTop is not below itself.
		/// </summary>
		public SoilLayerValidatable(ISoilLayer item, IDraleliaScenario scenario, IWall wall, ISheetPileProvider provider, SideType side, List<ISoilLayer> soils, bool initAll)
			: base(item, provider)
		{
			_scenario = scenario;
			_wall = wall;
			_side = side;
			// The wall counts as the head wall only when it is the same reference as
			// scenario.HeadWall. Any other wall is treated as the anchor wall, which skips the h ref
			// checks.
			_wallType = (wall == scenario.HeadWall ? WallDisplayType.HeadWall : WallDisplayType.AnchorWall);

			// NaN marks "no lower layer" and turns off the ordering rule in CheckHRefTop. Example:
			// with layer tops 0, -5 and -12 and this layer at -5, HNextSoil is -12; the layer at
			// -12 keeps NaN.
			HNextSoil = Double.NaN;
			List<ISoilLayer> nextSoil = soils.FindAll(x => x.ZTop < Item.ZTop);
			if (nextSoil != null && nextSoil.Count > 0)
			{
				HNextSoil = nextSoil.Max(x => x.ZTop);
			}			

			// Without initAll the four parameter validators stay null, so callers must not use
			// them.
			if (initAll)
			{
				StaticActive = new EarthPressureParametersValidatable(Item.StaticActive, scenario, wall, Item, side, false, false, provider, SoilLayer.CheckStaticActive(scenario, _side), SoilLayer.CheckStaticActive(scenario, _side));
				SeismicActive = new EarthPressureParametersValidatable(Item.SeismicActive, scenario, wall, Item, side, false, true, provider, SoilLayer.CheckSeismicActive(scenario, _side, scenario.SeismicCalculation), false);
				StaticPassive = new EarthPressureParametersValidatable(Item.StaticPassive, scenario, wall, Item, side, true, false, provider, SoilLayer.CheckStaticPassive(), false);
				SeismicPassive = new EarthPressureParametersValidatable(Item.SeismicPassive, scenario, wall, Item, side, true, true, provider, SoilLayer.CheckSeismicPassive(scenario.SeismicCalculation), false);
			}
		}

		public double HNextSoil { get; }

		public EarthPressureParametersValidatable StaticActive { get; private set; }

		public EarthPressureParametersValidatable SeismicActive { get; private set; }

		public EarthPressureParametersValidatable StaticPassive { get; private set; }

		public EarthPressureParametersValidatable SeismicPassive { get; private set; }

		/// <summary>
		/// Uses the non-short-circuit &amp; so every check runs and each failing field adds its
		/// message in one pass.
		/// </summary>
		public override bool InternalValidated()
		{
			return
				CheckZTop(Item.ZTop, Errors) &
				CheckGamma(Item.Gamma, Errors) &
				CheckGammaD(Item.GammaDry, Errors) &
				CheckGammaPrime(Item.GammaPrime, Errors) &
				CheckPhiK(Item.PhiK, Errors) &
				CheckC(Item.CK, Errors) &
				CheckHRefTop(Item.HRefTop, Errors) &
				CheckHBottom(Item.HRefBottom, Errors);
		}

		public bool CheckZTop(double toCheck, List<string> errors = null)
		{
			bool valid = CheckField(DataValueType.Z, toCheck);
			if (!valid && errors != null)
			{
				// Unlike the other checks, this message is formatted with the side alone and not
				// with the layer depth.
				errors.Add(String.Format(LanguageProvider.GetError("SoilLayerZtopGlobalError"), LanguageProvider.Get(_side.ToString())));
			}
			return valid;
		}

		public bool CheckGamma(double toCheck, List<string> errors = null)
		{
			bool valid = CheckField(DataValueType.SoilGamma, toCheck);
			if (!valid && errors != null)
			{
				errors.Add(String.Format(LanguageProvider.GetError("SoilLayerGlobalError"), "γ", LanguageProvider.Get(_side.ToString()), Item.ZTop.ToString("F2").ToStrDepth(_scenario.ElevationDefinition)));
			}
			return valid;
		}

		/// <summary>
		/// γd is checked only when the scenario runs a seismic calculation; otherwise any value
		/// passes.
		/// </summary>
		public bool CheckGammaD(double toCheck, List<string> errors = null)
		{
			if (!_scenario.SeismicCalculation)
			{
				return true;
			}

			bool valid = CheckField(DataValueType.SoilGammaD, toCheck);
			if (!valid && errors != null)
			{
				errors.Add(String.Format(LanguageProvider.GetError("SoilLayerGlobalError"), "γd", LanguageProvider.Get(_side.ToString()), Item.ZTop.ToString("F2").ToStrDepth(_scenario.ElevationDefinition)));
			}
			return valid;
		}

		public bool CheckGammaPrime(double toCheck, List<string> errors = null)
		{
			bool valid = CheckField(DataValueType.SoilGammaPrime, toCheck);
			if (!valid && errors != null)
			{
				errors.Add(String.Format(LanguageProvider.GetError("SoilLayerGlobalError"), "γ'", LanguageProvider.Get(_side.ToString()), Item.ZTop.ToString("F2").ToStrDepth(_scenario.ElevationDefinition)));
			}
			return valid;
		}

		public bool CheckPhiK(double toCheck, List<string> errors = null)
		{
			bool valid = CheckField(DataValueType.SoilPhi, toCheck);
			if (!valid && errors != null)
			{
				errors.Add(String.Format(LanguageProvider.GetError("SoilLayerGlobalError"), "φ", LanguageProvider.Get(_side.ToString()), Item.ZTop.ToString("F2").ToStrDepth(_scenario.ElevationDefinition)));
			}
			return valid;
		}

		public bool CheckC(double toCheck, List<string> errors = null)
		{
			bool valid = CheckField(DataValueType.SoilC, toCheck);
			if (!valid && errors != null)
			{
				errors.Add(String.Format(LanguageProvider.GetError("SoilLayerGlobalError"), "c", LanguageProvider.Get(_side.ToString()), Item.ZTop.ToString("F2").ToStrDepth(_scenario.ElevationDefinition)));
			}
			return valid;
		}

		public bool CheckHRefTop(double toCheck, List<string> errors = null)
		{
			// h ref is only checked on the head wall, for layers with NonOperational seismic behaviour.
			if (_wallType == WallDisplayType.AnchorWall || Item.SeismicBehaviour != SeismicBehaviorType.NonOperational)
			{
				return true;
			}

			// The check also passes when the scenario has no seismic calculation or when
			// Westergaard is off in this side's wall properties.
			if (!_scenario.SeismicCalculation || (_side == SideType.FrontSide && !_wall.FrontSideProperties.IsWestergaardActive) || (_side == SideType.BackSide && !_wall.BackSideProperties.IsWestergaardActive))
			{
				return true;
			}

			bool valid = CheckField(DataValueType.SoilHRefTop, toCheck);

			// h ref top may not lie below the top of the next lower layer. Example: HNextSoil -12
			// rejects -13 and accepts -12, provided the range check passes.
			if (!Double.IsNaN(HNextSoil) && toCheck < HNextSoil)
			{
				valid = false;
			}

			if (!valid && errors != null)
			{
				errors.Add(String.Format(LanguageProvider.GetError("SoilLayerGlobalError"), "h ref " + LanguageProvider.Get("Top"), LanguageProvider.Get(_side.ToString()), Item.ZTop.ToString("F2").ToStrDepth(_scenario.ElevationDefinition)));
			}
			return valid;
		}

		public bool CheckHBottom(double toCheck, List<string> errors = null)
		{
			if (_wallType == WallDisplayType.AnchorWall || Item.SeismicBehaviour != SeismicBehaviorType.NonOperational)
			{
				return true;
			}

			if (!_scenario.SeismicCalculation || (_side == SideType.FrontSide && !_wall.FrontSideProperties.IsWestergaardActive) || (_side == SideType.BackSide && !_wall.BackSideProperties.IsWestergaardActive))
			{
				return true;
			}

			// h ref bottom must also be at or below the layer's stored Item.HRefTop, not a value
			// that is being checked alongside it. Example: HRefTop -2 accepts -3 and rejects -1.
			bool valid = CheckField(DataValueType.SoilHRefBottom, toCheck) && toCheck <= Item.HRefTop;
			if (!valid && errors != null)
			{
				errors.Add(String.Format(LanguageProvider.GetError("SoilLayerGlobalError"), "h ref " + LanguageProvider.Get("Bottom"), LanguageProvider.Get(_side.ToString()), Item.ZTop.ToString("F2").ToStrDepth(_scenario.ElevationDefinition)));
			}
			return valid;
		}
	}
}
