using System;
using System.Collections.Generic;
using Business.Durability;
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;
using Common.Utils;
using Business.Durability.Interface;

namespace Business.Interfaces
{
    /// <summary>
    /// Contract for the durability checks of a wall: feasibility tests, the check itself, corroded
    /// sections and the section resistances used to judge them.
    /// </summary>
    public interface IDurabilityCalculationProvider
    {
        /// <summary>
        /// détermine si un calcul de durabilité est possible en fonction de la présence des données dans le projet 
        /// </summary>
        bool IsCalculationPossible(IDurabilityScenario scenario, IWall wall, UnitSystem unitSystem, out List<string> errors);

        /// <summary>
        /// détermine si la/les palplanches respectent les contraintes de base 
        /// </summary>
        bool IsSheetPileCorrect(IDurabilityScenario scenario, IWall wall, List<string> errors);

        /// <summary>
        /// détermine si les données externes de calcul de durabilité respectent les contraintes de base 
        /// </summary>
        bool AreExternalDataCorrect(IDurabilityScenario scenario, IWall wall, UnitSystem unitSystem, List<string> errors);

        /// <summary>
        /// Calcul de durabilité
        /// </summary>
        List<IDurabilityCheck> Compute(IDurabilityScenario scenario, IWall wall, List<string> errors);
            
        /// <summary>
        /// Calcul les resultats pour une section
        /// </summary>
        void GetCorrodedSection(IDurabilityScenario scenario, IWall wall, ISheetSection sheetSection, double corrosion, Func<ISheetSection, double, Pair<ISheetSection, ISheetSection>> getSurroundingsFunc = null, List<string> errors = null);

        /// <summary>
        /// Calcul les resultats pour une section a partir d'une coordonnees Z
        /// </summary>
        void GetCorrodedSectionFromZ(IDurabilityScenario scenario, IWall wall, ISheetSection sheetSection, double z, Func<ISheetSection, double, Pair<ISheetSection, ISheetSection>> getSurroundingsFunc = null, List<string> errors = null);

        /// <summary>
        /// Calcul le moment de ruine Mc,Rd ELU
        /// </summary>
        double GetMcRd(ISheetSection section, double betaB, double gamma0, List<string> errors);

        /// <summary>
        /// Calcul le moment de ruine Mv,Rd
        /// </summary>
        double GetMvRd(ISheetSection section, double betaB, double gamma0, double vEd, List<string> errors);

        /// <summary>
        /// Calcul l'effort tranchant resistant en ruine Vpl,Rd
        /// </summary>
        double GetVplRd(ISheetSection section, double gamma0, List<string> errors);

        /// <summary>
        /// Calcul BMC 
        /// </summary>
        double GetBMC(ISheetSection section, double fs, List<string> errors);

        //----------------------------------------------------
        //  Sheet pile tool
        //----------------------------------------------------
        /// <summary>
        /// Calcul les resultats pour toutes les palplanches d'un wall pour toutes les nuances possibles
        /// </summary>
        List<SheetPileTotalResult> ComputeAllSheetPilesForAllSteelGrades(IDurabilityScenario scenario, IWall wall, UnitSystem unitSystem,
            DataBaseSerieType? serie, OptimizationFactorType optimizationFactor, int amLocorFrontFactor, int amLocorBackFactor,
            int a690FrontFactor, int a690BackFactor);

        /// <summary>
        /// Filters the given list down to the sections that pass the scenario for the wall; the
        /// result is a subset of the input list.
        /// </summary>
        List<ISheetSection> GetValidSheetPiles(IDurabilityScenario scenario, IWall wall, List<ISheetSection> sheetPiles, UnitSystem unitSystem);

        /// <summary>
        /// Same filter, but with every section judged in the single steel grade passed in.
        /// </summary>
        List<ISheetSection> GetValidSheetPiles(IDurabilityScenario scenario, IWall wall, List<ISheetSection> sheetPiles,
            ISteelGrade steelGrade, UnitSystem unitSystem);

        /// <summary>
        /// Returns the grades from the given list that make this one section pass for the scenario
        /// and wall.
        /// </summary>
        List<ISteelGrade> GetValidSteelGrade(IDurabilityScenario scenario, UnitSystem unitSystem, IWall wall,
             List<ISteelGrade> steelGrades, ISheetSection sheetSection);

        /// <summary>
        /// The function passed in finds the two catalogue sections around a section for a given
        /// value; with reduce set to false no reduction is asked for.
        /// </summary>
        ISheetSection ReduceSheetPile(IDurabilityScenario scenario, IWall wall, ISheetSection sheetSection, ILoads load,
            Func<ISheetSection, double, Pair<ISheetSection, ISheetSection>> getSurroundingsFunc, List<string> errors, bool reduce = true);

        //----------------------------------------------------
        //  Corrosion
        //----------------------------------------------------
        /// <summary>
        /// calcul l'ensemble des résultats de corrosion
        /// </summary>
        void ComputeCorrosion(IDurabilityScenario corrosionRates, IWall wall, double serviceLife, List<string> errors);
    }
}
