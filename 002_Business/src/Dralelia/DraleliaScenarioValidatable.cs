namespace Business.Dralelia {
    using System.Collections.Generic;
    using Business.Durability.Anchor;
    using Business.Interfaces;
    using Business.Dralelia.Interface;
    using Business.Shared;
    using Business.Shared.Validation;
    using Common;
    using Common.Enums;
    using Common.Language;

    /// <summary>   DraleliaScenario validatable.   </summary>
    public class DraleliaScenarioValidatable : Validatable<IDraleliaScenario, IDraleliaScenario> {
        /// <inheritdoc/>
        public DraleliaScenarioValidatable(IDraleliaScenario item, ISheetPileProvider provider, bool initAll = false) : base(item, provider) {
            // Child validatables are built only when initAll is set, and they stay null otherwise.
            // The head wall exists for every project type except AnchorWall, and the anchor wall
            // only for AnchorWall or HeadWallAndAnchorWall.
            if (initAll) {
                if (item.ProjectType != DraleliaProjectType.AnchorWall) {
                    HeadWall = new DraleliaWallValidatable(item.HeadWall, Item, provider, initAll);
                }
                if (item.ProjectType == DraleliaProjectType.AnchorWall || item.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall) {
                    AnchorWall = new DraleliaWallValidatable(item.AnchorWall, Item, provider, initAll);
                }
                Factors = new EurocodeDraleliaFactorsValidatable(item.Factors, Item, provider, initAll);
                Strut = new StrutValidatable(item.Strut, Item, Item.HeadWall, provider);
                TieRod = new DraleliaTieRodValidatable(Item.TieRods, Item, provider);
                Anchor = new DraleliaAnchorValidatable(Item.Anchor, Item, provider);
                AnchorTieRod = new DraleliaAnchorTieRodValidatable(Item.AnchorTieRod, Item, provider);
                SeismicConditions = new SeismicConditionsValidatable(Item.SeismicConditions, Item, provider);
            }
        }

        /// <summary>   Gets the head wall.  </summary>
        ///
        /// <value> The head wall. </value>
        public DraleliaWallValidatable HeadWall { get; private set; }

        /// <summary>   Gets the anchor wall.   </summary>
        ///
        /// <value> The anchor wall.    </value>
        public DraleliaWallValidatable AnchorWall { get; private set; }

        /// <summary>   Gets the factors.    </summary>
        ///
        /// <value> The factors.    </value>
        public EurocodeDraleliaFactorsValidatable Factors { get; private set; }

        /// <summary>   Gets the strut. </summary>
        ///
        /// <value> The strut.  </value>
        public StrutValidatable Strut { get; private set; }

        /// <summary>   Gets the tie rod.  </summary>
        ///
        /// <value> The tie rod.  </value>
        public DraleliaTieRodValidatable TieRod { get; private set; }

        /// <summary>   Gets the Anchor.  </summary>
        ///
        /// <value> The Anchor.  </value>
        public DraleliaAnchorValidatable Anchor { get; private set; }

        /// <summary>   Gets the anchor tie rod.  </summary>
        ///
        /// <value> The anchor tie rod.  </value>
        public DraleliaAnchorTieRodValidatable AnchorTieRod { get; private set; }

        /// <summary>   Gets the seismic conditions. </summary>
        ///
        /// <value> The seismic conditions. </value>
        public SeismicConditionsValidatable SeismicConditions { get; private set; }

        #region Main Validate Method

        /// <inheritdoc/>
        public override bool InternalValidated() {
            // The checks are joined with a non short-circuit & so every check runs and adds its
            // error even after an earlier one fails.
            return CheckCalculationStep(Item.CalculationStep, Errors)
                & CheckDistanceBetweenWalls(Item.DistanceBetweenWalls, Errors)
                & CheckDeltaE(Item.DeltaF, Errors)
                & CheckHeadWallWaveLoads(Errors)
                & CheckPercentageOfF0(Item.PercentageOfF0, Errors);
        }

        #endregion

        #region Public Methods

        /// <summary>   This method will check if the waves loads on headwall has total height sup to wall's top sheetpile.  </summary>
        /// <param name="errors"> . </param>
        /// <returns>   true if height sup or false if it is not.    </returns>
        public bool CheckHeadWallWaveLoads(List<string> errors = null) {
            // When wave loads are inactive there is nothing to compare against the wall top, so
            // the check passes.
            if (!Item.HeadWall.WaveLoads.IsActive) {
                return true;
            }
            var check = Item.HeadWall.GetWaveDescription().ValidResults;
            if (!check && errors != null) {
                errors.Add(LanguageProvider.GetError("WaveLoadsTotalHeightError"));
            }
            return check;
        }

        /// <summary>   This method will check if the value is a valid CalculationStep.  </summary>
        /// <param name="toCheck">  . </param>
        /// <param name="errors">   . </param>
        /// <returns>   true if value is valid or false if it is not.    </returns>
        public bool CheckCalculationStep(double toCheck, List<string> errors = null) {
            // The value must pass the field range check and must also be strictly positive, so
            // zero is rejected.
            var check = CheckField(DataValueType.CalculationStep, toCheck) && toCheck > 0;
            if (!check && errors != null) {
                errors.Add(LanguageProvider.GetError("CalculationStepGlobalError"));
            }
            return check;
        }

        /// <summary>   This method will check if the value is a valid DistanceBetweenWalls.    </summary>
        /// <param name="toCheck">  . </param>
        /// <param name="errors">   . </param>
        /// <returns>   true if value is valid or false if it is not.    </returns>
        public bool CheckDistanceBetweenWalls(double toCheck, List<string> errors = null) {
            // A distance between walls only matters for the HeadWallAndAnchorWall project type.
            // For every other type this check always passes.
            if (!Item.IsProjectTypeHeadWallAndAnchorWall) {
                return true;
            }
            var check = CheckField(DataValueType.DistanceBetweenWalls, toCheck) && toCheck > 0;
            if (!check && errors != null) {
                errors.Add(LanguageProvider.GetError("DistanceBetweenWallsGlobalError"));
            }
            return check;
        }

        /// <summary>   This method will check if the value is a valid DeltaF.  </summary>
        /// <param name="toCheck">  . </param>
        /// <param name="errors">   . </param>
        /// <returns>   true if value is valid or false if it is not.    </returns>
        public bool CheckDeltaE(double toCheck, List<string> errors = null) {
            // DeltaF applies only under the ClassicalMethod when the overlength is in use. Eurocode7
            // checks a percentage of F0 instead, in CheckPercentageOfF0.
            if (Item.CalculationMethod == DraleliaCalculationMethod.Eurocode7 || !Item.UseOverLength) {
                return true;
            }
            var check = CheckField(DataValueType.DeltaE, toCheck);
            if (!check && errors != null) {
                errors.Add(LanguageProvider.GetError("DeltaFError"));
            }
            return check;
        }

        /// <summary>   This method will check if the value is a valid percentage of F0.   </summary>
        /// <param name="toCheck">  . </param>
        /// <param name="errors">   . </param>
        /// <returns>   true if value is valid or false if it is not.    </returns>
        public bool CheckPercentageOfF0(double toCheck, List<string> errors = null) {
            // The percentage of F0 applies only under Eurocode7 when the overlength is in
            // use. A failure adds the same DeltaFError message as CheckDeltaE.
            if (Item.CalculationMethod == DraleliaCalculationMethod.ClassicalMethod || !Item.UseOverLength) {
                return true;
            }
            var check = CheckField(DataValueType.PercentageOfF0, toCheck);
            if (!check && errors != null) {
                errors.Add(LanguageProvider.GetError("DeltaFError"));
            }
            return check;
        }
        #endregion
    }
}
