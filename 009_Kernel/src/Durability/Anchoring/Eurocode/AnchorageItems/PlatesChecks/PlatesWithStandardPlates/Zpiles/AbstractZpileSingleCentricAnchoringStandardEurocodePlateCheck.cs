using System;
using System.Linq;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.ASD;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesZpiles;
using DurabilityAnchorUtilities = Kernel.Durability.Anchoring.Shared.AnchorUtilities;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates;
using Common;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates.Zpiles
{
    /// <summary>
    /// Single centric anchor on a Z pile. It offers method 1 (width plus bending) and method 2
    /// (which adds rotation terms) for suggested sizes.
    /// </summary>
    public abstract class AbstractZpileSingleCentricAnchoringStandardEurocodePlateCheck : AbstractStandardEurocodePlateCheck, IZpileStandardEurocodePlateCheck
    {
        public AbstractZpileSingleCentricAnchoringStandardEurocodePlateCheck(IDurabilityScenario scenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorFixationContext, IPlate plate, IGammaFactors gammaFactors)
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        { }

        #region Suggested Values
        /// <summary>
        /// Cálculo de valores sugeridos, común para el caso de Ancho 1 y 2
        /// </summary>
        /// <param name="width"></param>
        /// <param name="eurocodeAnchoringCase"></param>
        public void CalculateSuggestedValuesZpilesMethod01(double width, EnumEurocodeAnchoringCase eurocodeAnchoringCase)
        {
            // The height follows from the width as 1.5·Ba, rounded down. If the waling minimum
            // governs, the width is raised to 2/3·Ha but never lowered.
            this.BaSuggested = BaZpileStep1(eurocodeAnchoringCase);

            WalingCheck walingCheck = new WalingCheck(this._durabilityScenario, WallAnchorParameters.WalingContext, this.Anchorage, this.SheetSection, null);
            double baSegunReq = 1.5F * BaSuggested;
            double haMinSegunReq = HaMinForSmaxGreatherThanSmin(walingCheck.SMin);
            this.HaSuggested = DurabilityAnchorUtilities.RoundDownNumberOfDecimals(Math.Max(baSegunReq, haMinSegunReq), 3);

            if (haMinSegunReq > baSegunReq)
                this.BaSuggested = Math.Max(BaSuggested, DurabilityAnchorUtilities.RoundUpNumberOfDecimals((double)2 / 3 * this.HaSuggested, 3));

            //
            // Como el límite elástico de la chapa depende del espesor que le calculemos, tenemos que buscar el Fy que sea consistente
            // con el espesor del plate, para ello uso iteraciones.
            //
            TaSuggested = CalculateSuggestedValues_Zpiles_Method01_TaSuggestedCalculation(width, Plate.SteelGrade.GetFy(0.0));

            // Only one Fy correction pass is made; the second result is not checked again.
            if (Math.Abs(Plate.SteelGrade.GetFy(TaSuggested) - Plate.SteelGrade.GetFy(0.0)) > Constants.DoubleAccuracy)
                TaSuggested = CalculateSuggestedValues_Zpiles_Method01_TaSuggestedCalculation(width, Plate.SteelGrade.GetFy(TaSuggested));

            //
            // Si TaSugerido es inferior a 1.225cm, esto es, estamos excediendo los gammas, tenemos que coger más margen y subir BaSuggested
            // ejecutar la función BaZpileStep2 que lo lleva a cabo
            //
            if (TaSuggested < Constants.TaLimitValueStep2)
            {
                BaSuggested = BaZpileStep2(
                    TaSuggested,
                    SheetSection,
                    eurocodeAnchoringCase);
            }
        }

        /// <summary>
        /// Cálculo del espesor de chapa sugerido en base a los requerimientos del método 1 (son iguales para
        /// los Ancho 1 y Ancho 2)
        /// </summary>
        /// <param name="width"></param>
        /// <param name="fy"></param>
        /// <returns></returns>
        private double CalculateSuggestedValues_Zpiles_Method01_TaSuggestedCalculation(double width, double fy)
        {
            double taMinSegunReq = TaMin;
            // The width argument is not used; bending always uses ZpileG and the current
            // HaSuggested.
            double taFlexionSegunReq =
                Math.Sqrt(1.0 / 3.0 * (
                    -Math.Pow(ZpileG - DPrime, 2F)
                    + Math.Pow(((((3.0F * Fed / 2.0F) / (HaSuggested - Plate.D)) * GammaFactors.Gamma0) / fy + ZpileG - DPrime), 2F)
                ));
            // A negative value under the root gives NaN. Setting it to zero lets the other rules
            // govern.
            if (Double.IsNaN(taFlexionSegunReq))
                taFlexionSegunReq = 0;


            double taCizaduraSegunReq =
                Math.Sqrt(3.0F) / 2.0F / Math.Sqrt(2.0F) * (Math.Pow(Plate.Nut.Dsg, 2F) - Math.Pow(Plate.D, 2F)) / Plate.Nut.Dsg;

            return DurabilityAnchorUtilities.RoundUpNumberOfDecimals(Math.Max(taMinSegunReq, Math.Max(taFlexionSegunReq, taCizaduraSegunReq)), 3);
        }

        /// <summary>
        /// Cálculo de valores sugeridos. Para este caso estamos en el Método 2
        /// </summary>
        /// <param name="WidthG"></param>
        /// <param name="WidthS"></param>
        public void CalculateSuggestedValues_Zpiles_Method02(double WidthG, double WidthS)
        {
            this.BaSuggested = BaZpileStep1(this.EurocodeAnchoringCase);
            WalingCheck walingCheck = new WalingCheck(this._durabilityScenario, WallAnchorParameters.WalingContext, this.Anchorage, this.SheetSection, null);
            double baSegunReq = 1.5F * BaSuggested;
            double haMinSegunReq = HaMinForSmaxGreatherThanSmin(walingCheck.SMin);

            this.HaSuggested = DurabilityAnchorUtilities.RoundDownNumberOfDecimals(Math.Max(baSegunReq, haMinSegunReq), 3);
            // Unlike method 1, the width is replaced outright by 2/3·Ha, even if that is smaller.
            if (haMinSegunReq > baSegunReq)
                this.BaSuggested = DurabilityAnchorUtilities.RoundUpNumberOfDecimals((double)2 / 3 * this.HaSuggested, 3);

            //
            // Como el límite elástico de la chapa depende del espesor que le calculemos, tenemos que buscar el Fy que sea consistente
            // con el espesor del plate, para ello uso iteraciones.
            //
            TaSuggested = CalculateSuggestedValues_Zpiles_Method02TaSuggestedCalculation(WidthG, WidthS, Plate.SteelGrade.GetFy(0.0));

            if (Math.Abs(Plate.SteelGrade.GetFy(TaSuggested) - Plate.SteelGrade.GetFy(0.0)) > Constants.DoubleAccuracy)
                TaSuggested = CalculateSuggestedValues_Zpiles_Method02TaSuggestedCalculation(WidthG, WidthS, Plate.SteelGrade.GetFy(TaSuggested));

            //
            // Si TaSugerido es inferior a 1.225cm, esto es, estamos excediendo los gammas, tenemos que coger más margen y subir BaSuggested
            // ejecutar la función BaZpileStep2 que lo lleva a cabo.
            //
            if (TaSuggested < Constants.TaLimitValueStep2)
            {
                BaSuggested = BaZpileStep2(
                    TaSuggested,
                    SheetSection,
                    this.EurocodeAnchoringCase);
            }
        }

        /// <summary>
        /// Cálculo del espesor de la chapa para el Método 2. Las matemáticas son diferentes según el caso de ancho
        /// </summary>
        /// <param name="WidthG"></param>
        /// <param name="WidthS"></param>
        /// <param name="Fy"></param>
        /// <returns></returns>
        private double CalculateSuggestedValues_Zpiles_Method02TaSuggestedCalculation(double WidthG, double WidthS, double Fy)
        {
            double taMinSegunReq = TaMin;
            double taFlexionSegunReq =
                Math.Sqrt(1.0 / 3.0 * (
                    -Math.Pow(WidthG - DPrime, 2F)
                    + Math.Pow(((((3.0F * Fed / 2.0F) / (HaSuggested - Plate.D)) * GammaFactors.Gamma0) / Fy + (WidthG - DPrime)), 2F)
                ));
            if (Double.IsNaN(taFlexionSegunReq))
                taFlexionSegunReq = 0;

            double taCizaduraSegunReq =
                Math.Sqrt(3.0F) / 2.0F / Math.Sqrt(2.0F) * (Math.Pow(Plate.Nut.Dsg, 2F) - Math.Pow(Plate.D, 2F)) / Plate.Nut.Dsg;

            // This is the positive root of the rotation quadratic in Ta. A negative discriminant
            // gives NaN, and that term then drops out as zero.
            double taGirofuelle =
                (
                (-4.0F * C * E + Math.Sqrt(16.0F * Math.Pow(C, 2.0F) * Math.Pow(E, 2.0F) - 4.0F * (BaSuggested - Plate.D) * (4.0F * Math.Pow(C, 2.0F) * E * (1.0F - E / (BaSuggested - Plate.D)) - FwEd * (WidthS - DPrime) * GammaFactors.Gamma0 / Fy)))
                    / 2.0F / (BaSuggested - Plate.D)
                );
            if (Double.IsNaN(taGirofuelle))
                taGirofuelle = 0;

            // This bound can come out negative, and Max then ignores it.
            double taGiroMax = (Math.Sqrt(3F) * FwEd * GammaFactors.Gamma0 / Fy - 2F * E * C) / (BaSuggested - Plate.D);

            return DurabilityAnchorUtilities.RoundUpNumberOfDecimals(Math.Max(taMinSegunReq, Math.Max(taFlexionSegunReq, Math.Max(taCizaduraSegunReq, Math.Max(taGirofuelle, taGiroMax)))), 3);
        }
        #endregion
    }
}
