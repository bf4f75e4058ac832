/*
 * Range-checks calculation inputs against per-type validation bounds, taken from the sheet pile
 * provider or from defaults when no provider is set.
 */
using Business;
using Business.Interfaces;
using Business.Shared.Validation;
using Common.Enums;
using System;

namespace Providers.Calculation
{
	public abstract class CalculationProvider
	{
		protected ISheetPileProvider SheetPileProvider;

		public CalculationProvider(ISheetPileProvider sheetPileProvider)
		{
			SheetPileProvider = sheetPileProvider;
		}

		protected bool CheckField(DataValueType type, double value, Func<double, double> convert = null)
		{
			ValidationData vd = SheetPileProvider?.GetValidationData(type) ?? ValidationData.DefaultValidationData;
			if (double.IsNaN(value)) return false;
			double min = vd.MinValueDouble(UnitSystem.Metric);
			// Bounds are read in metric units, and convert maps them into the value's unit.
			min = convert != null ? convert(min) : min;
			double max = vd.MaxValueDouble(UnitSystem.Metric);
			max = convert != null ? convert(max) : max;
			if (type == DataValueType.CableForce)
			{
				// A NaN bound makes both comparisons false, so any value would pass; with zero
				// bounds a cable force of 5 fails.
				if (double.IsNaN(min)) min = 0;
				if (double.IsNaN(max)) max = 0;
			}
			if (value < min) return false;
			if (value > max) return false;
			return true;
		}

	}
}
