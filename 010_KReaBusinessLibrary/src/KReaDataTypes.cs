/*
 * Builds, on demand, the lookup table that pairs each data type in EnumDataType with a DataType
 * describing how that quantity is labelled in each of the four unit systems MetricSystem1_KN,
 * MetricSystem2_MN, MetricSystem3_t and Imperial. The single static method first creates a new
 * Dictionary. For each data type it constructs a DataType, fills its DataTypeUnitSystemDetails
 * with one DataTypeUnitSystemDetailWithLength per unit system, and adds it under its own enum key.
 * Unit labels come from Project.Localizer in the Messages group and are read while the method
 * runs, so the text is whatever the localizer returns at that moment. No state is kept between
 * calls.
 */
#region Imports

using System.Collections.Generic;

using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

#endregion

namespace KReaBusinessLibrary
{
    /// <summary>
    /// Holds no fields, so nothing is cached. Every caller that wants the table must call
    /// InitializeProgramDataTypes and keep the result itself. Two calls yield two separate
    /// dictionaries whose DataType objects are not shared.
    /// </summary>
    public static class KReaDataTypes
    {
        #region Public methods

        /// <summary>
        /// Returns a new dictionary with one entry per data type set up below. An EnumDataType
        /// value that is not added here is absent, so looking it up with the indexer throws
        /// KeyNotFoundException and TryGetValue returns false. Every entry's details are keyed by
        /// the same four unit systems, added in the same order. Dictionary.Add rejects a key
        /// already present with ArgumentException, so adding a data type twice, or a unit system
        /// twice within one data type, makes the whole call fail rather than overwrite.
        /// </summary>
        public static Dictionary<EnumDataType, DataType> InitializeProgramDataTypes()
        {
            // Created empty on each call and returned at the end, so the caller owns it and can
            // change it without affecting later calls.
            Dictionary<EnumDataType, DataType> dataTypes = new Dictionary<EnumDataType, DataType>();
            // Reused for every block. Each block assigns a new DataType, fills it, then adds it to
            // the dictionary before the next assignment replaces the reference, so a block must
            // end with its dataTypes.Add or its object is lost.
            DataType dataType;

            #region CommonDataTypes

            // Types with no physical unit pass an empty string as the label in all four systems.
            // Here the integer passed last is 3 for every system.
            dataType = new DataType(EnumDataType.SansUnite);
            // The unit system is given twice: once as the key in DataTypeUnitSystemDetails and
            // again as the first constructor argument. Every line here passes the same value in
            // both places, and an edit should keep them matching.
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, "", 3));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, "", 3));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, "", 3));
            // Imperial is the fourth and last system added in every block; for unitless types it
            // is set up exactly like the metric ones.
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, "", 3));
            // The key given to dataTypes.Add is the same enum value passed to new DataType at the
            // top of the block. Each block repeats this pairing, and a mismatch would file the
            // DataType under another type's key.
            dataTypes.Add(EnumDataType.SansUnite, dataType);

            // Same empty labels as SansUnite, but the last integer is 9 instead of 3 for all
            // systems.
            dataType = new DataType(EnumDataType.SansUniteNonFormate);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, "", 9));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, "", 9));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, "", 9));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, "", 9));
            dataTypes.Add(EnumDataType.SansUniteNonFormate, dataType);

            // The last integer here is 2, and for Entier it is 0. For the names ending in
            // 2Decimales, SansDecimale, 1Decimale and Entier, the metric values passed are 2, 0, 1
            // and 0, which line up with those names.
            dataType = new DataType(EnumDataType.SansUnite2Decimales);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, "", 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, "", 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, "", 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, "", 2));
            dataTypes.Add(EnumDataType.SansUnite2Decimales, dataType);

            // Entier gets 0 in every system including Imperial, unlike the small-distance types
            // further down, whose Imperial entries use a larger integer than their metric ones.
            dataType = new DataType(EnumDataType.Entier);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, "", 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, "", 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, "", 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, "", 0));
            dataTypes.Add(EnumDataType.Entier, dataType);

            // Distances share one pattern: the three metric systems take the meter label, Imperial
            // takes the foot label, and all four systems get the same integer. DistanceNonFormate
            // uses 15, DistanceCote 2 and MmPreciseDistanceCote 3.
            dataType = new DataType(EnumDataType.DistanceNonFormate);
            // The localizer is indexed with a message key and LocalizedGroup.Messages on every
            // line, so the same key is looked up once per system. Changing a label means changing
            // the key on each line that uses it.
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelMeter", LocalizedGroup.Messages], 15));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMeter", LocalizedGroup.Messages], 15));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelMeter", LocalizedGroup.Messages], 15));
            // Imperial is the only system whose label differs for these distances; its integer
            // stays 15 like the metric entries.
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelFoot", LocalizedGroup.Messages], 15));
            dataTypes.Add(EnumDataType.DistanceNonFormate, dataType);

            // Labels are identical to DistanceNonFormate; only the integer differs, 2 here.
            dataType = new DataType(EnumDataType.DistanceCote);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelFoot", LocalizedGroup.Messages], 2));
            dataTypes.Add(EnumDataType.DistanceCote, dataType);

            // Same meter and foot labels again, with 3 for all four systems.
            dataType = new DataType(EnumDataType.MmPreciseDistanceCote);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelMeter", LocalizedGroup.Messages], 3));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMeter", LocalizedGroup.Messages], 3));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelMeter", LocalizedGroup.Messages], 3));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelFoot", LocalizedGroup.Messages], 3));
            dataTypes.Add(EnumDataType.MmPreciseDistanceCote, dataType);

            // Small distances switch the metric label to millimeter and the Imperial label to
            // inch, and Imperial always gets a larger integer than the metric systems. The pairs
            // are 2 and 3 here, 0 and 2 for PetiteDistanceSansDecimale, and 1 and 2 for
            // PetiteDistance1Decimale.
            dataType = new DataType(EnumDataType.PetiteDistance);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelMilimeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMilimeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelMilimeter", LocalizedGroup.Messages], 2));
            // Imperial entry: inch label with 3, while the metric entries above use 2.
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelInch", LocalizedGroup.Messages], 3));
            dataTypes.Add(EnumDataType.PetiteDistance, dataType);

            // The 0 applies to the metric entries only; the Imperial entry of this block still
            // gets 2.
            dataType = new DataType(EnumDataType.PetiteDistanceSansDecimale);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelMilimeter", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMilimeter", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelMilimeter", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelInch", LocalizedGroup.Messages], 2));
            dataTypes.Add(EnumDataType.PetiteDistanceSansDecimale, dataType);

            // Metric systems use 1 and Imperial uses 2, with the same millimeter and inch keys as
            // the two blocks before.
            dataType = new DataType(EnumDataType.PetiteDistance1Decimale);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelMilimeter", LocalizedGroup.Messages], 1));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMilimeter", LocalizedGroup.Messages], 1));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelMilimeter", LocalizedGroup.Messages], 1));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelInch", LocalizedGroup.Messages], 2));
            dataTypes.Add(EnumDataType.PetiteDistance1Decimale, dataType);

            // Small areas use the square-millimeter label in all metric systems and square-inch
            // for Imperial.
            dataType = new DataType(EnumDataType.PetiteAire);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelSquareMilimeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelSquareMilimeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelSquareMilimeter", LocalizedGroup.Messages], 2));
            // Square-inch entry with 4, two more than the 2 given to the metric square-millimeter
            // entries.
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelSquareInch", LocalizedGroup.Messages], 4));
            dataTypes.Add(EnumDataType.PetiteAire, dataType);

            // Larger areas use square meter and square foot, with 6 in all four systems.
            dataType = new DataType(EnumDataType.Aire);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelSquareMeter", LocalizedGroup.Messages], 6));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelSquareMeter", LocalizedGroup.Messages], 6));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelSquareMeter", LocalizedGroup.Messages], 6));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelSquareFoot", LocalizedGroup.Messages], 6));
            dataTypes.Add(EnumDataType.Aire, dataType);

            // From here on the metric systems also differ from each other in label, not only from
            // Imperial. MetricSystem1_KN uses kilonewton-based keys, MetricSystem2_MN
            // meganewton-based keys and MetricSystem3_t tonne-based keys. For Effort the integers
            // are 2, 4, 2 and 3 in system order, a pattern several later types repeat.
            dataType = new DataType(EnumDataType.Effort);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelKiloNewton", LocalizedGroup.Messages], 2));
            // The meganewton system gets 4 where the kilonewton and tonne systems get 2. In most
            // of the force-based types below, the MetricSystem2_MN integer is two above the
            // MetricSystem1_KN one, for example 0 and 2 for Rigidite or 3 and 5 for
            // IncrementCohesion.
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMegaNewton", LocalizedGroup.Messages], 4));
            // The tonne system matches the kilonewton integer but has its own tonne label key.
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelTonne", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelKips", LocalizedGroup.Messages], 3));
            dataTypes.Add(EnumDataType.Effort, dataType);

            // Pression is the only type built with the constructor overload that takes two labels.
            // The first is a per-square-meter key (ksf for Imperial), the second a per-meter key
            // (kips per foot for Imperial), and the integer follows them.
            dataType = new DataType(EnumDataType.Pression);
            // The second label here is the same key that PoidsSurfacique below uses as its only
            // label in this system.
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelKiloNewtonPerSquareMeter", LocalizedGroup.Messages], Project.Localizer["CommonMessages.UnitLabelKiloNewtonPerMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMegaNewtonPerSquareMeter", LocalizedGroup.Messages], Project.Localizer["CommonMessages.UnitLabelMegaNewtonPerMeter", LocalizedGroup.Messages], 4));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelTonnePerSquareMeter", LocalizedGroup.Messages], Project.Localizer["CommonMessages.UnitLabelTonnePerMeter", LocalizedGroup.Messages], 2));
            // Imperial pairs the ksf key with the kips-per-foot key and uses 3, as Effort's
            // Imperial entry does.
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelKsF", LocalizedGroup.Messages], Project.Localizer["CommonMessages.UnitLabelKipsPerFoot", LocalizedGroup.Messages], 3));
            dataTypes.Add(EnumDataType.Pression, dataType);

            // Uses the per-meter labels alone, with 2, 4 and 2 in the metric systems and 4 for
            // Imperial.
            dataType = new DataType(EnumDataType.PoidsSurfacique);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelKiloNewtonPerMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMegaNewtonPerMeter", LocalizedGroup.Messages], 4));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelTonnePerMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelKipsPerFoot", LocalizedGroup.Messages], 4));
            dataTypes.Add(EnumDataType.PoidsSurfacique, dataType);

            // Cohesion uses the same per-square-meter labels as Pression's first label, with the
            // integers 2, 4, 2 and 3.
            dataType = new DataType(EnumDataType.Cohesion);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelKiloNewtonPerSquareMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMegaNewtonPerSquareMeter", LocalizedGroup.Messages], 4));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelTonnePerSquareMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelKsF", LocalizedGroup.Messages], 3));
            dataTypes.Add(EnumDataType.Cohesion, dataType);

            // The increment variant adds a per-meter suffix to each Cohesion label (ksf per foot
            // for Imperial) and raises every integer by one, giving 3, 5, 3 and 4.
            dataType = new DataType(EnumDataType.IncrementCohesion);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelKiloNewtonPerSquareMeterPerMeter", LocalizedGroup.Messages], 3));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMegaNewtonPerSquareMeterPerMeter", LocalizedGroup.Messages], 5));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelTonnePerSquareMeterPerMeter", LocalizedGroup.Messages], 3));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelKsFPerFoot", LocalizedGroup.Messages], 4));
            dataTypes.Add(EnumDataType.IncrementCohesion, dataType);

            // Per-cube-meter labels for metric and the kcf key for Imperial, with the integers 2,
            // 4, 2 and 3.
            dataType = new DataType(EnumDataType.PoidsVolumique);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelKiloNewtonPerCubeMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMegaNewtonPerCubeMeter", LocalizedGroup.Messages], 4));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelTonnePerCubeMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelKcF", LocalizedGroup.Messages], 3));
            dataTypes.Add(EnumDataType.PoidsVolumique, dataType);

            // Rigidite reuses Cohesion's labels with 0, 2, 0 and 0, so it differs from Cohesion
            // only in the integers.
            dataType = new DataType(EnumDataType.Rigidite);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelKiloNewtonPerSquareMeter", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMegaNewtonPerSquareMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelTonnePerSquareMeter", LocalizedGroup.Messages], 0));
            // Imperial uses the ksf key with 0, matching the kilonewton and tonne entries rather
            // than the 3 used in Cohesion's Imperial entry.
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelKsF", LocalizedGroup.Messages], 0));
            dataTypes.Add(EnumDataType.Rigidite, dataType);

            // Same integers as Rigidite, with the per-cube-meter labels used by PoidsVolumique.
            dataType = new DataType(EnumDataType.RigiditeCylindrique);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelKiloNewtonPerCubeMeter", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMegaNewtonPerCubeMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelTonnePerCubeMeter", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelKcF", LocalizedGroup.Messages], 0));
            dataTypes.Add(EnumDataType.RigiditeCylindrique, dataType);

            // CoefficientReaction has exactly Rigidite's labels and metric integers; only Imperial
            // differs, with 3 instead of 0.
            dataType = new DataType(EnumDataType.CoefficientReaction);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelKiloNewtonPerSquareMeter", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMegaNewtonPerSquareMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelTonnePerSquareMeter", LocalizedGroup.Messages], 0));
            // This Imperial 3 is the only value that separates CoefficientReaction from Rigidite.
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelKsF", LocalizedGroup.Messages], 3));
            dataTypes.Add(EnumDataType.CoefficientReaction, dataType);

            // Increment variant with the per-square-meter-per-meter labels of IncrementCohesion,
            // and the integers 0, 2, 0 and 3.
            dataType = new DataType(EnumDataType.IncrementCoefficientReaction);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelKiloNewtonPerSquareMeterPerMeter", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMegaNewtonPerSquareMeterPerMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelTonnePerSquareMeterPerMeter", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelKsFPerFoot", LocalizedGroup.Messages], 3));
            dataTypes.Add(EnumDataType.IncrementCoefficientReaction, dataType);

            // Force-times-square-meter labels (kip square foot for Imperial) with 0, 2, 0 and 0.
            dataType = new DataType(EnumDataType.ProduitInertie);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelKiloNewtonSquareMeter", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMegaNewtonSquareMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelTonneSquareMeter", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelKipSquareFoot", LocalizedGroup.Messages], 0));
            dataTypes.Add(EnumDataType.ProduitInertie, dataType);

            // Raideur uses the same per-meter labels as PoidsSurfacique, but with 0, 2, 0 and 0.
            dataType = new DataType(EnumDataType.Raideur);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelKiloNewtonPerMeter", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMegaNewtonPerMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelTonnePerMeter", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelKipsPerFoot", LocalizedGroup.Messages], 0));
            dataTypes.Add(EnumDataType.Raideur, dataType);

            // Force-times-length labels with the Effort pattern of 2, 4, 2 and 3.
            dataType = new DataType(EnumDataType.Moment);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelKiloNewtonMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMegaNewtonMeter", LocalizedGroup.Messages], 4));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelTonneMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelKipsFoot", LocalizedGroup.Messages], 3));
            dataTypes.Add(EnumDataType.Moment, dataType);

            // Moment labels with a per-radian suffix, and the integers 0, 2, 0 and 0.
            dataType = new DataType(EnumDataType.RaideurEnRotation);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelKiloNewtonMeterPerRadian", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelMegaNewtonMeterPerRadian", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelTonneMeterPerRadian", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelKipsFootPerRadian", LocalizedGroup.Messages], 0));
            dataTypes.Add(EnumDataType.RaideurEnRotation, dataType);

            // Rotation and the angle types that follow use one label key for all four systems, so
            // their unit does not change with the unit system. Rotation takes 5 everywhere.
            dataType = new DataType(EnumDataType.Rotation);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelRadian", LocalizedGroup.Messages], 5));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelRadian", LocalizedGroup.Messages], 5));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelRadian", LocalizedGroup.Messages], 5));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelRadian", LocalizedGroup.Messages], 5));
            dataTypes.Add(EnumDataType.Rotation, dataType);

            // Degree label and 2 in every system.
            dataType = new DataType(EnumDataType.Angle);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelDegree", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelDegree", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelDegree", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelDegree", LocalizedGroup.Messages], 2));
            dataTypes.Add(EnumDataType.Angle, dataType);

            // Also a radian unit, but it is read from the separate key UnitLabelRadian2 and set to
            // 6. Changing Rotation's label key or integer therefore leaves this type unchanged.
            dataType = new DataType(EnumDataType.AngleRadian);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelRadian2", LocalizedGroup.Messages], 6));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelRadian2", LocalizedGroup.Messages], 6));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelRadian2", LocalizedGroup.Messages], 6));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelRadian2", LocalizedGroup.Messages], 6));
            dataTypes.Add(EnumDataType.AngleRadian, dataType);

            // Percent label and 2 for all systems.
            dataType = new DataType(EnumDataType.Pourcentage);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelPourcent", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelPourcent", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelPourcent", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelPourcent", LocalizedGroup.Messages], 2));
            dataTypes.Add(EnumDataType.Pourcentage, dataType);

            // Inertie keeps one centimeter-to-the-fourth key for all three metric systems and
            // varies only the integer (0, 2, 0). Imperial uses the inch-to-the-fourth key with 1.
            dataType = new DataType(EnumDataType.Inertie);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelCentimeterPowerFour", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelCentimeterPowerFour", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelCentimeterPowerFour", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelInchPowerFour", LocalizedGroup.Messages], 1));
            dataTypes.Add(EnumDataType.Inertie, dataType);

            // Same single label across the metric systems as Inertie, with 0, 1 and 0. Here the
            // MetricSystem2_MN integer is only one above MetricSystem1_KN's, not two. Imperial
            // uses the UnitLabelInchCubePerMeter key with 1.
            dataType = new DataType(EnumDataType.ModulePile);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelCentimeterCubePerMeter", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelCentimeterCubePerMeter", LocalizedGroup.Messages], 1));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelCentimeterCubePerMeter", LocalizedGroup.Messages], 0));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelInchCubePerMeter", LocalizedGroup.Messages], 1));
            dataTypes.Add(EnumDataType.ModulePile, dataType);

            // One kilogram-per-square-meter key for all metric systems with 1, 3 and 1. Imperial
            // uses the pound-per-square-foot key with 1.
            dataType = new DataType(EnumDataType.PoidsPile);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelKgPerSquareMeter", LocalizedGroup.Messages], 1));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelKgPerSquareMeter", LocalizedGroup.Messages], 3));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelKgPerSquareMeter", LocalizedGroup.Messages], 1));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelLbPerSquareFoot", LocalizedGroup.Messages], 1));
            dataTypes.Add(EnumDataType.PoidsPile, dataType);

            // Each system has its own label key: newton, kilonewton and kilogram per square
            // millimeter for metric, and kilopounds per square inch for Imperial. The integers are
            // 2, 4, 2 and 3.
            dataType = new DataType(EnumDataType.LimiteElastique);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelNewtonPerSquareMilimeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelKiloNewtonPerSquareMilimeter", LocalizedGroup.Messages], 4));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelKilogramPerSquareMilimeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelKiloPoundsPerSquareInch", LocalizedGroup.Messages], 3));
            dataTypes.Add(EnumDataType.LimiteElastique, dataType);

            // One pound-per-linear-meter key for all metric systems with 2, 4 and 2, and the
            // pound-per-linear-foot key with 3 for Imperial. This is the last type added before
            // the dictionary is returned.
            dataType = new DataType(EnumDataType.LongueurUnitaireEcran);
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem1_KN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem1_KN, Project.Localizer["CommonMessages.UnitLabelLbPerLinearMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem2_MN, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem2_MN, Project.Localizer["CommonMessages.UnitLabelLbPerLinearMeter", LocalizedGroup.Messages], 4));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.MetricSystem3_t, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.MetricSystem3_t, Project.Localizer["CommonMessages.UnitLabelLbPerLinearMeter", LocalizedGroup.Messages], 2));
            dataType.DataTypeUnitSystemDetails.Add(EnumUnitSystem.Imperial, new DataTypeUnitSystemDetailWithLength(EnumUnitSystem.Imperial, Project.Localizer["CommonMessages.UnitLabelLbPerLinearFoot", LocalizedGroup.Messages], 3));
            dataTypes.Add(EnumDataType.LongueurUnitaireEcran, dataType);

            #endregion


            // The dictionary is returned as built, with no read-only wrapper, so callers can add,
            // replace or remove entries in their own copy.
            return dataTypes;
        }
        #endregion
    }
}
