/*
 * Web shear buckling check: a first comparison and its quotient, a comparison on V, and flags for
 * what is shown.
 */
using Business.Shared;
using Business.Shared.Interface;

namespace Kernel.Durability.SheetPileEurocode35Method
{
	public interface IWebShearBuckling : IDurabilityCheck, ICheck
	{
		bool ComparisonOnV { get; }
		bool FirstComparaison { get; }
		double FirstQuotient { get; }
		bool ShowComparaisonOnV { get; }
		bool ShowRestOfCheck { get; }
	}
}
