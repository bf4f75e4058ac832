/*
 * Entry point for soil calculations on one side. It exposes the vertical-stress,
 * horizontal-stress, water-pressure, wave and berm services, and adds its own methods for layer
 * indexes, water pressure, stresses and vertical pressure. The signatures chain together: a water
 * pressure's characteristic value and Boussinesq stress items go into GetVerticalStresses, its
 * IVerticalStresses result goes into GetHorizontalEffectiveStress, and horizontal stresses go into
 * GetVerticalPressure.
 */
using Kernel.Dralelia.WallCase.ElementCalculation.Soil;
using Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide;
using Business.Dralelia.Interface;
using Kernel.Dralelia.Shared;
using System.Collections.Generic;

namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil
{
	public interface ISoilService
	{
		ISoilVerticalStressesService SoilVerticalStressesService { get; }
		ISoilHorizontalStressesService SoilHorizontalStressesService { get; }
		IWaterPressureService WaterPressureService { get; }
		/// <summary>
		/// This property is typed IWaveDescription, not the IWaveService used on the external-loads
		/// side.
		/// </summary>
		IWaveDescription WaveService { get; }
		IBermService BermService { get; }
		int GetInitialSoilLayer();
		int GetCurrentSoilLayer(double level);
		IPonderable GetWaterPressure(double level, int soilLayerIndex, List<ISoilLayer> listSoilLayer, EnumElementLevel elementLevel, EnumLoadingCaracter waterLoadingCaracter);
		IVerticalStresses GetVerticalStresses(double level,
											 int currentSoilLayer,
											 double waterPressureCharacteristicValue,
											 EnumElementLevel elementLevel,
											 IStressesLevel topStressLevel,
											 List<IPonderable> effectiveBoussinesqHorizontalStressItems,
											 EnumLoadingCaracter permanentLoadingCaracter);
		IPonderable GetHorizontalEffectiveStress(EnumElementLevel enumElement,
												 double currentLevel,
												 double topLevel,
												 IVerticalStresses verticalStresses,
												 int currentSoilLayer,
												 EnumLoadingCaracter permanentLoadingCaracter);
		IPonderable GetVerticalPressure(IHorizontalStresses horizontalStresses, int currentSoilLayer);
	}
}
