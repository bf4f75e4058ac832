/*
 * Static formulas for a wall's bending stiffness EI and for section inertia. Each returns a fresh
 * Data that stays at its default value when any input is null or void. The diameter-based EI
 * overloads compute the inertia first, then reuse the spaced-element formula.
 */
using System;
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary
{
    public static class FormuleParoi
    {
        #region EI et son dérivés

        /// <summary>
        /// EI = E × I × 1e-8 / spacing, and a zero spacing gives 0. For example, E 210000, I 10000
        /// and spacing 1 give 21.
        /// </summary>
        public static Data GetProduitInertieFrom_E_eh_I(Data moduleYoung, Data espacement, Data inertie)
        {
            Data produitInertie = new Data("EI", EnumDataType.ProduitInertie, true);
            if (!DataHelper.IsNullOrVoid(moduleYoung) && !DataHelper.IsNullOrVoid(espacement) && !DataHelper.IsNullOrVoid(inertie))
            {
                if (espacement.Value != 0)
                {
                    produitInertie.Value = moduleYoung.Value * inertie.Value * 0.00000001 / espacement.Value;
                }
                else
                {
                    produitInertie.Value = 0;
                }
            }
            return produitInertie;
        }

        public static Data GetProduitInertieFrom_E_eh_D(Data moduleYoung, Data espacement, Data diametre)
        {
            Data inertie = GetInertieFrom_D(diametre);
            return GetProduitInertieFrom_E_eh_I(moduleYoung, espacement, inertie);
        }

        public static Data GetProduitInertieFrom_E_eh_D_ep(Data moduleYoung, Data espacement, Data diametre, Data epaisseur)
        {
            Data inertie = GetInertieFrom_D_ep(diametre, epaisseur);
            return GetProduitInertieFrom_E_eh_I(moduleYoung, espacement, inertie);
        }

        /// <summary>
        /// Per-width stiffness of a plain slab: E × (e/1000)³ / 12, so e = 1000 gives E / 12.
        /// </summary>
        public static Data GetProduitInertieFrom_E_e(Data moduleYoung, Data epaisseur)
        {
            Data produitInertie = new Data("EI", EnumDataType.ProduitInertie, true);
            if (!DataHelper.IsNullOrVoid(moduleYoung) && !DataHelper.IsNullOrVoid(epaisseur))
            {
                produitInertie.Value = moduleYoung.Value * Math.Pow(epaisseur.Value / 1000, 3) / 12;
            }
            return produitInertie;
        }

        #endregion

        #region Inertie et son dérivés

        /// <summary>
        /// π × (D/10)⁴ / 64, so D = 100 gives about 490.87.
        /// </summary>
        public static Data GetInertieFrom_D(Data diametre)
        {
            Data inertie = new Data("I", EnumDataType.Inertie, false);
            if (!DataHelper.IsNullOrVoid(diametre))
            {
                inertie.Value = Math.PI * Math.Pow(diametre.Value / 10, 4) / 64;
            }
            return inertie;
        }

        public static Data GetInertieFrom_D_ep(Data diametre, Data epaisseur)
        {
            Data inertie = new Data("I", EnumDataType.Inertie, false);
            if (!DataHelper.IsNullOrVoid(diametre) && !DataHelper.IsNullOrVoid(epaisseur))
            {
                // d1 scales both dimensions by 0.1, and d2 is 1, so the leading 1/d2 leaves the
                // value unchanged.
                double d1 = 0.1;
                double d2 = 1;

                double cmD = diametre.Value * d1;
                double cmDi = cmD - 2 * epaisseur.Value * d1;
                // Solid-section inertia of the outer diameter minus that of the inner one. For
                // example, D 100 and thickness 10 give cmD 10 and cmDi 8, so about 0.0490874 ×
                // (10000 − 4096) ≈ 289.81.
                inertie.Value = 1 / d2 * 0.04908738521234052 * (Math.Pow(cmD, 4) - Math.Pow(cmDi, 4));
            }
            return inertie;
        }

        #endregion
    }
}
