/*
 * EPD inputs for one wall: lengths, recycling rate, use counts, sheet pile type, cutting mode with
 * its length and percentage, transport list, reuse value and calculation method. ShowTransportReal
 * is get-only beside the settable ShowTransport.
 */
using Business.Durability.Interface;
using Business.Interfaces;
using Common.Enums;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Business.Durability.Enums;

namespace Business.Durability.EPD
{
    public interface IEPDWallParameters
    {
        IEPDWallParameters CopyFrom();

        double InitialLength { get; set; }

        double MinLength { get; set; }

        double RecyclingRate { get; set; }

        /// <summary>
        /// TimesSSpUsed and ExpectedTimesSSPAreUsed are separate ints; IEPDWallResult also carries
        /// an ExpectedTimesSSPAreUsed.
        /// </summary>
        int TimesSSpUsed { get; set; }

        int ExpectedTimesSSPAreUsed { get; set; }
        
        bool ShowTransport { get; set; }

        bool ShowTransportReal { get; }

        bool IsRecyclingAndReuse { get; set; }

        SheetPileTypeEnum SheetPileType { get; set; }

        EPDCuttingPilesPerUseType CuttingPilesPerUseType { get; set; }

        double CuttingLength { get; set; }

        double CuttingPercentage { get; set; }

        List<IEPDTransport> Transports { get; set; }
        
        double Reuse { get; set; }

        EpdCalculationMethod EpdCalculationMethod { get; set; }
    }
}
