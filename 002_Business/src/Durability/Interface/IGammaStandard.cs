/*
 * Two contracts: a set of gamma factors, and a standard with names in a string dictionary, an id
 * and one IGammaFactors. IDurabilityProject.SetCommonGammaFactors takes both a standard and
 * separate factors.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Business.Durability.Interface
{
    public interface IGammaFactors
    {
        IGammaFactors CopyFrom();

        double Gamma0 { get; set; }

        double Gamma1 { get; set; }

        double Gamma2 { get; set; }

        double GammaMtser { get; set; }
    }

    public interface IGammaStandard
    {
        IGammaStandard CopyFrom();

        IDictionary<string, string> Names { get; set; }

        IGammaFactors GammaFactor { get; set; }

        int Id { get; set; }
    }
}
