/*
 * Holds one steel grade kind: its sort order, its enum value and its display names keyed by
 * language. CopyFrom builds a new instance with its own copy of the Translations dictionary, so
 * editing the copy's names leaves the source alone; a null dictionary stays null.
 */
using System;
using System.Collections.Generic;
using Business.Shared.Interface;
using Common.Enums;

namespace Business.Shared
{
    /// <summary>
    /// Kind of steel grade with its display names per language.
    /// </summary>
    public class SteelGradeType : ISteelGradeType
    {
        public ISteelGradeType CopyFrom()
        {
            return new SteelGradeType
            {
                Order = Order,
                Type = Type,
                Translations = Translations == null ? null : new Dictionary<String, String>(Translations)
            };
        }

        public Int32 Order { get; set; }

        public SteelGradeTypeEnum Type { get; set; }

        public IDictionary<String, String> Translations { get; set; } = new Dictionary<String, String>();
    }
}
