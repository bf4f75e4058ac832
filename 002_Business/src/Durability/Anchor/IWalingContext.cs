using Business.Interfaces;
using Business.Shared.Interface;
using Common.Enums;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Business.Durability.Anchor
{
    public interface IWalingContext
    {
        IWalingContext CopyFrom();

        /// <summary>
        /// Read-only, derived from the chosen waling type.
        /// </summary>
        int NumberOfProfiles { get; }

        bool IsUPN { get; }

        /// <summary>
        /// True to use seismic action
        /// </summary>
        bool IsSeismic { get; set; }

        /// <summary>
        /// Used to verify the Waling
        /// </summary>
        ISteelGrade SteelGrade { get; set; }

        /// <summary>
        /// Specify if the Waling will be check in calculation or not
        /// </summary>
        bool CheckWaling { get; set; }

        /// <summary>
        /// Selected profile, taken from Walings.
        /// </summary>
        IWaling Waling { get; set; }

        /// <summary>
        /// Type of the waling
        /// </summary>
        WalingType? Type { get; set; }

        /// <summary>
        /// Spacing between anchoring (center to center)
        /// </summary>
        double S { get; set; }

        /// <summary>
        /// Min spacing between anchoring (center to center)
        /// </summary>
        double SMin { get; set; }

        /// <summary>
        /// Max spacing between anchoring (center to center)
        /// </summary>
        double SMax { get; set; }

        /// <summary>
        /// Catalogue lists, filled by Refresh.
        /// </summary>
        List<WalingType> WalingTypes { get; }

        List<ISteelGrade> WalingSteelGrades { get; }

        List<IWaling> Walings { get; }

        /// <summary>
        /// Reloads the catalogue lists from the provider.
        /// </summary>
        void Refresh(ISheetPileProvider provider);
    }
}
