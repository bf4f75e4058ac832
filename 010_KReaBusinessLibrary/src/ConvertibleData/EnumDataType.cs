/*
 * Kinds of quantity a Data value holds. Callers pass one with each value, as
 * ParametreValueConverted does, to select conversion and formatting, e.g. DistanceCote for levels
 * and Pression for pressures. The explicit numbers 0 to 34 fix each member's integer value
 * independently of declaration order.
 */
namespace KReaBusinessLibrary.ConvertibleData
{
    public enum EnumDataType
    {
        SansUnite = 0,
        SansUniteNonFormate = 1,
        SansUnite2Decimales = 2,
        Entier = 3,
        DistanceCote = 4,
        MmPreciseDistanceCote = 5,
        PetiteDistance = 6,
        PetiteDistanceSansDecimale = 7,
        PetiteDistance1Decimale = 8,
        Aire = 9,
        PetiteAire = 10,
        Effort = 11,
        Pression = 12,
        PoidsSurfacique = 13,
        Cohesion = 14,
        IncrementCohesion = 15,
        PoidsVolumique = 16,
        Rigidite = 17,
        RigiditeCylindrique = 18,
        CoefficientReaction = 19,
        IncrementCoefficientReaction = 20,
        ProduitInertie = 21,
        Raideur = 22,
        Moment = 23,
        RaideurEnRotation = 24,
        Rotation = 25,
        Angle = 26,
        Inertie = 27,
        ModulePile = 28,
        PoidsPile = 29,
        LimiteElastique = 30,
        Pourcentage = 31,
        DistanceNonFormate = 32,
        LongueurUnitaireEcran = 33,
        AngleRadian = 34,
    }
}
