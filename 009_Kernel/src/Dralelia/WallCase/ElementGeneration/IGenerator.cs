/*
 * Builds wall elements for calculation from a front and a back loading side, an external-loads
 * service and a list of mandatory levels.
 */
using Kernel.Dralelia.WallCase.ElementCalculation;
using Kernel.Dralelia.WallCase.ElementGeneration.ExternalLoading;
using Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide;
using System.Collections.Generic;

namespace Kernel.Dralelia.WallCase.ElementGeneration
{
	public interface IGenerator
	{
		ILoadingSide FrontLoadingSide { get; }
		ILoadingSide BackLoadingSide { get; }
		IExternalLoadsService ExternalLoadsService { get; }
		List<double> MandatoryLevelItems { get; }
		/// <summary>
		/// This overload takes only a reference level for moments; no top level, bottom level or
		/// previous element is passed.
		/// </summary>
		IWallElement GetNewWallElementCalculation(bool withSoilOnBothSides,
												  bool includeWaterPressure,
												  double ReferenceLevelForMomentsCalculation);

		/// <summary>
		/// This overload is given explicit top and bottom levels and the element built before it.
		/// </summary>
		IWallElement GetNewWallElementCalculation(bool withSoilOnBothSides,
												  bool includeWaterPressure,
												  double topLevel,
												  double bottomLevel,
												  IWallElement previousWallElement);

		/// <summary>
		/// The reference level for moments is optional and defaults to NaN when it is left out,
		/// unlike in the first overload, where it must be given.
		/// </summary>
		IWallElement GetNewLocalizedWallElement(double topLevel,
											    double bottomLevel,
											    IWallElement refPreviousElement,
											    bool withSoilOnBothSides,
											    bool includeWaterPressure,
											    double referenceLevelForMomentsCalculation = double.NaN);
	}
}
