/*
 * One EPD result line: descriptions in a string dictionary, named double values (A1_A3, C1 to C4,
 * D, A4, ValueOfScrap), Total and TotalPerUse, metric and imperial unit labels with a
 * ConversionFactor, and ids with a code.
 */
using Common.Language;
using Common.Utils;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Business.Durability.EPD
{
    public interface IEPDLine
    {
        IEPDLine CopyFrom();

        IDictionary<string, string> Descriptions { get; set; }

        double A1_A3 { get; set; }

        double C1 { get; set; }
        double C2 { get; set; }
        double C3 { get; set; }
        double C4 { get; set; }
        double D { get; set; }

        double ValueOfScrap { get; set; }

        double A4 { get; set; }

        double Total { get; set; }

        double TotalPerUse { get; set; }

        string Unit { get; set; }

        string ImperialUnit { get; set; }

        double ConversionFactor { get; set; }
        
        int Id { get; set; }

        int IdType { get; set; }
        string Code { get; set; }
    }
}
