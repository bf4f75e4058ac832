/*
 * Three sheet pile filter values, Ly, Tw and Tf, each with an enable flag, plus a GoodSheetPiles
 * flag. GetFilter returns a list of SheetPileFilterType and double pairs.
 */
using Business.Interfaces;
using Common.Enums;
using Common.Utils;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Business.Durability.Interface
{
    public interface IFilterSheetPile
    {
        IFilterSheetPile CopyFrom();

        double Ly { get; set; }
        double Tw { get; set; }
        double Tf { get; set; }

        bool IsTfEnabled { get; set; }
        bool IsTwEnabled { get; set; }
        bool IsLyEnabled { get; set; }
        bool IsGoodSheetPilesEnabled { get; set; }

        List<Pair<SheetPileFilterType, double>> GetFilter();
    }
}
