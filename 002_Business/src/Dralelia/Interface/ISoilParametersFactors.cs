/*
 * A copyable pair of factors for soil parameters: GammaPhi and GammaC.
 */
using System;


namespace Business.Dralelia.Interface
{
    public interface ISoilParametersFactors 
    {
        ISoilParametersFactors CopyFrom();

        Double GammaPhi { get; set; }
        Double GammaC { get; set; }
    }
}
