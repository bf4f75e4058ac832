/*
 * Converts values between the base unit system in which Data stores them and the active display
 * system: Convert goes from base to display and ConvertBack from display to base. MetricSystem1_KN
 * is the base and leaves every value unchanged; MetricSystem2_MN divides force-related types by
 * 1000, MetricSystem3_t divides them by 9.80665, and Imperial multiplies each listed type by its
 * own factor. Types not listed for a system pass through unchanged. The active system comes from a
 * delegate set through InitializeUnitConverter and read on each call, so switching systems needs
 * no reset.
 */
using System;

namespace KReaBusinessLibrary.ConvertibleData
{
    public sealed class UnitConverter
    {
        #region Constantes facteurs de conversion

        /// <summary>
        /// Imperial factors: Convert multiplies the base value by one of these and ConvertBack
        /// divides by it, so each must stay non-zero; e.g. 10 with this factor gives
        /// 32.808398950131235.
        /// </summary>
        public const double DistanceCoteConversionFactor = 3.2808398950131235;
        public const double PetiteDistanceConversionFactor = 0.03937007874015748;
        /// <summary>
        /// Numerically the square of PetiteDistanceConversionFactor, just as the Aire case uses the
        /// square of DistanceCoteConversionFactor.
        /// </summary>
        public const double PetiteAireConversionFactor = 0.0015500031000062;
        public const double EffortConversionFactor = 0.0685217660915761;
        /// <summary>
        /// Pression, PoidsSurfacique, Cohesion and Rigidite share this value, so they convert
        /// identically in Imperial.
        /// </summary>
        public const double PressionConversionFactor = 0.020885434273;
        public const double LimiteElastiqueConversionFactor = 0.145038;
        public const double PoidsSurfaciqueConversionFactor = 0.020885434273;
        public const double CohesionConversionFactor = 0.020885434273;
        /// <summary>
        /// IncrementCohesion, PoidsVolumique, RigiditeCylindrique and CoefficientReaction share
        /// this value.
        /// </summary>
        public const double IncrementCohesionConversionFactor = 0.006365880376076329;
        public const double PoidsVolumiqueConversionFactor = 0.006365880376076329;
        public const double RigiditeConversionFactor = 0.020885434273;
        public const double RigiditeCylindriqueConversionFactor = 0.006365880376076329;
        public const double CoefficientReactionConversionFactor = 0.006365880376076329;
        public const double IncrementCoefficientReactionConversionFactor = 0.001940320338628065;
        public const double ProduitInertieConversionFactor = 0.737562152;
        public const double RaideurConversionFactor = 0.020885434;
        /// <summary>
        /// Moment and RaideurEnRotation share this value; e.g. 10 gives 2.24808944.
        /// </summary>
        public const double MomentConversionFactor = 0.224808944;
        public const double RaideurEnRotationConversionFactor = 0.224808944;
        /// <summary>
        /// Rotation and Angle use 1, so their Imperial cases, AngleRadian included, return the
        /// value unchanged.
        /// </summary>
        public const double RotationConversionFactor = 1;
        public const double AngleConversionFactor = 1;
        public const double InertieConversionFactor = 0.0073228492913678745;
        public const double ModulePileConversionFactor = 0.01860004873212768;
        public const double PoidsPileConversionFactor = 0.20474182056426846;

        #endregion

        /// <summary>
        /// Created by the static initialiser, so Instance normally returns this object; the only
        /// state that affects conversion is the static delegate.
        /// </summary>
        static UnitConverter _Instance = new UnitConverter();

        public static UnitConverter Instance { get { if (_Instance == null) { _Instance = new UnitConverter(); } return _Instance; } }

        /// <summary>
        /// Base to display for the active system; e.g. 2500 for Effort gives 2500 in
        /// MetricSystem1_KN, 2.5 in MetricSystem2_MN, about 254.93 in MetricSystem3_t and about
        /// 171.30 in Imperial.
        /// </summary>
        public double Convert(double dataValue, EnumDataType dataTypeName)
        {
            double dReturn = dataValue;
            // ActiveUnitSystem is read once per call, so one conversion always uses a single
            // system even if the delegate's answer changes.
            switch (ActiveUnitSystem)
            {
                // Only the fifteen types below are scaled in this system; distances, areas, angles
                // and every other type are returned as is.
                case EnumUnitSystem.MetricSystem2_MN:
                    switch (dataTypeName)
                    {
                        case EnumDataType.Effort:
                        case EnumDataType.Pression:
                        case EnumDataType.PoidsSurfacique:
                        case EnumDataType.Cohesion:
                        case EnumDataType.IncrementCohesion:
                        case EnumDataType.PoidsVolumique:
                        case EnumDataType.Rigidite:
                        case EnumDataType.RigiditeCylindrique:
                        case EnumDataType.CoefficientReaction:
                        case EnumDataType.IncrementCoefficientReaction:
                        case EnumDataType.ProduitInertie:
                        case EnumDataType.Raideur:
                        case EnumDataType.Moment:
                        case EnumDataType.RaideurEnRotation:
                        case EnumDataType.LimiteElastique:
                            // Each of these types is divided by the same 1000, e.g. 2500 gives
                            // 2.5; ConvertBack multiplies by 1000.
                            dReturn = dataValue / 1000;
                            break;
                    }
                    break;
                // Same fifteen types as MetricSystem2_MN, scaled by 9.80665 instead of 1000.
                case EnumUnitSystem.MetricSystem3_t:
                    switch (dataTypeName)
                    {
                        case EnumDataType.Effort:
                        case EnumDataType.Pression:
                        case EnumDataType.PoidsSurfacique:
                        case EnumDataType.Cohesion:
                        case EnumDataType.IncrementCohesion:
                        case EnumDataType.PoidsVolumique:
                        case EnumDataType.Rigidite:
                        case EnumDataType.RigiditeCylindrique:
                        case EnumDataType.CoefficientReaction:
                        case EnumDataType.IncrementCoefficientReaction:
                        case EnumDataType.ProduitInertie:
                        case EnumDataType.Raideur:
                        case EnumDataType.Moment:
                        case EnumDataType.RaideurEnRotation:
                        case EnumDataType.LimiteElastique:
                            // e.g. 98.0665 gives 10; ConvertBack multiplies by the same number,
                            // giving 98.0665 back up to floating rounding.
                            dReturn = dataValue / 9.80665;
                            break;
                    }
                    break;
                // Each Imperial type multiplies by its own factor; the type list matches the
                // Imperial list in ConvertBack, so a round trip returns the original value up to
                // floating rounding.
                case EnumUnitSystem.Imperial:
                    switch (dataTypeName)
                    {
                        // Both distance types share one factor; e.g. 10 gives 32.808398950131235.
                        case EnumDataType.DistanceCote:
                        case EnumDataType.MmPreciseDistanceCote:
                            dReturn = dataValue * DistanceCoteConversionFactor;
                            break;
                        // All three small-distance types share one factor; e.g. 25.4 gives 1 up to
                        // floating rounding.
                        case EnumDataType.PetiteDistance:
                        case EnumDataType.PetiteDistanceSansDecimale:
                        case EnumDataType.PetiteDistance1Decimale:
                            dReturn = dataValue * PetiteDistanceConversionFactor;
                            break;
                        case EnumDataType.PetiteAire:
                            dReturn = dataValue * PetiteAireConversionFactor;
                            break;
                        // An area scales with the square of the distance factor: 2 gives 2 ×
                        // 3.2808398950131235², about 21.528.
                        case EnumDataType.Aire:
                            dReturn = dataValue * DistanceCoteConversionFactor * DistanceCoteConversionFactor;
                            break;
                        case EnumDataType.Effort:
                            // e.g. 100 gives 6.85217660915761.
                            dReturn = dataValue * EffortConversionFactor;
                            break;
                        case EnumDataType.Pression:
                            dReturn = dataValue * PressionConversionFactor;
                            break;
                        case EnumDataType.LimiteElastique:
                            // e.g. 200 gives 29.0076.
                            dReturn = dataValue * LimiteElastiqueConversionFactor;
                            break;
                        case EnumDataType.PoidsSurfacique:
                            dReturn = dataValue * PoidsSurfaciqueConversionFactor;
                            break;
                        case EnumDataType.Cohesion:
                            dReturn = dataValue * CohesionConversionFactor;
                            break;
                        case EnumDataType.IncrementCohesion:
                            dReturn = dataValue * IncrementCohesionConversionFactor;
                            break;
                        case EnumDataType.PoidsVolumique:
                            dReturn = dataValue * PoidsVolumiqueConversionFactor;
                            break;
                        case EnumDataType.Rigidite:
                            dReturn = dataValue * RigiditeConversionFactor;
                            break;
                        case EnumDataType.RigiditeCylindrique:
                            dReturn = dataValue * RigiditeCylindriqueConversionFactor;
                            break;
                        case EnumDataType.CoefficientReaction:
                            dReturn = dataValue * CoefficientReactionConversionFactor;
                            break;
                        case EnumDataType.IncrementCoefficientReaction:
                            dReturn = dataValue * IncrementCoefficientReactionConversionFactor;
                            break;
                        case EnumDataType.ProduitInertie:
                            dReturn = dataValue * ProduitInertieConversionFactor;
                            break;
                        case EnumDataType.Raideur:
                            dReturn = dataValue * RaideurConversionFactor;
                            break;
                        case EnumDataType.Moment:
                            dReturn = dataValue * MomentConversionFactor;
                            break;
                        case EnumDataType.RaideurEnRotation:
                            dReturn = dataValue * RaideurEnRotationConversionFactor;
                            break;
                        // Rotation, Angle and AngleRadian multiply by 1, so their values are
                        // unchanged.
                        case EnumDataType.Rotation:
                            dReturn = dataValue * RotationConversionFactor;
                            break;
                        case EnumDataType.Angle:
                            dReturn = dataValue * AngleConversionFactor;
                            break;
                        case EnumDataType.AngleRadian:
                            dReturn = dataValue * AngleConversionFactor;
                            break;
                        case EnumDataType.Inertie:
                            // e.g. 1000 gives about 7.3228.
                            dReturn = dataValue * InertieConversionFactor;
                            break;
                        case EnumDataType.ModulePile:
                            dReturn = dataValue * ModulePileConversionFactor;
                            break;
                        case EnumDataType.PoidsPile:
                            dReturn = dataValue * PoidsPileConversionFactor;
                            break;
                        // Any other type, such as SansUnite, is not converted.
                        default:
                            break;
                    }
                    break;
                // The base system, and any unknown value, return dataValue unchanged.
                case EnumUnitSystem.MetricSystem1_KN:
                default:
                    break;
            }
            return dReturn;
        }

        /// <summary>
        /// Supplies the active unit system; it is static, so one delegate serves every caller in
        /// the process, and it is null until InitializeUnitConverter is called.
        /// </summary>
        private static Func<EnumUnitSystem> _getActiveUnit;

        /// <summary>
        /// A later call replaces the delegate for all callers at once, and passing null restores
        /// the MetricSystem1_KN default.
        /// </summary>
        public static void InitializeUnitConverter(Func<EnumUnitSystem> funcGetActiveUnit)
        {
            _getActiveUnit = funcGetActiveUnit;
        }

        /// <summary>
        /// Falls back to MetricSystem1_KN when no delegate is set, which makes Convert and
        /// ConvertBack return their input unchanged.
        /// </summary>
        public static EnumUnitSystem ActiveUnitSystem { get { return _getActiveUnit?.Invoke() ?? EnumUnitSystem.MetricSystem1_KN; } }

        /// <summary>
        /// Display to base for the active system; Data.TrySetValueFromDisplay calls this after
        /// rounding the typed number.
        /// </summary>
        public double ConvertBack(double dataValue, EnumDataType dataTypeName)
        {
            return ConvertBack(dataValue, dataTypeName, ActiveUnitSystem);
        }

        /// <summary>
        /// Inverse of Convert for the given system, which need not be the active one; e.g. 2.5
        /// Effort in MetricSystem2_MN gives 2500, and 171.304415 in Imperial gives about 2500.
        /// </summary>
        public double ConvertBack(double dataValue, EnumDataType dataTypeName, EnumUnitSystem activeUnitSystem)
        {
            double dReturn = dataValue;
            switch (activeUnitSystem)
            {
                // Multiplies by 1000 for the same fifteen types that Convert divides.
                case EnumUnitSystem.MetricSystem2_MN:
                    switch (dataTypeName)
                    {
                        case EnumDataType.Effort:
                        case EnumDataType.Pression:
                        case EnumDataType.PoidsSurfacique:
                        case EnumDataType.Cohesion:
                        case EnumDataType.IncrementCohesion:
                        case EnumDataType.PoidsVolumique:
                        case EnumDataType.Rigidite:
                        case EnumDataType.RigiditeCylindrique:
                        case EnumDataType.CoefficientReaction:
                        case EnumDataType.IncrementCoefficientReaction:
                        case EnumDataType.ProduitInertie:
                        case EnumDataType.Raideur:
                        case EnumDataType.Moment:
                        case EnumDataType.RaideurEnRotation:
                        case EnumDataType.LimiteElastique:
                            dReturn = dataValue * 1000;
                            break;
                    }
                    break;
                // Multiplies by 9.80665 for the same fifteen types, e.g. 10 gives 98.0665.
                case EnumUnitSystem.MetricSystem3_t:
                    switch (dataTypeName)
                    {
                        case EnumDataType.Effort:
                        case EnumDataType.Pression:
                        case EnumDataType.PoidsSurfacique:
                        case EnumDataType.Cohesion:
                        case EnumDataType.IncrementCohesion:
                        case EnumDataType.PoidsVolumique:
                        case EnumDataType.Rigidite:
                        case EnumDataType.RigiditeCylindrique:
                        case EnumDataType.CoefficientReaction:
                        case EnumDataType.IncrementCoefficientReaction:
                        case EnumDataType.ProduitInertie:
                        case EnumDataType.Raideur:
                        case EnumDataType.Moment:
                        case EnumDataType.RaideurEnRotation:
                        case EnumDataType.LimiteElastique:
                            dReturn = dataValue * 9.80665;
                            break;
                    }
                    break;
                // Divides by the same factors that Convert multiplies by; the case order differs
                // from Convert but the set of types is the same.
                case EnumUnitSystem.Imperial:
                    switch (dataTypeName)
                    {
                        case EnumDataType.LimiteElastique:
                            // e.g. 29.0076 gives 200.
                            dReturn = dataValue / LimiteElastiqueConversionFactor;
                            break;
                        case EnumDataType.MmPreciseDistanceCote:
                        case EnumDataType.DistanceCote:
                            dReturn = dataValue / DistanceCoteConversionFactor;
                            break;
                        case EnumDataType.PetiteDistance:
                        case EnumDataType.PetiteDistance1Decimale:
                        case EnumDataType.PetiteDistanceSansDecimale:
                            dReturn = dataValue / PetiteDistanceConversionFactor;
                            break;
                        case EnumDataType.Aire:
                            // Divides twice by the distance factor, undoing the squared factor
                            // used by Convert; e.g. 21.528 gives about 2.
                            dReturn = dataValue / DistanceCoteConversionFactor / DistanceCoteConversionFactor;
                            break;
                        case EnumDataType.PetiteAire:
                            // e.g. 1 gives about 645.16.
                            dReturn = dataValue / PetiteAireConversionFactor;
                            break;
                        case EnumDataType.Effort:
                            dReturn = dataValue / EffortConversionFactor;
                            break;
                        case EnumDataType.Pression:
                            dReturn = dataValue / PressionConversionFactor;
                            break;
                        case EnumDataType.PoidsSurfacique:
                            dReturn = dataValue / PoidsSurfaciqueConversionFactor;
                            break;
                        case EnumDataType.Cohesion:
                            dReturn = dataValue / CohesionConversionFactor;
                            break;
                        case EnumDataType.IncrementCohesion:
                            dReturn = dataValue / IncrementCohesionConversionFactor;
                            break;
                        case EnumDataType.PoidsVolumique:
                            dReturn = dataValue / PoidsVolumiqueConversionFactor;
                            break;
                        case EnumDataType.Rigidite:
                            dReturn = dataValue / RigiditeConversionFactor;
                            break;
                        case EnumDataType.RigiditeCylindrique:
                            dReturn = dataValue / RigiditeCylindriqueConversionFactor;
                            break;
                        case EnumDataType.CoefficientReaction:
                            dReturn = dataValue / CoefficientReactionConversionFactor;
                            break;
                        case EnumDataType.IncrementCoefficientReaction:
                            dReturn = dataValue / IncrementCoefficientReactionConversionFactor;
                            break;
                        case EnumDataType.ProduitInertie:
                            dReturn = dataValue / ProduitInertieConversionFactor;
                            break;
                        case EnumDataType.Raideur:
                            dReturn = dataValue / RaideurConversionFactor;
                            break;
                        case EnumDataType.Moment:
                            dReturn = dataValue / MomentConversionFactor;
                            break;
                        case EnumDataType.RaideurEnRotation:
                            dReturn = dataValue / RaideurEnRotationConversionFactor;
                            break;
                        // Rotation, Angle and AngleRadian divide by 1 and stay unchanged.
                        case EnumDataType.Rotation:
                            dReturn = dataValue / RotationConversionFactor;
                            break;
                        case EnumDataType.Angle:
                            dReturn = dataValue / AngleConversionFactor;
                            break;
                        case EnumDataType.AngleRadian:
                            dReturn = dataValue / AngleConversionFactor;
                            break;
                        case EnumDataType.Inertie:
                            dReturn = dataValue / InertieConversionFactor;
                            break;
                        case EnumDataType.ModulePile:
                            dReturn = dataValue / ModulePileConversionFactor;
                            break;
                        case EnumDataType.PoidsPile:
                            dReturn = dataValue / PoidsPileConversionFactor;
                            break;
                        // As in Convert, unlisted types pass through unchanged.
                        default:
                            break;
                    }
                    break;
                // The base system needs no conversion.
                case EnumUnitSystem.MetricSystem1_KN:
                default:
                    break;
            }

            return dReturn;
        }
    }
}
