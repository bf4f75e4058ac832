/*
 * Base for anchorage validation rules that also need a Dralelia scenario. The item and provider go
 * to Validatable, and the scenario is kept for subclasses.
 */
using Business.Interfaces;
using Business.Dralelia.Interface;
using Business.Shared.Validation;

namespace Business.Durability.Anchor
{
	// ReSharper disable once InconsistentNaming
	public abstract class DraleliaAnchorageValidatable : Validatable<IAnchorage, IDraleliaScenario>
	{
		protected IDraleliaScenario _scenario;

		public DraleliaAnchorageValidatable(IAnchorage item, IDraleliaScenario scenario, ISheetPileProvider provider) : base(item, provider)
		{
			_scenario = scenario;
		}
	}
}
