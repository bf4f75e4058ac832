/*
 * Holds a soil load with two extra lengths, A and L, and the side it acts on, and derives one
 * ratio from the lengths.
 */
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Language;
using Common.Extensions;
using Business.Shared.Validation;

namespace Business.Dralelia
{
    public class BoussinesqLoads : SoilLoads, IBoussinesqLoads
    {
        public IBoussinesqLoads CopyFrom()
        {
            var boussinesqLoads = new BoussinesqLoads();
            CopyInto(boussinesqLoads);
            boussinesqLoads.A = A;
            boussinesqLoads.L = L;
            boussinesqLoads.Side = Side;
            return boussinesqLoads;
        }

        public double A { get; set; }

        public double L { get; set; }

        /// <summary>
        /// Returns (A + 2L)/(A + L). For example, A = 1 and L = 2 give 5/3 ≈ 1.67, while A = L = 0
        /// gives NaN in double arithmetic.
        /// </summary>
        public double AlphaE
        {
            get 
            { 
                // from dralelia manual : tan α_E = (A + l/2)/(A + l)
                // from new calc note: tan α_E = (A + 2 l)/(A + l)
                return (A + 2 * L) / (A + L);
            }
        }

        public SideType Side { get; set; }
    }
}
