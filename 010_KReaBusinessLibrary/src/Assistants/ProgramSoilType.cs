/*
 * Keeps a table that maps each soil state to a unitless coefficient, and maps each state back to
 * its soil family. Instance returns one shared object, built when the type is initialised. The
 * constructor is also public, so separate instances with their own tables can be created.
 * SoilTypes can be edited or replaced through its setter.
 */
using System.Collections.Generic;
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Assistants
{
    public sealed class ProgramSoilType
    {
        #region Fields
        /// <summary>
        /// Built once by the static initialiser and returned by Instance on every call.
        /// </summary>
        private static readonly ProgramSoilType m_Instance = new ProgramSoilType();

        public static ProgramSoilType Instance { get { return m_Instance; } }
        #endregion

        /// <summary>
        /// Soil families. Each EnumSoilTypeState name starts with one of these names.
        /// </summary>
        public enum EnumSoilType
        {
            Tourbe,
            Argile,
            Limon,
            Sable,
            SableEtGraviers,
            Roche
        }

        /// <summary>
        /// Not every family has the same states: Tourbe has only one, SableEtGraviers has no
        /// SousConsolide, and Roche uses four fracture and weathering states instead of
        /// consolidation.
        /// </summary>
        public enum EnumSoilTypeState
        {
            Tourbe_NormalementConsolide,

            Argile_SurConsolide,
            Argile_NormalementConsolide,
            Argile_SousConsolide,

            Limon_SurConsolide,
            Limon_NormalementConsolide,
            Limon_SousConsolide,

            Sable_SurConsolide,
            Sable_NormalementConsolide,
            Sable_SousConsolide,

            SableEtGraviers_SurConsolide,
            SableEtGraviers_NormalementConsolide,

            Roche_TresPeuFracture,
            Roche_Normal,
            Roche_TresFracture,
            Roche_TresAltere
        }

        /// <summary>
        /// Keyed by state. Each Data uses the state's name as its symbol and holds a SansUnite
        /// coefficient between 0.25 and 1.00.
        /// </summary>
        public Dictionary<EnumSoilTypeState, Data> SoilTypes { get; set; }

        public ProgramSoilType()
        {
            // Dictionary.Add throws on a duplicate key, so each state may appear only once below.
            // All sixteen states are present, so looking up any defined state succeeds.
            this.SoilTypes = new Dictionary<EnumSoilTypeState, Data>();

            this.SoilTypes.Add(EnumSoilTypeState.Tourbe_NormalementConsolide, new Data("Tourbe_NormalementConsolide", 1.00, EnumDataType.SansUnite));

            // Within the clay, silt, sand and sand-and-gravel families, the value never rises from
            // SurConsolide through NormalementConsolide to SousConsolide. Argile, for example,
            // goes 1.00, 0.67, 0.50.
            this.SoilTypes.Add(EnumSoilTypeState.Argile_SurConsolide, new Data("Argile_SurConsolide", 1.00, EnumDataType.SansUnite));
            this.SoilTypes.Add(EnumSoilTypeState.Argile_NormalementConsolide, new Data("Argile_NormalementConsolide", 0.67, EnumDataType.SansUnite));
            this.SoilTypes.Add(EnumSoilTypeState.Argile_SousConsolide, new Data("Argile_SousConsolide", 0.50, EnumDataType.SansUnite));

            this.SoilTypes.Add(EnumSoilTypeState.Limon_SurConsolide, new Data("Limon_SurConsolide", 0.67, EnumDataType.SansUnite));
            this.SoilTypes.Add(EnumSoilTypeState.Limon_NormalementConsolide, new Data("Limon_NormalementConsolide", 0.50, EnumDataType.SansUnite));
            this.SoilTypes.Add(EnumSoilTypeState.Limon_SousConsolide, new Data("Limon_SousConsolide", 0.50, EnumDataType.SansUnite));

            this.SoilTypes.Add(EnumSoilTypeState.Sable_SurConsolide, new Data("Sable_SurConsolide", 0.50, EnumDataType.SansUnite));
            this.SoilTypes.Add(EnumSoilTypeState.Sable_NormalementConsolide, new Data("Sable_NormalementConsolide", 0.33, EnumDataType.SansUnite));
            this.SoilTypes.Add(EnumSoilTypeState.Sable_SousConsolide, new Data("Sable_SousConsolide", 0.33, EnumDataType.SansUnite));

            this.SoilTypes.Add(EnumSoilTypeState.SableEtGraviers_SurConsolide, new Data("SableEtGraviers_SurConsolide", 0.33, EnumDataType.SansUnite));
            this.SoilTypes.Add(EnumSoilTypeState.SableEtGraviers_NormalementConsolide, new Data("SableEtGraviers_NormalementConsolide", 0.25, EnumDataType.SansUnite));

            this.SoilTypes.Add(EnumSoilTypeState.Roche_TresPeuFracture, new Data("Roche_TresPeuFracture", 0.67, EnumDataType.SansUnite));
            this.SoilTypes.Add(EnumSoilTypeState.Roche_Normal, new Data("Roche_Normal", 0.50, EnumDataType.SansUnite));
            this.SoilTypes.Add(EnumSoilTypeState.Roche_TresFracture, new Data("Roche_TresFracture", 0.33, EnumDataType.SansUnite));
            this.SoilTypes.Add(EnumSoilTypeState.Roche_TresAltere, new Data("Roche_TresAltere", 0.67, EnumDataType.SansUnite));

        }

        /// <summary>
        /// Groups states by family through case fall-through. The default arm shares the Roche
        /// return, so a value outside the enum, such as (EnumSoilTypeState)99, also maps to Roche.
        /// </summary>
        public EnumSoilType GetSoilTypeNameFromState(EnumSoilTypeState state)
        {
            switch (state)
            {
                case EnumSoilTypeState.Tourbe_NormalementConsolide:
                    return EnumSoilType.Tourbe;
                case EnumSoilTypeState.Argile_SurConsolide:
                case EnumSoilTypeState.Argile_NormalementConsolide:
                case EnumSoilTypeState.Argile_SousConsolide:
                    return EnumSoilType.Argile;
                case EnumSoilTypeState.Limon_SurConsolide:
                case EnumSoilTypeState.Limon_NormalementConsolide:
                case EnumSoilTypeState.Limon_SousConsolide:
                    return EnumSoilType.Limon;
                case EnumSoilTypeState.Sable_SurConsolide:
                case EnumSoilTypeState.Sable_NormalementConsolide:
                case EnumSoilTypeState.Sable_SousConsolide:
                    return EnumSoilType.Sable;
                case EnumSoilTypeState.SableEtGraviers_SurConsolide:
                case EnumSoilTypeState.SableEtGraviers_NormalementConsolide:
                    return EnumSoilType.SableEtGraviers;
                case EnumSoilTypeState.Roche_TresPeuFracture:
                case EnumSoilTypeState.Roche_Normal:
                case EnumSoilTypeState.Roche_TresFracture:
                case EnumSoilTypeState.Roche_TresAltere:
                default:
                    return EnumSoilType.Roche;
            }
        }
    }
}
