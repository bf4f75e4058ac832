/*
 * Builds a retaining wall calculation case as a top-down list of wall elements produced by a
 * stress generator, and turns those elements into equilibrium and per-level results. The
 * constructor sorts the wall's soil layers and pressure points from top to bottom and sets the
 * level the wall foot must pass. Derived cases get a generator from PrepareCalculation and grow
 * the list with GenerateWallElementListToEnsureNullResultValue, which adds elements until a chosen
 * result changes sign and then refines the foot by bisection. They may then add the
 * counter-reaction zone below Zc, recompute from the foot with CalculationUpwards, and publish
 * results through GenerateLevelResults. Most helpers change the shared element objects in place,
 * so the order of calls matters, and failures are raised as DraleliaCalculationStoppedException
 * with an error type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common;
using Common.Enums;
using Common.Extensions;
using Kernel.Dralelia.WallCase.ElementCalculation;
using Kernel.Dralelia.WallCase.ElementGeneration;
using Kernel.Dralelia.Utils;

namespace Kernel.Dralelia.WallCase
{
    /// <summary>
    /// Holds one calculation case of a wall; derived classes supply the partial factors and the
    /// equilibrium procedure, and reuse the element-list helpers below.
    /// </summary>
    public abstract class AbstractWallCase : IAbstractWallCase
    {
        /// <summary>
        /// Scenario settings read here are CalculationStep, CalculationMethod, DeltaF and
        /// PercentageOfF0.
        /// </summary>
        protected IDraleliaScenario _draleliaScenario;
        /// <summary>
        /// Upper bound on wall length (top of first element to bottom of last); reaching it ends
        /// the downward search with an error.
        /// </summary>
        protected double _maximumAllowedLength;
        /// <summary>
        /// Passed to every Generator and DraleliaCaseResult created by this case.
        /// </summary>
        protected DraleliaResultCase _resultCase;
        /// <summary>
        /// Written to the console and stored in each DraleliaCaseResult so the result identifies
        /// the wall variant.
        /// </summary>
        protected WallDisplayType _wallType;

        #region Properties
        public virtual IWall Wall { get; set; }
        public DraleliaKernelErrorType Error { get; set; }
        /// <summary>
        /// Reference level passed to every CalculateDownwards call, so moments of all elements are
        /// taken about the same level.
        /// </summary>
        protected virtual double ReferenceLevelForMomentsCalculation { get; set; }
        /// <summary>
        /// Polled by the downward search and the bisection loops; when set, they end and usually
        /// throw CalculationStopped or MaximumLengthExceeded.
        /// </summary>
        public bool StopCalculation { get; set; }

        /// <summary>
        /// The element list must reach strictly below this level before a sign change of the
        /// watched result is accepted as the foot.
        /// </summary>
        public virtual double LevelToBeCrossed { get; set; }
        public IGenerator StressGenerator { get; set; }
        
        public IDraleliaCaseResult WallResult { get; protected set; }
        public List<IWallElement> WallElementItems { get; protected set; }
        public IGlobalEquilibriumResults ClassicalGlobalEquilibriumResults { get; protected set; }
        public IVerticalEquilibriumResults ClassicalVerticalEquilibriumResults { get; protected set; }
        public IKranzResults KranzResults { get; protected set; }
        public virtual double SupportLevel { get; set; }
        public virtual double SupportInclination { get; set; }
        #endregion

        /// <summary>
        /// Factors used by the derived case; GetUnitPartialFactors provides an all-ones set.
        /// </summary>
        public abstract IDraleliaFactors PartialFactors { get; }
        /// <summary>
        /// Implemented by each derived case; it is expected to fill the element list and the
        /// equilibrium results.
        /// </summary>
        public abstract void CalculateEquilibrium();

        #region Construction

        /// <summary>
        /// Stores the inputs and creates empty result holders; when a wall is given it also sorts
        /// its input lists in place, which changes the caller's wall object.
        /// </summary>
        public AbstractWallCase(IDraleliaScenario draleliaScenario, IWall wall, DraleliaResultCase resultCase, WallDisplayType wallType, double maximumAllowedLength)
        {
            _draleliaScenario = draleliaScenario;
            Wall = wall;

            _maximumAllowedLength = maximumAllowedLength;
            _wallType = wallType;
            _resultCase = resultCase;

            WallElementItems = new List<IWallElement>();
            ClassicalGlobalEquilibriumResults = new GlobalEquilibriumResult();
            ClassicalVerticalEquilibriumResults = new VerticalEquilibriumResult();

            if (Wall != null)
            {
                // Example: front ground level Z0 = 10 and DeltaA = 0.5 give 9.5 minus
                // Constants.DeltaLengthForLevelToBeCrossed1, so the foot must lie a little below
                // the lowered front ground.
                LevelToBeCrossed = Wall.FrontSideProperties.Soil.GroundLevel.Z0 - Wall.FrontSideProperties.Soil.GroundLevel.DeltaA - Constants.DeltaLengthForLevelToBeCrossed1;

                // The negated comparison sorts layers by descending ZTop, so index 0 is the
                // highest layer on each side.
                if (wall.BackSideProperties?.Soil?.SoilLayers != null) wall.BackSideProperties.Soil.SoilLayers.Sort(delegate(ISoilLayer x, ISoilLayer y) { return -x.ZTop.CompareTo(y.ZTop); });
                if (wall.FrontSideProperties?.Soil?.SoilLayers != null) wall.FrontSideProperties.Soil.SoilLayers.Sort(delegate(ISoilLayer x, ISoilLayer y) { return -x.ZTop.CompareTo(y.ZTop); });

                // Pressure points are sorted by descending Z, matching the top-down order of the
                // soil layers and the elements.
                if (wall.BackSideProperties?.HydraulicCondition?.Pressures != null) wall.BackSideProperties.HydraulicCondition.Pressures.Sort(delegate(IPressure x, IPressure y) { return -x.Z.CompareTo(y.Z); });
                if (wall.FrontSideProperties?.HydraulicCondition?.Pressures != null) wall.FrontSideProperties.HydraulicCondition.Pressures.Sort(delegate(IPressure x, IPressure y) { return -x.Z.CompareTo(y.Z); });
            }
        }
        #endregion Consruction

        /// <summary>
        /// Prepare wall calculation by preparing stress generator.
        /// </summary>
        /// <param name="wallElementItems">wall element to be prepared</param>
        /// <param name="partialFactors">factors to be used</param>
        /// <param name="considerDeltaA">if Delta A is zero or not</param>
        /// <returns>Generator</returns>
        protected IGenerator PrepareCalculation(List<IWallElement> wallElementItems,  IDraleliaFactors partialFactors, bool considerDeltaA)
        {
            // A new Generator is built on each call; it receives the same scenario, result case
            // and wall, plus the list it will extend and whether DeltaA is taken into account.
            return new Generator(_draleliaScenario, this._resultCase, Wall, partialFactors, wallElementItems, considerDeltaA);
        }

        /// <summary>
        /// Compute the wall length.
        /// </summary>
        /// <param name="wallElementItems">Wall element of the wall</param>
        /// <returns>Wall length as double</returns>
        protected double GetWallLength(List<IWallElement> wallElementItems)
        {
            // Relies on the list being ordered top-down; example: first top Z = 10 and last bottom
            // Z = 2 give 8; an empty list throws.
            return wallElementItems[0].TopResultsLevel.Z - wallElementItems.Last().BottomResultsLevel.Z;
        }

        /// <summary>
        /// Starts a fresh ULS result and replaces WallElementItems with a new empty list; lists
        /// already handed out keep their contents.
        /// </summary>
        protected virtual void GenerateCaseResultsElements()
        {
            WallResult = GetDraleliaUlsCaseResult();
            WallResult.Combination = CombinationType.Uls;
            WallElementItems = new List<IWallElement>();
        }

        protected virtual void GenerateLevelResults()
        {
            // The error is copied in every case, but level results are only filled when there is
            // no error, so a failed case keeps whatever LevelResults it had before.
            WallResult.Error = Error;

            if (Error == DraleliaKernelErrorType.NoError)
            {
                WallResult.LevelResults = GetLevelResults(WallElementItems);
            }
        }

        protected IDraleliaCaseResult GetDraleliaUlsCaseResult()
        {
            return new DraleliaCaseResult(CombinationType.Uls, _resultCase, _wallType) { Combination = CombinationType.Uls, Error = Error };
        }

        protected IDraleliaCaseResult GetDraleliaSlsCaseResult()
        {
            return new DraleliaCaseResult(CombinationType.Sls, _resultCase, _wallType) { Combination = CombinationType.Sls, Error = Error };
        }

        /// <summary>
        /// Gets the pressure and stress results at our wall level.
        /// Be aware that you have to invert the values as we do the calculation from the bottom level to the top level.
        /// </summary>
        /// <param name="listWallElements">wall element item to get the results from</param>
        /// <returns>the pressure and stress results at our wall level (List of IDraleliaLevelResults)</returns>
        protected List<IDraleliaLevelResult> GetLevelResults(List<IWallElement> listWallElements)
        {
            // Elements are computed top-down with the opposite sign convention for displacement
            // and shear, so E and VEd are negated before output; this changes the element objects,
            // and a second call would flip them back.
            List<IDraleliaLevelResult> currentLevelResults = new List<IDraleliaLevelResult>();

            foreach (IWallElement wallElement in listWallElements)
            {
                wallElement.TopResultsLevel.E = -wallElement.TopResultsLevel.E;
                wallElement.BottomResultsLevel.E = -wallElement.BottomResultsLevel.E;
                wallElement.TopResultsLevel.VEd = -wallElement.TopResultsLevel.VEd;
                wallElement.BottomResultsLevel.VEd = -wallElement.BottomResultsLevel.VEd;
            }

            // The first entry is the top of the first element, which skips the earth-pressure
            // folding done by GetCurrentResultsLevel; an empty list throws here.
            currentLevelResults.Add(listWallElements[0].TopResultsLevel);
            for (int i = 0; i <= listWallElements.Count - 1; i++)
            {
                // A top level is emitted only when it differs from the bottom of the element
                // above, so continuous junctions give one entry while a jump, such as at a layer
                // boundary, gives two entries at the same Z.
                if (i > 0 && HaveSameValues(listWallElements[i - 1].BottomResultsLevel, listWallElements[i].TopResultsLevel) == false)
                {
                    IDraleliaLevelResult currentResultsLevel = GetCurrentResultsLevel(listWallElements[i].TopResultsLevel);
                    currentLevelResults.Add(currentResultsLevel);
                }
                // Every bottom level is emitted, so n elements yield between n+1 and 2n entries.
                IDraleliaLevelResult resultsLevel = GetCurrentResultsLevel(listWallElements[i].BottomResultsLevel);

                currentLevelResults.Add(resultsLevel);
            }

            return currentLevelResults;
        }

        /// <summary>
        /// Folds the external horizontal stress plus the counter-passive stress into the active
        /// pressure when the counter stress is positive, and into the passive pressure when it is
        /// negative; at zero nothing changes. Example: counter 3, external 1, active 10 gives
        /// active 14. The passed object is modified and returned.
        /// </summary>
        private IDraleliaLevelResult GetCurrentResultsLevel(IDraleliaLevelResult resultsLevel)
        {
            if (resultsLevel.CounterPassiveReactionHorizontalDistributedStress > 0)
            {
                resultsLevel.ActiveEarthPressure += resultsLevel.ExternalHorizontalDistributedStress + resultsLevel.CounterPassiveReactionHorizontalDistributedStress;
            }
            else if (resultsLevel.CounterPassiveReactionHorizontalDistributedStress < 0)
            {
                resultsLevel.PassiveEarthPressure += resultsLevel.ExternalHorizontalDistributedStress + resultsLevel.CounterPassiveReactionHorizontalDistributedStress;
            }

            return resultsLevel;
        }

        protected void OffsetRotationAndDisplacementDiagramToReachNullDisplacementAtAnchorAndBottomLevel(int iElementWhereAnchorIsLocated, List<IWallElement> listWallElement)
        {
            // Captured before the loop because the loop also changes the anchor element's own E.
            double displacementAtNode = listWallElement[iElementWhereAnchorIsLocated].TopResultsLevel.E;
            // Height from the anchor level down to the wall foot; a zero height would divide by
            // zero below.
            double wallTotalElevation = listWallElement[iElementWhereAnchorIsLocated].TopResultsLevel.Z - listWallElement[listWallElement.Count - 1].BottomResultsLevel.Z;
            double nodeLevel = 0;
            // Subtracts a rigid rotation about the foot: the foot (nodeLevel 0) keeps its
            // displacement and the anchor level ends at zero. Example: anchor displacement 0.02
            // over 10 m gives a rotation shift of 0.002, and a node 5 m above the foot moves by
            // 0.01.
            foreach (IWallElement element in listWallElement)
            {
                nodeLevel = element.TopResultsLevel.Z - listWallElement[listWallElement.Count - 1].BottomResultsLevel.Z;
                element.TopResultsLevel.Rotation -= displacementAtNode / wallTotalElevation;
                element.TopResultsLevel.E -= displacementAtNode / wallTotalElevation * nodeLevel;
                nodeLevel = element.BottomResultsLevel.Z - listWallElement[listWallElement.Count - 1].BottomResultsLevel.Z;
                element.BottomResultsLevel.Rotation -= displacementAtNode / wallTotalElevation;
                element.BottomResultsLevel.E -= displacementAtNode / wallTotalElevation * nodeLevel;
            }
        }

        protected void OffsetAxialLoadDiagram(List<IWallElement> list)
        {
            // Offset that makes NEd at the top of the wall equal the external vertical linear
            // force there. Example: NEd 12 and external force 5 give 7, which is subtracted from
            // every level.
            double axialLoadOffset = list[0].TopResultsLevel.NEd - list[0].TopResultsLevel.ExternalVerticalLinearForce;

            foreach (IWallElement element in list)
            {
                element.TopResultsLevel.NEd -= axialLoadOffset;
                element.BottomResultsLevel.NEd -= axialLoadOffset;
            }
        }

        /// <summary>
        /// Returns the index of the first element whose top Z matches anchorLevel within
        /// Constants.DoubleAccuracy; the last element is not checked, and no match returns 0, which
        /// looks the same as a match on the first element.
        /// </summary>
        protected int GetElementWhereAnchorIsLocatedAtTopLevel(double anchorLevel)
        {
            int IelementWhereAnchorIsLocated = 0;
            for (int i = 0; i < WallElementItems.Count - 1; i++)
            {
                if (Math.Abs(WallElementItems[i].TopResultsLevel.Z - anchorLevel) < Constants.DoubleAccuracy)
                {
                    IelementWhereAnchorIsLocated = i;
                    break;
                }
            }

            return IelementWhereAnchorIsLocated;
        }

        /// <summary>
        /// Extends the list one element at a time until the wall is below LevelToBeCrossed and the
        /// watched result changes sign between the last two elements, within the maximum length and
        /// while StopCalculation is false. It then fixes the foot, either by dropping the last
        /// element or by bisecting it, and applies the HZM reduction.
        /// </summary>
        public List<IWallElement> GenerateWallElementListToEnsureNullResultValue(IGenerator stressGenerator, List<IWallElement> wallElementItems, Func<IDraleliaLevelResult, double> targetResult, Func<IWallElement, double> resultThatOneWantToEqualizeToZero, Func<IWallElement, double> levelToBeComparedToLevelToBeCrossed, bool reinitializeWallElementItems)
        {
            if (reinitializeWallElementItems)
            {
                wallElementItems.Clear();
            }

            // Index of the last element already present (-1 when the list is empty or was
            // cleared); i then tracks the index of each newly appended element.
            int initialWallItemsCount = wallElementItems.Count - 1;
            int i = initialWallItemsCount;
            double currentResultThatCouldBeEqualToZeroAfterInterpolation;
            double currentResultThatCouldBeEqualToZeroBeforeInterpolation;
            double systemValueOfBothElements;

            do
            {
                i++;
                AddNewWallElement(stressGenerator, wallElementItems, true, true);
                // Until two new elements exist, both values are 1, so the product stays positive
                // and the loop cannot stop on a sign change.
                currentResultThatCouldBeEqualToZeroAfterInterpolation = i > initialWallItemsCount + 1 ? resultThatOneWantToEqualizeToZero(wallElementItems[i - 1]) : 1;
                currentResultThatCouldBeEqualToZeroBeforeInterpolation = i > initialWallItemsCount + 1 ? resultThatOneWantToEqualizeToZero(wallElementItems[i]) : 1;
                // A negative product means the watched result changed sign between the previous
                // and the new element. Example: -2 and 3 give -6.
                systemValueOfBothElements = i > initialWallItemsCount + 1 ? currentResultThatCouldBeEqualToZeroAfterInterpolation * currentResultThatCouldBeEqualToZeroBeforeInterpolation : 1;

                

            } while (!StopCalculation && GetWallLength(wallElementItems) <= this._maximumAllowedLength && (!IsCurrentLevelLowerThanTargetLevel(levelToBeComparedToLevelToBeCrossed(wallElementItems.Last()), this.LevelToBeCrossed) || systemValueOfBothElements >= 0));
            // When the length limit is reached, writes the wall type and each element's bottom
            // level and bottom global moment to the console before the errors below are raised.
            if (GetWallLength(wallElementItems) >= _maximumAllowedLength)
            {
                Console.WriteLine();
                Console.WriteLine("{0}", this._wallType);
                foreach (var item in wallElementItems)
                {
                    Console.WriteLine("{0} {1}", item.BottomResultsLevel.Z, item.BottomResultsLevel.GlobalMomentumAtBottomLevel);
                }
            }
            // A user stop raises CalculationStopped, unless MaximumLengthExceeded was already
            // recorded, in which case the length checks below decide.
            if (StopCalculation && Error != DraleliaKernelErrorType.MaximumLengthExceeded)
            {
                throw new DraleliaCalculationStoppedException(DraleliaKernelErrorType.CalculationStopped);
            }
            if (GetWallLength(wallElementItems) >= _maximumAllowedLength)
            {
                // At the length limit, the last watched value rounded to three decimals picks the
                // error: positive means no equilibrium was found, zero or negative means the Gout2
                // error; the classical or improved variant follows the scenario's calculation
                // method.
                if (Math.Round(currentResultThatCouldBeEqualToZeroBeforeInterpolation, 3) > 0)
                {
                    throw new DraleliaCalculationStoppedException(_draleliaScenario.CalculationMethod == DraleliaCalculationMethod.ClassicalMethod
                        ? DraleliaKernelErrorType.DraleliaNoEquilibriumClassic
                        : DraleliaKernelErrorType.DraleliaNoEquilibriumImproved);
                }
                if (Math.Round(currentResultThatCouldBeEqualToZeroBeforeInterpolation, 3) <= 0)
                {
                    throw new DraleliaCalculationStoppedException(_draleliaScenario.CalculationMethod == DraleliaCalculationMethod.ClassicalMethod
                        ? DraleliaKernelErrorType.DraleliaWrongGout2EquilibriumClassic
                        : DraleliaKernelErrorType.DraleliaWrongGout2EquilibriumImproved);
                }
                throw new DraleliaCalculationStoppedException(DraleliaKernelErrorType.MaximumLengthExceeded);
            }

            // The foot decision reads the last two elements.
            IWallElement lastWallElement = wallElementItems[wallElementItems.Count - 2];
            IWallElement currentWallElement = wallElementItems[wallElementItems.Count - 1];

            // When the target level result changes sign across the junction between the last two
            // elements and the last bottom is below LevelToBeCrossed, the wall ends at the
            // previous element's bottom and the last element is dropped.
            if (targetResult != null && (IsCurrentLevelLowerThanTargetLevel(currentWallElement.BottomResultsLevel.Z, LevelToBeCrossed) && (targetResult(lastWallElement.BottomResultsLevel) * targetResult(currentWallElement.TopResultsLevel)) < 0))
            {
                wallElementItems.Remove(wallElementItems.Last());
            }
            else
            {
                // Otherwise the last element is replaced by one whose bottom is found by bisection
                // so the watched result is close to zero.
                IWallElement endingElement = GetEndingElementToEnsureGlobalMomentumEquilibriumAtReferenceLevel(stressGenerator, wallElementItems, resultThatOneWantToEqualizeToZero);
                wallElementItems.Remove(wallElementItems.Last());
                wallElementItems.Add(endingElement);
            }

            // With HZM present, elements whose top lies below the top of the wall minus HzmAzRatio
            // percent of its length get reduced stiffness and vertical stress. Example: length 20
            // and ratio 60 give a 12 m height, so elements starting more than 12 m below the top
            // are changed.
            if (Wall.MainPicker.IsHzmPresent)
            {
                double wallLength = wallElementItems[0].TopResultsLevel.Z - wallElementItems.Last().BottomResultsLevel.Z;
                double sheetHeight = this.Wall.Geometry.HzmAzRatio / 100 * wallLength;
                double levelBelowWhichWeConsiderHZM = wallElementItems[0].TopResultsLevel.Z - sheetHeight;
                foreach (IWallElement element in wallElementItems)
                {
                    if (element.TopResultsLevel.Z < levelBelowWhichWeConsiderHZM)
                    {
                        // Divides EI by Constants.E, scales it by the system width BSyst/1000,
                        // removes twice the sheet inertia IIni times Bs, divides by the system
                        // width again and multiplies by E.
                        element.EI = (Constants.E *
                                    (((element.EI / Constants.E) * Wall.MainPicker.HzmAzCombination.BSyst / 1000) - (2 * Wall.MainPicker.SheetSection.IIni * Wall.MainPicker.SheetSection.Bs)) /
                                    (Wall.MainPicker.HzmAzCombination.BSyst / 1000));
                        // Vertical load removed per element: twice WSspIni/100 times Bs, divided
                        // by the system width, subtracted at both levels of the element.
                        double deltaW = 2 * Wall.MainPicker.SheetSection.WSspIni / 100 * Wall.MainPicker.SheetSection.Bs / (Wall.MainPicker.HzmAzCombination.BSyst / 1000);
                        element.TopResultsLevel.ExternalVerticalDistributedStress -= deltaW;
                        element.BottomResultsLevel.ExternalVerticalDistributedStress -= deltaW;
                        // Each changed element is recalculated on its own after the change;
                        // elements above the HZM level are left as they were.
                        element.CalculateDownwards(ReferenceLevelForMomentsCalculation);
                    }
                }
            }
            return wallElementItems;
        }


        /// <summary>
        /// Bisects the bottom level of the last element between its top and its bottom. Example:
        /// step 0.5, top 3.0 and bottom 2.5 give a first trial at 2.75, then moves of 0.125, 0.0625
        /// and so on.
        /// </summary>
        private IWallElement GetEndingElementToEnsureGlobalMomentumEquilibriumAtReferenceLevel(IGenerator stressGenerator, List<IWallElement> wallElementItems, Func<IWallElement, double> resultThatOneWantToEqualizeToZero)
        {
            IWallElement previousElement = wallElementItems[wallElementItems.Count - 2];
            IWallElement currentWallElement = wallElementItems[wallElementItems.Count - 1];
            IWallElement newWallElement;

            // The top stays fixed; only the bottom level of the candidate moves.
            double levelToBeComparedWith = currentWallElement.TopResultsLevel.Z;
            double levelWhereToCheckMomentumEquilibrium = currentWallElement.BottomResultsLevel.Z;

            double deltaH = _draleliaScenario.CalculationStep / 2;

            // Value of the watched result at the previous element, which is also at the top of the
            // candidate; the sign of each candidate is compared with it.
            double lastGlobalMomentumFromReferenceLevel = resultThatOneWantToEqualizeToZero(previousElement);
            double currentGlobalMomentumFromReferenceLevel = resultThatOneWantToEqualizeToZero(currentWallElement);

            double signValue = 1;
            int count = 0;

            do
            {
                count++;
                // Rounding to 10 decimals keeps repeated halving from leaving float noise in the
                // levels passed to the generator.
                levelWhereToCheckMomentumEquilibrium = Math.Round(levelWhereToCheckMomentumEquilibrium + signValue * deltaH, 10);
                // Each candidate is built fresh from the previous element, so earlier trials never
                // feed into later ones.
                newWallElement = stressGenerator.GetNewLocalizedWallElement(levelToBeComparedWith, levelWhereToCheckMomentumEquilibrium, previousElement, true, true, double.NaN);
                newWallElement.CalculateDownwards(ReferenceLevelForMomentsCalculation);
                currentGlobalMomentumFromReferenceLevel = resultThatOneWantToEqualizeToZero(newWallElement);
                deltaH /= 2;

                // A sign change between the top and the trial level means the zero lies above the
                // trial, so the next move is upward; otherwise it is downward.
                if (lastGlobalMomentumFromReferenceLevel * currentGlobalMomentumFromReferenceLevel < 0)
                {
                    signValue = 1;
                }
                else
                {
                    signValue = -1;
                }
            } while (!StopCalculation && Math.Abs(currentGlobalMomentumFromReferenceLevel) > Constants.DoubleAccuracy && count < Constants.MaximumNumberOfIterations);

            // Hitting the iteration cap, or a user stop when MaximumLengthExceeded is not already
            // the error, raises MaximumLengthExceeded.
            if ((StopCalculation && Error != DraleliaKernelErrorType.MaximumLengthExceeded) || count == Constants.MaximumNumberOfIterations)
            {
                throw new DraleliaCalculationStoppedException(DraleliaKernelErrorType.MaximumLengthExceeded);
            }

            return newWallElement;
        }
        /// <summary>
        /// Renvoie la liste des éléments de voile à convention de signe de calcul modifié 
        /// en ajoutant une pression passive de part et d'autre du point ZC car par soucis de simplification,
        /// la liste des éléments du voile est créée jusqu'à l'horizontale du point Zc
        /// de manière à calculer l'effort N passant par Zc et donc de valider l'hypothèse de la rotation 0 en Zc.
        /// </summary>
        protected List<IWallElement> AddOverLengthForTheCounterReaction(IGlobalEquilibriumResults globalEquilibriumResults, IGenerator stressGenerator, List<IWallElement> wallElementItems, DraleliaCalculationMethod calculationMethod)
        {
            // Index the first element below Zc will take once elements are appended after the
            // current foot.
            globalEquilibriumResults.ZcBelowWallElementIndex = wallElementItems.Count;

            // Ch is the negated shear at the current foot; a negative value raises the classical
            // Gout2 error, whatever the calculation method.
            globalEquilibriumResults.Ch = -wallElementItems.Last().BottomResultsLevel.VEd;
            if (globalEquilibriumResults.Ch < 0)
            {
                throw new DraleliaCalculationStoppedException(DraleliaKernelErrorType.DraleliaWrongGout2EquilibriumClassic);
            }
            globalEquilibriumResults.Zc = wallElementItems.Last().BottomResultsLevel.Z;
            // The half length of the Ch zone is DeltaF for the classical method; for Eurocode7 it
            // is max(PercentageOfF0/100, 0.2) times F0. Example: Z0 = -3 and Zc = -8 give F0 = 5,
            // and 10 percent gives 0.2 × 5 = 1. Other methods leave it unchanged.
            if (calculationMethod == DraleliaCalculationMethod.ClassicalMethod)
            {
                globalEquilibriumResults.ExactHalfLenght = _draleliaScenario.DeltaF;
            }
            else if (calculationMethod == DraleliaCalculationMethod.Eurocode7)
            {
                globalEquilibriumResults.Z0 = this.GetNullDifferentialPressureLevel(wallElementItems);
                globalEquilibriumResults.F0 = globalEquilibriumResults.Z0 - globalEquilibriumResults.Zc;
                globalEquilibriumResults.ExactHalfLenght = Math.Max(_draleliaScenario.PercentageOfF0 / 100, 0.2) * globalEquilibriumResults.F0;
            }

            //--- Calcul des niveaux réels de fin de zone pour Ch
            globalEquilibriumResults.ExactTopLevelZoneCh = globalEquilibriumResults.Zc + globalEquilibriumResults.ExactHalfLenght;
            // One past the index of the first element whose bottom lies below the top of the zone.
            globalEquilibriumResults.FirstWallElementZoneCh = GetFirstWallElementZoneCh(globalEquilibriumResults.ExactTopLevelZoneCh, wallElementItems);

            //--- Ajustement du premier élément de la zone de Ch pour les niveaux exacts
            if (globalEquilibriumResults.FirstWallElementZoneCh == wallElementItems.Count)
            {
                DivideLastWallElementInTwo(stressGenerator, wallElementItems, globalEquilibriumResults.ExactTopLevelZoneCh);
                globalEquilibriumResults.ZcBelowWallElementIndex = wallElementItems.Count;
            }
            else
            {
                // Otherwise the boundary between the element containing the zone top and the next
                // one is moved to the exact level.
                AdjustChTopZone(stressGenerator, globalEquilibriumResults.FirstWallElementZoneCh, globalEquilibriumResults.ExactTopLevelZoneCh, wallElementItems);
            }

            //--- Calcul des niveaux réels de fin de zone pour Ch
            globalEquilibriumResults.ExactBottomLevelZoneCh = globalEquilibriumResults.Zc - globalEquilibriumResults.ExactHalfLenght;

            //--- Ajout des éléments sous le point Zc
            AddMoreWallElementsToEnsureOverLength(stressGenerator, wallElementItems, globalEquilibriumResults.ExactHalfLenght, false, false);
            
            // Zp is the new foot after the extension, so the counter pressure is spread over the
            // height from Zc down to Zp.
            AddCounterReactionPressureOnWallElementItems(globalEquilibriumResults.FirstWallElementZoneCh, globalEquilibriumResults.ZcBelowWallElementIndex, globalEquilibriumResults.Zc, wallElementItems.Last().BottomResultsLevel.Z, globalEquilibriumResults.Ch, wallElementItems);
            
            return wallElementItems;
        }

        /// <summary>
        /// Scinde le dernier élément voile en deux
        /// </summary>
        private void DivideLastWallElementInTwo(IGenerator stressGenerator, List<IWallElement> wallElementItems, double intermediateLevel)
        {
            // The upper neighbour is read at Count - 2, so at least two elements are required;
            // each half is computed from the element directly above it, in order.
            IWallElement immatureLastWallElement = wallElementItems.Last();

            IWallElement firstElementLesserZc = stressGenerator.GetNewWallElementCalculation(true, true, immatureLastWallElement.TopResultsLevel.Z, intermediateLevel, wallElementItems[wallElementItems.Count - 2]);
            firstElementLesserZc.CalculateDownwards(ReferenceLevelForMomentsCalculation);
            IWallElement secondElementLesserZc = stressGenerator.GetNewWallElementCalculation(true, true, intermediateLevel, immatureLastWallElement.BottomResultsLevel.Z, firstElementLesserZc);
            secondElementLesserZc.CalculateDownwards(ReferenceLevelForMomentsCalculation);

            wallElementItems.RemoveAt(wallElementItems.Count - 1);
            wallElementItems.Add(firstElementLesserZc);
            wallElementItems.Add(secondElementLesserZc);
        }

        /// <summary>
        /// Finds the first consecutive pair of element bottoms, below LevelToBeCrossed, where the
        /// differential horizontal pressure changes sign, and interpolates the zero level; if none
        /// is found, returns the top of the first element.
        /// </summary>
        public double GetNullDifferentialPressureLevel(List<IWallElement> listWallElement)
        {
            double hauteurPVZero = listWallElement[0].TopResultsLevel.Z;
            for (int i = 1; i < listWallElement.Count; i++)
            {
                IWallElement elementMd = listWallElement[i - 1];
                IWallElement element = listWallElement[i];
                if (elementMd.BottomResultsLevel.DifferentialHorizontalPressure * element.BottomResultsLevel.DifferentialHorizontalPressure < 0 && element.BottomResultsLevel.Z < LevelToBeCrossed)
                {
                    hauteurPVZero = GetLevelForNullDifferentialPressure(elementMd, element);
                    return hauteurPVZero;
                }
            }

            return hauteurPVZero;
        }

        private double GetLevelForNullDifferentialPressure(IWallElement upperWallElement, IWallElement currentWallElement)
        {
            // Linear interpolation. Example: upper pressure 4 at Z = -2 and current -6 at Z = -4
            // give ratio 0.4, h = 2 and delta 0.8, so the result is -2.8.
            double ratio = upperWallElement.BottomResultsLevel.DifferentialHorizontalPressure / (-currentWallElement.BottomResultsLevel.DifferentialHorizontalPressure + upperWallElement.BottomResultsLevel.DifferentialHorizontalPressure);
            double h = upperWallElement.BottomResultsLevel.Z - currentWallElement.BottomResultsLevel.Z;
            double deltaH = ratio * h;
            return upperWallElement.BottomResultsLevel.Z - deltaH;
        }

        protected void AdjustChTopZone(IGenerator currentStressGenerator, int firstWallElementZoneCh, double exactTopLevelZoneCh, List<IWallElement> currentWallElementsItems)
        {

            // Element k = firstWallElementZoneCh - 1 holds the zone top; its replacement runs from
            // its own top to the exact level and is built on element k - 1, so k must be at least
            // 1.
            IWallElement topElementLesserZc = currentStressGenerator.GetNewWallElementCalculation(true, true, currentWallElementsItems[firstWallElementZoneCh - 1].TopResultsLevel.Z, exactTopLevelZoneCh, currentWallElementsItems[firstWallElementZoneCh - 2]);
            topElementLesserZc.CalculateDownwards(ReferenceLevelForMomentsCalculation);

            // Inserting at k and then removing at k + 1 swaps the old element k for the new top
            // piece.
            currentWallElementsItems.Insert(firstWallElementZoneCh - 1, topElementLesserZc);
            currentWallElementsItems.RemoveAt(firstWallElementZoneCh);

            // The bottom piece runs from the exact level to the bottom of the old element k + 1,
            // so it covers the rest of element k and all of element k + 1; the element count stays
            // the same.
            IWallElement bottomElementLesserZc = currentStressGenerator.GetNewWallElementCalculation(true, true, exactTopLevelZoneCh, currentWallElementsItems[firstWallElementZoneCh].BottomResultsLevel.Z, currentWallElementsItems[firstWallElementZoneCh - 1]);
            bottomElementLesserZc.CalculateDownwards(ReferenceLevelForMomentsCalculation);

            currentWallElementsItems.Insert(firstWallElementZoneCh, bottomElementLesserZc);
            currentWallElementsItems.RemoveAt(firstWallElementZoneCh + 1);

            // The element below, if any, is re-linked to the new bottom piece and recalculated so
            // its starting values follow the change.
            if (firstWallElementZoneCh + 1 < currentWallElementsItems.Count)
            {
                currentWallElementsItems[firstWallElementZoneCh + 1].UpdateUpperWallElement(currentWallElementsItems[firstWallElementZoneCh]);
                currentWallElementsItems[firstWallElementZoneCh + 1].CalculateDownwards(ReferenceLevelForMomentsCalculation);
            }

        }

        protected void AddCounterReactionPressureOnWallElementItems(int firstWallElementZoneCh, int ZcWallElementIndex, double Zc, double Zp, double Ch, List<IWallElement> currentWallElementItems)
        {
            // Uniform counter pressure whose resultant over twice the height Zc - Zp equals Ch.
            // Example: Ch 40, Zc -8 and Zp -9 give 20.
            double pressureValue = Ch / (2 * (Zc - Zp)); // déduit de la zone
            // Angle from the passive DeltaPhi times PhiD of the right soil layer at the element
            // just below Zc, passed through ToRadians; Zc must not be the last element index.
            double valueToApplyToVert = (currentWallElementItems[ZcWallElementIndex].RightSoilElement.SoilLayer.StaticPassive.DeltaPhi * currentWallElementItems[ZcWallElementIndex].RightSoilElement.SoilLayer.PhiD).ToRadians();
            for (int i = firstWallElementZoneCh; i < currentWallElementItems.Count; i++)
            {
                // Horizontal counter stress is added from the first zone element to the foot,
                // above and below Zc.
                currentWallElementItems[i].TopResultsLevel.CounterPassiveReactionHorizontalDistributedStress += pressureValue;
                currentWallElementItems[i].BottomResultsLevel.CounterPassiveReactionHorizontalDistributedStress += pressureValue;

                // Vertical counter stress is added only from Zc downward, at twice the pressure
                // times the tangent of the angle.
                if (i >= ZcWallElementIndex)
                {
                    currentWallElementItems[i].TopResultsLevel.CounterPassiveReactionVerticalDistributedStress += 2 * pressureValue * Math.Tan(valueToApplyToVert);
                    currentWallElementItems[i].BottomResultsLevel.CounterPassiveReactionVerticalDistributedStress += 2 * pressureValue * Math.Tan(valueToApplyToVert);
                }

                // Elements are recalculated top to bottom so each one uses the updated element
                // above it.
                currentWallElementItems[i].CalculateDownwards(ReferenceLevelForMomentsCalculation);
            }
        }

        public void AddMoreWallElementsToEnsureOverLength(IGenerator currentStressGenerator, List<IWallElement> currentWallElementItems, double overLength, bool withSoilOnBothSides, bool includeWaterPressure)
        {
            // Target foot level; the do-while always adds at least one element, even when
            // overLength is zero or negative.
            double expectedZcLevel = currentWallElementItems.Last().BottomResultsLevel.Z - overLength; //Niveau auquel on souhaite calculer le voile au final
            do
            {
                AddNewWallElement(currentStressGenerator, currentWallElementItems, withSoilOnBothSides, includeWaterPressure);
            } while (currentWallElementItems.Last().BottomResultsLevel.Z > expectedZcLevel); //Dès qu'on dépasse Zc

            // On overshoot, the last element is replaced by one ending exactly at the target.
            // Example: foot -8, overLength 1, step 0.4: bottoms -8.4, -8.8 and -9.2, then the last
            // becomes -8.8 to -9.0.
            if (currentWallElementItems.Last().BottomResultsLevel.Z < expectedZcLevel) // On est bien en-dessous du risque, donc il faut recalculer un voile plus court afin d'avoir assez de longueur en fin de voile
            {
                currentWallElementItems.Remove(currentWallElementItems.Last());
                IWallElement currentWallElement = currentStressGenerator.GetNewLocalizedWallElement(currentWallElementItems.Last().BottomResultsLevel.Z, expectedZcLevel, currentWallElementItems.Last(), withSoilOnBothSides, includeWaterPressure, double.NaN);
                currentWallElement.CalculateDownwards(ReferenceLevelForMomentsCalculation);
                currentWallElementItems.Add(currentWallElement);
            }
        }

        /// <summary>
        /// Returns one past the index of the first element whose bottom is below the level, or 0
        /// when none is. Example: bottoms 9, 8 and 7 with level 7.5 return 3.
        /// </summary>
        protected int GetFirstWallElementZoneCh(double exactTopLevelZoneCh, List<IWallElement> currentWallElements)
        {
            int firstWallElementZoneCh = 0;
            for (int i = 0; i < currentWallElements.Count; i++)
            {
                if (currentWallElements[i].BottomResultsLevel.Z < exactTopLevelZoneCh)
                {
                    firstWallElementZoneCh = i + 1;
                    break;
                }
            }
            return firstWallElementZoneCh;
        }

        /// <summary>
        /// Sums the passive-pressure moment changes about the reference level while each element
        /// recomputes its global moment without passive pressure; the factor is -delta / global,
        /// and exactly zero global moment returns 1.
        /// </summary>
        public double GetNewSfOnPassiveEarthPressureToEnsureMomentEquilibrium(List<IWallElement> listWallElement, double referenceLevelMomentEquilibrium)
        {
            double deltaMoment = 0.0;
            double globalMomentFromReferenceLevel;
            double referenceLevelGout2 = referenceLevelMomentEquilibrium;
            foreach (IWallElement element in listWallElement)
            {
                deltaMoment += element.GetDeltaMomentOfPassiveEarthPressureFromReferenceLevel(referenceLevelGout2);
                element.GetGlobalMomentOfAllButPassiveEarthPressureFromReferenceLevel(referenceLevelGout2);
            }
            
            // Read after the loop, so it holds the value recomputed by the last element's call.
            globalMomentFromReferenceLevel = listWallElement.Last().GlobalMomentumFromReferenceLevel;
            if (globalMomentFromReferenceLevel == 0)
            {
                return 1;
            }
            return -deltaMoment / globalMomentFromReferenceLevel;
        }

        /// <summary>
        /// Same approach for horizontal force: the sum of passive resultant changes divided by the
        /// foot shear, which the loop recomputes without passive pressure.
        /// </summary>
        public double GetNewSfOnPassiveEarthPressureToEnsureHorizontalForceEquilibrium(List<IWallElement> listWallElement)
        {
            double deltaEpPassive = 0;
            double globalHorizontalForceAtBottomLevel;
            foreach (IWallElement currentWallElement in listWallElement)
            {
                deltaEpPassive += currentWallElement.GetDeltaResultantPassiveEarthPressure();
                currentWallElement.CalculateElementToGetGlobalHorizontalForceOfAllButPassiveEarthPressure();
            }
            globalHorizontalForceAtBottomLevel = listWallElement.Last().BottomResultsLevel.VEd;

            return deltaEpPassive / globalHorizontalForceAtBottomLevel;
        }

        /// <summary>
        /// Returns a new factor set with every factor at 1 and DifferentiateDestStab off.
        /// </summary>
        public IDraleliaFactors GetUnitPartialFactors()
        {
            return new DraleliaFactors
            {
                DifferentiateDestStab = false,

                ClassicalSf = 1,
                GammaPaDst = 1,
                GammaPaStb = 1,
                GammaPb = 1,
                GammaPwDst = 1,
                GammaPwStb = 1,
                GammaWallWeight = 1,

                FavorableSoilLoads = new LoadsFactors { GammaLoadsSoilG = 1, GammaLoadsSoilQ = 1 },
                UnfavorableSoilLoads = new LoadsFactors { GammaLoadsSoilG = 1, GammaLoadsSoilQ = 1 },
                FavorableWallLoads = new LoadsFactors { GammaLoadsSoilG = 1, GammaLoadsSoilQ = 1 },
                UnfavorableWallLoads = new LoadsFactors { GammaLoadsSoilG = 1, GammaLoadsSoilQ = 1 },

                Drained = new SoilParametersFactors { GammaC = 1, GammaPhi = 1 },
                Undrained = new SoilParametersFactors { GammaC = 1, GammaPhi = 1 },

                GammaKrz = 1,
                GammaAnc = 1,
            };
        }

        /// <summary>
        /// Strict comparison: a level equal to the target is not lower. Example: target 5 and
        /// current 5 give false.
        /// </summary>
        protected bool IsCurrentLevelLowerThanTargetLevel(double currentLevel, double targetLevel)
        {
            return (targetLevel - currentLevel) > 0;
        }

        /// <summary>
        /// Adds a new wall elements.
        /// </summary>
        /// <param name="stressGenerator">Stress Generator</param>
        /// <param name="wallElementItems">list of wall elements</param>
        /// <param name="withSoilOnBothSides">tells wether ot not the element has soil on the front</param>
        /// <param name="includeWaterPressure">tells whether or not the element considers water pressure</param>
        protected void AddNewWallElement(IGenerator stressGenerator, List<IWallElement> wallElementItems, bool withSoilOnBothSides, bool includeWaterPressure)
        {
            // This overload passes no levels; the generator chooses the next element's extent
            // itself.
            var newWallElement = stressGenerator.GetNewWallElementCalculation(withSoilOnBothSides, includeWaterPressure, this.ReferenceLevelForMomentsCalculation);
            newWallElement.CalculateDownwards(ReferenceLevelForMomentsCalculation);

            wallElementItems.Add(newWallElement);
        }

        /// <summary>
        /// Compares 13 quantities within Constants.DoubleAccuracy; the level Z is not among them.
        /// </summary>
        private bool HaveSameValues(IDraleliaLevelResult resultsLevel1, IDraleliaLevelResult resultsLevel2)
        {
            return SameValue(resultsLevel1.E, resultsLevel2.E) && SameValue(resultsLevel1.Rotation, resultsLevel2.Rotation) && SameValue(resultsLevel1.MEd, resultsLevel2.MEd) && SameValue(resultsLevel1.VEd, resultsLevel2.VEd)
                   && SameValue(resultsLevel1.NEd, resultsLevel2.NEd) && SameValue(resultsLevel1.ActiveEarthPressure, resultsLevel2.ActiveEarthPressure) && SameValue(resultsLevel1.PassiveEarthPressure, resultsLevel2.PassiveEarthPressure)
                   && SameValue(resultsLevel1.LeftWaterPressure, resultsLevel2.LeftWaterPressure) && SameValue(resultsLevel1.RightWaterPressure, resultsLevel2.RightWaterPressure)
                   && SameValue(resultsLevel1.DifferentialWaterPressure, resultsLevel2.DifferentialWaterPressure) && SameValue(resultsLevel1.DifferentialHorizontalPressure, resultsLevel2.DifferentialHorizontalPressure) && SameValue(resultsLevel1.DifferentialVerticalPressure, resultsLevel2.DifferentialVerticalPressure) && SameValue(resultsLevel1.WaveLoad, resultsLevel2.WaveLoad);
        }

        private bool SameValue(double value1, double value2)
        {
            return Math.Abs(value1 - value2) < Constants.DoubleAccuracy;
        }

        /// <summary>
        /// Imposes the global-equilibrium foot values on the last element and recomputes every
        /// element upward, each from the element below, then re-zeroes the axial load at the top.
        /// </summary>
        protected List<IWallElement> CalculationUpwards(List<IWallElement> listWallElement, IGlobalEquilibriumResults globalEquilibriumResults)
        {
            listWallElement.Last().BottomResultsLevel.VEd = globalEquilibriumResults.ShearFoot;
            listWallElement.Last().BottomResultsLevel.MEd = globalEquilibriumResults.BendingFoot;
            listWallElement.Last().BottomResultsLevel.Rotation = globalEquilibriumResults.RotationFoot;
            listWallElement.Last().BottomResultsLevel.E = globalEquilibriumResults.DisplacementFoot;
            listWallElement.Last().BottomResultsLevel.NEd = globalEquilibriumResults.AxialLoadFoot;

            // The foot has no element below it, so null is passed and the flag is false.
            listWallElement.Last().CalculateUpwards(null, false);

            // The bottom-to-top order is required because each element reads the finished results
            // of the element below.
            for (int i = listWallElement.Count - 2; i >= 0; i--)
            {
                IWallElement matureUpperWallElement = listWallElement[i + 1];
                listWallElement[i].CalculateUpwards(matureUpperWallElement, true);
            }

            OffsetAxialLoadDiagram(listWallElement);

            return listWallElement;
        }

        protected IVerticalEquilibriumResults FillVerticalEquilibrium(IVerticalEquilibriumResults verticalEquilibriumResults, List<IWallElement> wallElementItems)
        {
            // Copies the foot element's vertical resultants into the given object and returns that
            // same object; the total is the axial load at the foot.
            verticalEquilibriumResults.RvdLeft = wallElementItems.Last().PvLeft;
            verticalEquilibriumResults.RvdRight = wallElementItems.Last().PvRight;
            verticalEquilibriumResults.RvdCh = wallElementItems.Last().PvChd;
            verticalEquilibriumResults.RvdExternal = wallElementItems.Last().PvExternal;
            verticalEquilibriumResults.RvdDeadWeight = wallElementItems.Last().PvDeadWeight;
            verticalEquilibriumResults.RvdTotal = wallElementItems.Last().BottomResultsLevel.NEd;
            return verticalEquilibriumResults;
        }
    }
}
