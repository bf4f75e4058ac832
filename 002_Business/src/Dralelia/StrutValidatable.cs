/*
 * Validates a strut's elevation and angle for a Dralelia scenario, using the wall's sheet pile top
 * as the upper bound for z.
 */
namespace Business.Dralelia
{
	using Business.Dralelia.Interface;
	using Business.Shared.Interface;
	using Business.Shared.Validation;
	using Common.Enums;
	using Common.Extensions;
	using Common.Language;
	using System;
	using System.Collections.Generic;
	using Business.Interfaces;
	
	public class StrutValidatable : Validatable<IStrut, IDraleliaScenario>
	{
		private IWall _wall;
		private IDraleliaScenario _scenario;

		public StrutValidatable(IStrut item, IDraleliaScenario scenario, IWall wall, ISheetPileProvider provider)
			: base(item, provider)
		{
			_wall = wall;
			_scenario = scenario;
		}

		/// <summary>
		/// The &amp; keeps both checks running, so each failing field adds its own message.
		/// </summary>
		public override bool InternalValidated()
		{
			return
				CheckZ(Item.Z, Errors) &
				CheckAlpha(Item.Alpha, Errors);
		}

		public bool CheckZ(double toCheck, List<string> errors = null)
		{			
			// Struts are only validated for ProppedWall projects. Both checks pass for any
			// other project type.
			if (_scenario.ProjectType != DraleliaProjectType.ProppedWall)
			{
				return true;
			}

			// z must be in range and no higher than the sheet pile top. With ZTopSheetPile 2.0, z
			// 2.5 fails and z 2.0 passes.
			bool valid = CheckField(DataValueType.Z, toCheck) && toCheck <= _wall.Geometry.ZTopSheetPile;
			if (!valid && errors != null)
			{
				errors.Add(String.Format(LanguageProvider.GetError("StrutGlobalError"), "z"));
			}
			return valid;
		}

		public bool CheckAlpha(double toCheck, List<string> errors = null)
		{
			if (_scenario.ProjectType != DraleliaProjectType.ProppedWall)
			{
				return true;
			}

			// α is only range-checked; no geometric rule applies.
			bool valid = CheckField(DataValueType.StrutAlpha, toCheck);
			if (!valid && errors != null)
			{
				errors.Add(String.Format(LanguageProvider.GetError("StrutGlobalError"), "α"));
			}
			return valid;
		}
	}
}
