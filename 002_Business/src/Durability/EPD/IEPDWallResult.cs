/*
 * EPD results for one wall: reuse, recycle and landfill values, expected length, percentage and
 * use count, a get-only HasCuttingError flag, and the result lines.
 */
using System.Collections.Generic;

namespace Business.Durability.EPD
{
    public interface IEPDWallResult
    {
        IEPDWallResult CopyFrom();

        double Reuse { get; set; }

        double Recycle { get; set; }

        double LandFill { get; set; }

        double ExpectedLength { get; set; }

        double ExpectedPercentage { get; set; }

        int ExpectedTimesSSPAreUsed { get; set; }

        bool HasCuttingError { get; }

        List<IEPDLine> Lines { get; set; }
    }
}
