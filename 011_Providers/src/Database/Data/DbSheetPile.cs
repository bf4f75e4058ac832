/*
 * Sheet pile section read from the database. It holds seven numbered sets of cross-section values,
 * an ordering number, its own Corrosion storage, and the steel grades it links to, each paired
 * with an integer.
 */
using Business.Shared;
using Common.Utils;
using System;
using System.Collections.Generic;

namespace Providers.Database.Data
{
    internal class DbSheetPile : SheetSection
    {
		#region Fields

        /// <summary>
        /// Starts as an empty list, so it is not null unless set to null. DbSteelGrade.SheetPiles
        /// holds the reverse links, and nothing here keeps the two lists in step.
        /// </summary>
        public List<Pair<DbSteelGrade, Int32>> SteelGrades { get; set; } = new List<Pair<DbSteelGrade, Int32>>();

        #endregion

        #region SheetSection

        /// <summary>
        /// Overrides the base Corrosion with plain auto-property storage.
        /// </summary>
        public override Double Corrosion { get; set; }
        public Int32 Order { get; set; }

        #endregion

		#region CrossSection

        /// <summary>
        /// Seven sets of A, I, Wel and Wpl, told apart only by the suffixes 1 to 7.
        /// </summary>
        public Double A1 { get; set; }
        public Double I1 { get; set; }
        public Double Wel1 { get; set; }
        public Double Wpl1 { get; set; }
        public Double A2 { get; set; }
        public Double I2 { get; set; }
        public Double Wel2 { get; set; }
        public Double Wpl2 { get; set; }
        public Double A3 { get; set; }
        public Double I3 { get; set; }
        public Double Wel3 { get; set; }
        public Double Wpl3 { get; set; }
        public Double A4 { get; set; }
        public Double I4 { get; set; }
        public Double Wel4 { get; set; }
        public Double Wpl4 { get; set; }
        public Double A5 { get; set; }
        public Double I5 { get; set; }
        public Double Wel5 { get; set; }
        public Double Wpl5 { get; set; }
        public Double A6 { get; set; }
        public Double I6 { get; set; }
        public Double Wel6 { get; set; }
        public Double Wpl6 { get; set; }
        public Double A7 { get; set; }
        public Double I7 { get; set; }
        public Double Wel7 { get; set; }
        public Double Wpl7 { get; set; }

        #endregion
    }
}
