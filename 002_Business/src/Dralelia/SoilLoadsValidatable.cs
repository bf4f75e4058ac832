/*
 * Base validator for soil loads. It extends the shared loads checks with a ground-level limit on z
 * and a non-negative rule for Q, and lets each subclass supply the Q error text.
 */
namespace Business.Dralelia
{
	using Business.Dralelia.Interface;
	using Business.Shared.Interface;
	using Business.Shared.Validation;
	using Common.Enums;
	using Common.Extensions;
	using Common.Language;
	using System.Collections.Generic;
	using Common;
	using Business.Interfaces;
	
	public abstract class SoilLoadsValidatable : DraleliaLoadsValidatable
	{
		protected INaturalGroundLevel _groundLevel;
		protected abstract string _qError { get; }
		public SoilLoadsValidatable(ISoilLoads item, IWall wall, INaturalGroundLevel groundLevel, ISheetPileProvider provider)
			: base(item, wall, provider)
		{
			_groundLevel = groundLevel;
		}

		/// <summary>
		/// The item viewed as ISoilLoads; this is null if the item is some other kind of loads.
		/// </summary>
		private ISoilLoads _soilLoads { get { return Item as ISoilLoads; } }
		
		public override bool InternalValidated()
		{
			return base.InternalValidated() & CheckQ(_soilLoads.Q, Errors);
		}

		public override bool CheckZ(double toCheck, List<string> errors = null)
		{
			// z must be in range and not above the natural ground level Z0; for example, Z0 of 0
			// rejects z 0.5.
			bool valid = CheckField(DataValueType.Z, toCheck) && toCheck <= _groundLevel.Z0;
			if (!valid && errors != null)
			{
				errors.Add(_zError);
			}
			return valid;
		}

		public bool CheckQ(double toCheck, List<string> errors = null)
		{
			// Q must pass the LoadsQ range and may not be negative, so 0 is accepted.
			bool valid = CheckField(DataValueType.LoadsQ, toCheck) && toCheck >= 0;
			if (!valid && errors != null)
			{
				errors.Add(_qError);
			}
			return valid;
		}

	}
}
