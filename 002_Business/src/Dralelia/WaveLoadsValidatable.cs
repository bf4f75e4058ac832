/*
 * Validates wave load inputs against their data type ranges, and keeps the sea bed below the front
 * water level. These rules apply only while the wall's wave loads are active. Every check reads
 * IsActive from _wall.WaveLoads, not from the validated item.
 */
namespace Business.Dralelia
{
	using Business.Dralelia.Interface;
	using Business.Shared.Interface;
	using Business.Shared.Validation;
	using Common.Enums;
	using Common.Language;
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using Business.Interfaces;
	
	public class WaveLoadsValidatable : Validatable<IWaveLoads, IDraleliaScenario>
	{
		protected IDraleliaScenario _scenario;
		IWall _wall;
		public WaveLoadsValidatable(IWaveLoads item, IDraleliaScenario scenario, IWall wall, ISheetPileProvider provider) : base(item, provider)
		{
			_scenario = scenario;
			_wall = wall;
		}
		
		public override bool InternalValidated()
		{
			// The & runs all four checks, so each invalid field adds its own message.
			return CheckZSeaBed(Item.ZSeaBed, Errors) & CheckT(Item.T, Errors) & CheckH(Item.H, Errors) & CheckTheta(Item.Theta, Errors);
		}
		
		public bool CheckZSeaBed(double toCheck, List<string> errors = null)
		{	
			if(!_wall.WaveLoads.IsActive) 
			{
				return true;
			}
			bool valid = CheckField(DataValueType.Z, toCheck);
			// With a Phreatic condition, the sea bed may not lie above the front water level Zw.
			if (_wall.FrontSideProperties.HydraulicCondition.Condition == HydraulicConditionType.Phreatic && toCheck > _wall.FrontSideProperties.HydraulicCondition.Zw)
			{
				valid = false;
			}
			else if (_wall.FrontSideProperties.HydraulicCondition.Condition == HydraulicConditionType.HydrogeologicalCondition && _wall.FrontSideProperties.HydraulicCondition.Pressures.Count > 0)
			{
				if (toCheck > _wall.FrontSideProperties.HydraulicCondition.Pressures.Max(x => x.Z))
				{
					valid = false;
				}
			}
			if (!valid && errors != null)
			{
				// Every wave check uses the same message template, filled in with the field's
				// label.
				errors.Add(String.Format(LanguageProvider.GetError("WaveLoadsGlobalError"), "Z " + LanguageProvider.Get("SeaBed")));
			}
			return valid;
		}

		public bool CheckT(double toCheck, List<string> errors = null)
		{
			if(!_wall.WaveLoads.IsActive) 
			{
				return true;
			}
			bool valid = CheckField(DataValueType.WaveLoadsT, toCheck);

			if (!valid && errors != null)
			{
				errors.Add(String.Format(LanguageProvider.GetError("WaveLoadsGlobalError"), "T"));
			}
			return valid;
		}

		public bool CheckH(double toCheck, List<string> errors = null)
		{
			if(!_wall.WaveLoads.IsActive) 
			{
				return true;
			}
			bool valid = CheckField(DataValueType.WaveLoadsH, toCheck);

			if (!valid && errors != null)
			{
				errors.Add(String.Format(LanguageProvider.GetError("WaveLoadsGlobalError"), "H"));
			}
			return valid;
		}

		public bool CheckTheta(double toCheck, List<string> errors = null)
		{
			if(!_wall.WaveLoads.IsActive) 
			{
				return true;
			}
			bool valid = CheckField(DataValueType.WaveLoadsTheta, toCheck);

			if (!valid && errors != null)
			{
				errors.Add(String.Format(LanguageProvider.GetError("WaveLoadsGlobalError"), "θ"));
			}
			return valid;			
		}
	}
}
