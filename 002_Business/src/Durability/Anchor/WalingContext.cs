/*
 * Holds the chosen waling section and steel grade, plus the lists they are picked from. Refresh
 * reloads the waling types and steel grades from the provider. It loads the sections for the
 * chosen Type, keeps the current section if its name is still listed, and otherwise takes the
 * first. NumberOfProfiles is derived from the section name.
 */
using System;
using System.Collections.Generic;
using Business.Interfaces;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;

namespace Business.Durability.Anchor
{
    public class WalingContext : IWalingContext
    {
        public IWaling Waling { get; set; } = new Waling();

        public ISteelGrade SteelGrade { get; set; } = new SteelGrade();

        public List<Common.Enums.WalingType> WalingTypes { get; private set; }

        public List<ISteelGrade> WalingSteelGrades { get; private set; }

        public List<IWaling> Walings { get; private set; }

        /// <summary>
        /// Always true; the setter ignores its value, so the assignment in CopyFrom has no effect.
        /// </summary>
        public bool CheckWaling { 
            get {
                return true;
            }
            set {

            }
        }

        public bool IsSeismic { get; set; }

        /// <summary>
        /// While Type is null, Refresh does not reload Walings, so the previous list, or null on a
        /// new context, is kept.
        /// </summary>
        public Common.Enums.WalingType? Type { get; set; }

        public double S { get; set; }

        public double SMin { get; set; }

        public double SMax { get; set; }

        /// <summary>
        /// A name starting with "UPN" gives 2 profiles. Any other name, a null name or a null
        /// waling gives 1.
        /// </summary>
        public int NumberOfProfiles { 
            get {
                return IsUPN ? 2 : 1;
            }
        }

        public bool IsUPN {
            get {
                return Waling != null && this.Waling.Name != null && this.Waling.Name.StartsWith("UPN");
            }
        }

        /// <summary>
        /// The three lists are not copied, so the copy needs Refresh before its choices can be
        /// shown.
        /// </summary>
        public IWalingContext CopyFrom() {
            return new WalingContext() { 
                Waling = this.Waling?.CopyFrom(),
                SteelGrade = this.SteelGrade?.CopyFrom(),
                CheckWaling = CheckWaling,
                Type = Type,
                S = S,
                SMin = SMin,
                SMax = SMax,
                IsSeismic = IsSeismic
            };
        }


        public void Refresh(ISheetPileProvider provider)
        {
            // Both lists are rebuilt as new List instances from what the provider returns.
            WalingTypes = new List<Common.Enums.WalingType>( provider.GetWalingTypes());
            WalingSteelGrades = new List<ISteelGrade>( provider.GetWalingSteelGrades());           
            if (Type!=null)
            {
                Walings = provider.GetWalings(Type);
            }
            // A null or empty list leaves Waling as it is. SteelGrade is never checked against the
            // reloaded grades.
            if (Walings != null && Walings.Count > 0)
            {
                if (this.Waling == null || !Walings.Exists(x => x.Name == this.Waling.Name))
                    this.Waling = Walings[0];                
            }

        }



        
    }
}
