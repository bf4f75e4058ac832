/*
 * Steel grade read from the database. It links back to the sheet piles that use it and holds
 * separate metric and imperial Fy values.
 */
using Business.Shared;
using Common.Utils;
using System;
using System.Collections.Generic;

namespace Providers.Database.Data
{
    internal class DbSteelGrade : SteelGrade
    {
        #region Fields

        /// <summary>
        /// The reverse side of DbSheetPile.SteelGrades; it starts empty, and the two lists are
        /// filled independently.
        /// </summary>
        public List<Pair<DbSheetPile, Int32>> SheetPiles { get; set; } = new List<Pair<DbSheetPile, Int32>>();

        #endregion

        #region SteelGrade

        /// <summary>
        /// The metric and imperial values are stored separately; nothing here converts one to the
        /// other.
        /// </summary>
        public double FyMetric { get; set; }
        public double FyImperial { get; set; }

        #endregion
    }
}
