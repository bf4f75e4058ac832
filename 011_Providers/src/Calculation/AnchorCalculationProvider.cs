/*
 * Checks and sizes the anchorage of a sheet-pile wall system for one durability scenario: anchors,
 * bolts, bearing plates, swivels and walings on the head wall and the anchor wall. Before anything
 * is checked or sized, each wall's section is corroded through the durability provider. In anchor
 * mode this uses a total-loss value; otherwise it uses the level Z. ComputeAnchorage builds an
 * AnchorageCheck and runs private validators for each sub-check it marks as needed. Each validator
 * appends messages from LanguageProvider to that sub-check's error list and returns a flag, and
 * the flags are ANDed into isOk. The recommendation methods fill plate and waling values from
 * Eurocode, eccentric or waling checks, and the case lists supply the choices for selection.
 */
using System;
using System.Collections.Generic;
using Application_.Calculators;
using Business;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared;
using Business.Shared.Interface;
using Common;
using Common.Configuration;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Utils;
using Kernel.Durability.Anchoring.ASD;
using Kernel.Durability.Anchoring.Eccentric.SheetPileChecks;
using Kernel.Durability.Anchoring.Eccentric.SheetPileChecks.Interfaces;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.Interfaces;
using Kernel.Durability.Anchoring.Shared;
using Kernel.Durability.Anchoring.Shared.Interfaces;
using UnitsNet;
using IAnchorCase = Business.Durability.Anchor.IAnchorCase;
using IAnchorFixationContext = Business.Durability.Anchor.IAnchorFixationContext;
using ISwivel = Business.Durability.Anchor.ISwivel;
using IWalingContext = Business.Durability.Anchor.IWalingContext;
using Unity;

namespace Providers.Calculation
{
    /// <summary>
    /// Resolved through Unity. Apart from the injected collaborators it holds no state between
    /// calls, and each public method works only on the scenario and anchorage it receives. Plate,
    /// swivel and waling values are stored in metres. The interval calculators work in millimetres,
    /// so values are scaled by 1000 on the way in and on the way out.
    /// </summary>
    public class AnchorCalculationProvider : CalculationProvider, IAnchorCalculationProvider
    {
        /// <summary>
        /// Gives the lower bound of the plate height Ha. CheckPlate enforces it only on the
        /// Eurocode path.
        /// </summary>
        private readonly IHaIntervalValidityCalculator _haIntervalValidityCalculator;
        /// <summary>
        /// Gives the lower bound of the plate width Ba. CheckPlate enforces it only on the Eurocode
        /// path.
        /// </summary>
        private readonly IBaIntervalValidityCalculator _baIntervalValidityCalculator;
        /// <summary>
        /// Gives the lower bound of the plate thickness Ta. It is consulted only for Z piles in
        /// Double_Case_C_A_E with a bolt.
        /// </summary>
        private readonly ITaIntervalValidityCalculator _taIntervalValidityCalculator;
        /// <summary>
        /// Corrodes wall sections. The calls here use it only for its effect on the wall and
        /// section passed in; no return value is read.
        /// </summary>
        private IDurabilityCalculationProvider DurabilityProvider;


        /// <summary>
        /// Unity picks this constructor when it resolves the provider. baseProvider goes to
        /// CalculationProvider.
        /// </summary>
        [InjectionConstructor]
        public AnchorCalculationProvider(IDurabilityCalculationProvider durabilityProvider, 
                                         ISheetPileProvider baseProvider,
                                         IHaIntervalValidityCalculator haIntervalValidityCalculator,
                                         IBaIntervalValidityCalculator baIntervalValidityCalculator,
                                         ITaIntervalValidityCalculator taIntervalValidityCalculator
            ) : base(baseProvider)
        {
            // The collaborators are stored without null checks, so a missing registration only
            // shows up when a method first uses it.
            _haIntervalValidityCalculator = haIntervalValidityCalculator;
            _baIntervalValidityCalculator = baIntervalValidityCalculator;
            _taIntervalValidityCalculator = taIntervalValidityCalculator;
            DurabilityProvider = durabilityProvider;
        }

        /// <summary>
        /// Gets its result by first corroding both walls, then running each validator the
        /// AnchorageCheck flags as needed. The result of each validator is ANDed into isOk with
        /// &amp;=, which always evaluates its right side. Every needed validator therefore runs and
        /// fills its error list even after an earlier one failed. The check is returned whatever
        /// isOk ends up as, so callers read the outcome from isOk and the per-check Errors lists.
        /// </summary>
        public IAnchorageCheck ComputeAnchorage(IDurabilityScenario scenario, IAnchorage anchorage, out bool isOk)
        {
            isOk = true;

            // Both walls are corroded before AnchorageCheck is built and before any validation
            // runs, so everything that reads their sections afterwards sees the reduced section.
            // Anchor mode takes the loss from each wall's SheetPileCorrosion. Otherwise the loss
            // follows from the anchor levels ZHeadWall and ZAnchorWall.
            if (ConfigurationHandler.DurabilityIsAnchorMode)
            {
                DurabilityProvider.GetCorrodedSection(scenario, scenario.HeadWall, scenario.HeadWall.MainPicker.SheetSection, anchorage.HeadWallParameters.SheetPileCorrosion, null, null);
                DurabilityProvider.GetCorrodedSection(scenario, scenario.AnchorWall, scenario.AnchorWall.MainPicker.SheetSection, anchorage.AnchorWallParameters.SheetPileCorrosion, null, null);
            }
            else
            {
                DurabilityProvider.GetCorrodedSectionFromZ(scenario, scenario.HeadWall, scenario.HeadWall.MainPicker.SheetSection, anchorage.ZHeadWall, null, null);
                DurabilityProvider.GetCorrodedSectionFromZ(scenario, scenario.AnchorWall, scenario.AnchorWall.MainPicker.SheetSection, anchorage.ZAnchorWall, null, null);
            }
            // Its *Needed flags decide which validators below run, and each of its sub-checks owns
            // the Errors list its validator writes into. Messages therefore stay grouped per
            // check.
            AnchorageCheck check = new AnchorageCheck(scenario, anchorage);
            if (check.AnchorCheckNeeded)
            {
                // Checks the anchor fixation: partial factors (EC3) or safety factors (ASD),
                // anchor inputs and the head-wall section selection.
                isOk &= IsAnchorFixationCalculationPossible(scenario, anchorage.AnchorContext, anchorage, false, check.AnchorCheck.Errors);
            }

            if (check.BoltCheckNeeded)
            {
                isOk &= IsAnchorFixationCalculationPossible(scenario, anchorage.BoltContext, anchorage, false, check.BoltCheck.Errors);
            }

            if (check.HeadWallWalingCheckNeeded)
            {
                // The head-wall waling is checked on its own context. Missing waling, missing
                // steel grade, S and the safety factor each add their own message.
                isOk &= CheckWaling(scenario, anchorage.HeadWallParameters.WalingContext, check.HeadWallWalingCheck.Errors);
            }

            if (check.HeadWallAnchorItemsCheckNeeded)
            {
                // Anchor items on the head wall. isBolt is false and isAnchorWall is false, so the
                // front plate is validated and the route follows the scenario's
                // AnchorCalculationMethod.
                isOk &= AnchorageItemsCalculationPossible(scenario, anchorage, anchorage.AnchorContext, scenario.HeadWall,
                                                          anchorage.HeadWallParameters, false, false,
                                                          check.HeadWallAnchorItemsCheck.Errors);
            }

            if (check.HeadWallBoltItemsCheckNeeded)
            {
                // Bolt items on the head wall, still with the anchor-wall flag false. With isBolt
                // true, both the front and the back plate of the bolt context are validated.
                isOk &= AnchorageItemsCalculationPossible(scenario, anchorage, anchorage.BoltContext, scenario.HeadWall,
                                                          anchorage.HeadWallParameters, true, false,
                                                          check.HeadWallBoltItemsCheck.Errors);
            }

            if (check.AnchorWallAnchorItemsCheckNeeded)
            {
                // Anchor items on the anchor wall. Because isAnchorWall is true,
                // AnchorageItemsCalculationPossible validates them with the Eurocode rules
                // whatever AnchorCalculationMethod is, and only the back plate is checked.
                isOk &= AnchorageItemsCalculationPossible(scenario, anchorage, anchorage.AnchorContext, scenario.AnchorWall,
                                                          anchorage.AnchorWallParameters, false, true,
                                                          check.AnchorWallAnchorItemsCheck.Errors);
            }

            // The anchor-wall waling is checked on its own context, in the same way as the
            // head-wall waling.
            if (check.AnchorWallWalingCheckNeeded)
            {
                isOk &= CheckWaling(scenario, anchorage.AnchorWallParameters.WalingContext, check.AnchorWallWalingCheck.Errors);
            }

            return check;
        }

        /// <summary>
        /// Fills the SuggestedPlate objects rather than the plates themselves, and calls the waling
        /// method with changeSValue false. The user's plate values and waling S stay as entered,
        /// and only the suggestions and the SMin/SMax bounds change. The boolean results are not
        /// read. A plate that cannot be sized keeps its previous suggestion, or partial values if
        /// an exception was thrown after filling began.
        /// </summary>
        public void GetSuggestedAnchorage(IDurabilityScenario scenario, IAnchorage anchorage)
        {
            // Head-wall anchor front plate.
            GetRecommendedPlate(scenario, scenario.HeadWall, anchorage, anchorage.AnchorContext,
                                anchorage.HeadWallParameters, false, false,
                                anchorage.AnchorContext.FrontPlate.SuggestedPlate);
            // Anchor-wall anchor back plate. With isBackPlate true and isBolt false,
            // GetRecommendedPlate corrodes the section at ZAnchorWall.
            GetRecommendedPlate(scenario, scenario.AnchorWall, anchorage, anchorage.AnchorContext,
                                anchorage.AnchorWallParameters, false, true,
                                anchorage.AnchorContext.BackPlate.SuggestedPlate);
            // Bolt front plate on the head wall.
            GetRecommendedPlate(scenario, scenario.HeadWall, anchorage, anchorage.BoltContext,
                                anchorage.HeadWallParameters, true, false,
                                anchorage.BoltContext.FrontPlate.SuggestedPlate);
            GetRecommendedPlate(scenario, scenario.HeadWall, anchorage, anchorage.BoltContext,
                                anchorage.HeadWallParameters, true, true,
                                anchorage.BoltContext.BackPlate.SuggestedPlate);
            // Waling bounds for both walls. With changeSValue false, S is left untouched.
            GetRecommendedWaling(scenario, scenario.HeadWall, anchorage,
                                 anchorage.HeadWallParameters, false, false);
            GetRecommendedWaling(scenario, scenario.AnchorWall, anchorage,
                                 anchorage.AnchorWallParameters, false, true);
        }



        /// <summary>
        /// Does the same as GetSuggestedAnchorage, but writes the computed dimensions straight into
        /// the plates in use. It also passes changeSValue true, so each waling's S is reset to its
        /// SMin. Any values the user entered for these plates and walings are replaced.
        /// </summary>
        public void GetRecommandedAnchorage(IDurabilityScenario scenario, IAnchorage anchorage)
        {
            GetRecommendedPlate(scenario, scenario.HeadWall, anchorage, anchorage.AnchorContext,
                                anchorage.HeadWallParameters, false, false, anchorage.AnchorContext.FrontPlate);
            GetRecommendedPlate(scenario, scenario.AnchorWall, anchorage, anchorage.AnchorContext,
                                anchorage.AnchorWallParameters, false, true, anchorage.AnchorContext.BackPlate);
            GetRecommendedPlate(scenario, scenario.HeadWall, anchorage, anchorage.BoltContext,
                                anchorage.HeadWallParameters, true, false, anchorage.BoltContext.FrontPlate);
            GetRecommendedPlate(scenario, scenario.HeadWall, anchorage, anchorage.BoltContext,
                                anchorage.HeadWallParameters, true, true, anchorage.BoltContext.BackPlate);
            // changeSValue true: after the bounds are set, S is set to SMin.
            GetRecommendedWaling(scenario, scenario.HeadWall, anchorage,
                                 anchorage.HeadWallParameters, true, false);
            GetRecommendedWaling(scenario, scenario.AnchorWall, anchorage,
                                 anchorage.AnchorWallParameters, true, true);
        }

        /// <summary>
        /// Recomputes the admissible range of the waling value S from a WalingCheck. It returns
        /// quietly, without any message, when the scenario, the section, the anchor context, the
        /// parameters or the waling context is missing.
        /// </summary>
        public void GetRecommendedWaling(IDurabilityScenario scenario, IWall wall,
                                         IAnchorage anchorage, IWallAnchorParameters anchorParameters,
                                         bool changeSValue, bool isAnchorWall)
        {
            if (scenario == null || wall?.MainPicker?.SheetSection == null ||
                anchorage?.AnchorContext == null || anchorParameters == null || anchorParameters.WalingContext == null)
            {
                return;
            }
            // The WalingCheck uses the scenario's waling safety factor and the wall's current
            // section. When this runs after corrosion, the reduced section is what it sees.
            var val = new WalingCheck(scenario, anchorParameters.WalingContext, anchorage,
                                      wall.MainPicker.SheetSection, scenario.WalingSfFactor);
            // SMax depends on which wall is being sized and on whether the scenario has a bolt for
            // these parameters. SMin depends on neither.
            anchorParameters.WalingContext.SMax = val.SMax(isAnchorWall, scenario.HasBolt(anchorParameters));
            anchorParameters.WalingContext.SMin = val.SMin;
            // Setting S to SMin puts it inside the range CheckWaling enforces, as long as SMin ≤
            // SMax. For example, with SMin 0.2 and SMax 0.5, S becomes 0.2 and passes the EC3
            // range test.
            if (changeSValue)
            {
                anchorParameters.WalingContext.S = anchorParameters.WalingContext.SMin;
            }
        }

        /// <summary>
        /// Returns true once the plate has been filled and false when a prerequisite fails. Any
        /// exception is also caught and turned into false, so a half-filled plate is possible. The
        /// local error list is never returned, so callers see only the boolean, never the reason.
        /// </summary>
        public bool GetRecommendedPlate(IDurabilityScenario scenario, IWall wall,
                                        IAnchorage anchorage, IAnchorFixationContext anchorContext,
                                        IWallAnchorParameters wallParameters,
                                        bool isBolt, bool isBackPlate, IPlate plate)
        {
            try
            {
                var errors = new List<string>();

            
                // The || chain short-circuits, so CheckGammaFactors runs only when the sheet pile,
                // the fixation and the needed steel grade are all present. The front plate's grade
                // is required for front plates and the back plate's grade for back plates.
                if (!CheckSheetPile(scenario, anchorage, wall, wallParameters, isBackPlate, errors)
                    || anchorContext.AnchorFixation == null
                    || (anchorContext.FrontPlate?.SteelGrade == null && !isBackPlate)
                    || (anchorContext.BackPlate?.SteelGrade == null && isBackPlate)
                    || !CheckGammaFactors(scenario, errors))
                {
                    return false;
                }
                // The section is corroded again here, so this method gives the same result whether
                // or not ComputeAnchorage ran first.
                if (ConfigurationHandler.DurabilityIsAnchorMode)
                {
                    DurabilityProvider.GetCorrodedSection(scenario, wall, wall.MainPicker.SheetSection, wallParameters.SheetPileCorrosion, null, null);
                }
                else
                {
                    // Only a back plate that is not a bolt uses the anchor-wall level. For
                    // example, isBackPlate true with isBolt false uses ZAnchorWall, while
                    // isBackPlate true with isBolt true, or any front plate, uses ZHeadWall.
                    DurabilityProvider.GetCorrodedSectionFromZ(scenario, wall, wall.MainPicker.SheetSection, isBackPlate && !isBolt ? anchorage.ZAnchorWall : anchorage.ZHeadWall, null, null);
                }
                IAbstractEurocodeAnchorageItemsCheck check = null;

                // The eccentric shortcut covers front plates and every bolt plate. An anchor back
                // plate (isBackPlate true, isBolt false) falls through to the Eurocode sizing
                // below even when the scenario is eccentric.
                if (scenario.AnchorCalculationMethod == AnchorCalculationMethod.Eccentric && (!isBackPlate || isBolt))
                {
                    // The swivel flag only applies to anchors: for a bolt it is always false,
                    // whatever EccentricCase says.
                    SheetPileProvider.FillPlate(anchorContext, AnchorCalculationMethod.Eccentric, plate, isBolt,
                                                !isBolt && wallParameters.EccentricCase.IsSwivelPresent);

                    if (wall?.MainPicker?.SheetSection != null)
                    {
                        // In eccentric mode Ba, Ha and Ta come from the section's default values
                        // instead of a computed suggestion. The other values FillPlate set are
                        // kept.
                        plate.Ba = wall.MainPicker.SheetSection.DefaultBa;
                        plate.Ha = wall.MainPicker.SheetSection.DefaultHa;
                        plate.Ta = wall.MainPicker.SheetSection.DefaultTa;
                    }

                    return true;
                }

                // On this path the plate is always filled with EC35 rules. This includes the
                // anchor back plate of an eccentric scenario.
                SheetPileProvider.FillPlate(anchorContext, AnchorCalculationMethod.EC35, plate, isBolt,
                                            !isBolt && wallParameters.EurocodeCase.IsSwivelPresent);

                if (!isBolt)
                {
                    // The anchor check receives isBackPlate and exposes one PlateCheck for the
                    // side it was asked for.
                    check = new AnchorEurocodeAnchorageItemsCheck(scenario, wall.MainPicker.SheetSection, anchorage,
                                                                  wallParameters,
                                                                  anchorContext, scenario.GammaStandard.GammaFactor,
                                                                  wall.BetaFactors, isBackPlate, scenario.WalingSfFactor);
                }
                else
                {

                    // The bolt check takes no plate-side flag and exposes the front side as
                    // PlateCheck and the back side as BackPlateCheck.
                    check = new BoltEurocodeAnchorageItemsCheck(scenario, wall.MainPicker.SheetSection, anchorage,
                                                                wallParameters,
                                                                anchorContext, scenario.GammaStandard.GammaFactor,
                                                                wall.BetaFactors, scenario.WalingSfFactor);
                }

                // The cast matches the object built above: when isBolt is true, check is a
                // BoltEurocodeAnchorageItemsCheck.
                if (isBolt && isBackPlate)
                {
                    if (((IBoltEurocodeAnchorageItemsCheck)check).BackPlateCheck != null)
                    {
                        plate.Ba = ((IBoltEurocodeAnchorageItemsCheck)check).BackPlateCheck.BaSuggested;
                        plate.Ha = ((IBoltEurocodeAnchorageItemsCheck)check).BackPlateCheck.HaSuggested;
                        plate.Ta = ((IBoltEurocodeAnchorageItemsCheck)check).BackPlateCheck.TaSuggested;
                    }
                }
                else
                {
                    // When the check yields no PlateCheck, Ba, Ha and Ta keep what FillPlate set,
                    // and the method still returns true.
                    if (check.PlateCheck != null)
                    {
                        plate.Ba = check.PlateCheck.BaSuggested;
                        plate.Ha = check.PlateCheck.HaSuggested;
                        plate.Ta = check.PlateCheck.TaSuggested;
                    }
                }

                return true;
            }
            catch (Exception)
            {
                // Every exception from the section, provider or check code ends here as false, so
                // the caller cannot tell it apart from missing input.
                return false;
            }
        }

        /// <summary>
        /// Produces one check per load in wall.Loads, in the same order; a wall with no loads gives
        /// an empty list. Each load is corroded on the result of wall.CopyFrom() rather than on
        /// wall, using the load's own corrosion value or level. Each check is built from that
        /// load's reduced section together with the shared levelChecks and the scenario's partial
        /// factors.
        /// </summary>
        public List<IEccentricSheetPileAtSomePointCheck> ComputeEccentricAtSomePoints(IDurabilityScenario scenario, IWall wall,
                                                                                      List<IAbstractEccentricSheetPileAnchorageItemsCheck> levelChecks)
        {
            var res = new List<IEccentricSheetPileAtSomePointCheck>();
            foreach (var load in wall.Loads)
            {
                IWall wallLoad = wall.CopyFrom();
                if (ConfigurationHandler.DurabilityIsAnchorMode)
                {
                    DurabilityProvider.GetCorrodedSection(scenario, wallLoad, wallLoad.MainPicker.SheetSection, load.Corrosion, null, null);
                }
                else
                {
                    DurabilityProvider.GetCorrodedSectionFromZ(scenario, wallLoad, wallLoad.MainPicker.SheetSection, load.Z, null, null);
                }

                res.Add(new EccentricSheetPileCheckAtSomePointCheck(load, levelChecks, wallLoad.MainPicker.SheetSection,
                                                                    scenario.GammaStandard.GammaFactor));
            }
            return res;
        }

        /// <summary>
        /// Builds new instances on every call, so a caller can change an entry without affecting
        /// later calls. The twelve entries list each single case (74, 75a, 75b, 76) followed by its
        /// swivel variant, then the four double cases.
        /// </summary>
        public List<IEurocodeAnchorCase> GetEurocodeCases()
        {
            return new List<IEurocodeAnchorCase>
            {
                new EurocodeAnchorCase(EnumEurocodeAnchoringCase.Case74),
                new EurocodeAnchorCase(EnumEurocodeAnchoringCase.Case74_Swivel),
                new EurocodeAnchorCase(EnumEurocodeAnchoringCase.Case75a),
                new EurocodeAnchorCase(EnumEurocodeAnchoringCase.Case75a_Swivel),
                new EurocodeAnchorCase(EnumEurocodeAnchoringCase.Case75b),
                new EurocodeAnchorCase(EnumEurocodeAnchoringCase.Case75b_Swivel),
                new EurocodeAnchorCase(EnumEurocodeAnchoringCase.Case76),
                new EurocodeAnchorCase(EnumEurocodeAnchoringCase.Case76_Swivel),
                new EurocodeAnchorCase(EnumEurocodeAnchoringCase.Double_Case_C_A_E),
                new EurocodeAnchorCase(EnumEurocodeAnchoringCase.Double_Case_D_A_E),
                new EurocodeAnchorCase(EnumEurocodeAnchoringCase.Double_Case_E_A_E),
                new EurocodeAnchorCase(EnumEurocodeAnchoringCase.Double_Case_F_A_E)
            };
        }

        /// <summary>
        /// The eccentric cases offered for selection. Case types C, D, E_A_E and F_A_E have a bolt
        /// as well as an anchor, so they are listed with each supported bolt count; the other types
        /// have anchors only.
        /// </summary>
        public List<IEccentricAnchorCase> GetEccentricCases()
        {
            // New instances on every call. Where only NumberOfAnchor is set, NumberOfBolt keeps
            // the value EccentricAnchorCase gives it by default.
            var res = new List<IEccentricAnchorCase>();
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_A) { NumberOfAnchor = 1 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_A) { NumberOfAnchor = 2 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_B) { NumberOfAnchor = 1 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_B) { NumberOfAnchor = 2 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_C_A_E) { NumberOfAnchor = 1 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_C_A_E) { NumberOfAnchor = 2 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_C) { NumberOfAnchor = 1, NumberOfBolt = 1 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_C) { NumberOfAnchor = 1, NumberOfBolt = 2 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_C) { NumberOfAnchor = 2, NumberOfBolt = 1 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_C) { NumberOfAnchor = 2, NumberOfBolt = 2 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_D_A_E) { NumberOfAnchor = 1 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_D_A_E) { NumberOfAnchor = 2 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_D) { NumberOfAnchor = 1, NumberOfBolt = 1 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_D) { NumberOfAnchor = 1, NumberOfBolt = 2 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_D) { NumberOfAnchor = 2, NumberOfBolt = 1 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_D) { NumberOfAnchor = 2, NumberOfBolt = 2 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_E) { NumberOfAnchor = 1 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_E_A_E) { NumberOfAnchor = 1, NumberOfBolt = 1 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_E_A_E) { NumberOfAnchor = 1, NumberOfBolt = 2 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_F) { NumberOfAnchor = 1 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_F_A_E) { NumberOfAnchor = 1, NumberOfBolt = 1 });
            res.Add(new EccentricAnchorCase(AnchorEccentricCaseType.CASE_F_A_E) { NumberOfAnchor = 1, NumberOfBolt = 2 });
            return res;
        }


        /// <summary>
        /// Collects every failing condition instead of stopping at the first one, so the list can
        /// hold several messages for one call. Partial factors are checked only for EC3 and safety
        /// factors only for ASD. The head-wall section selection is checked whichever fixation
        /// context is passed. isBolt only reaches CheckSfFactors.
        /// </summary>
        private bool IsAnchorFixationCalculationPossible(IDurabilityScenario scenario, IAnchorFixationContext anchorLevel, IAnchorage anchorage,
                                                               bool isBolt,
                                                               List<string> errors)
        {
            bool result = true;
            if (scenario.CalculationMethod == CalculationMethod.EC3)
            {
                if (!CheckGammaFactors(scenario, errors))
                {
                    result = false;
                }
            }

            if (!CheckAnchors(scenario, anchorLevel, anchorage, errors))
            {
                result = false;
            }
            // Reads the head wall from the scenario, not from the fixation context, so a missing
            // head-wall section fails bolt checks as well as anchor checks.
            if (scenario.HeadWall.MainPicker.SheetSection == null
                || scenario.HeadWall.MainPicker.SheetSection.Grade == null
                || scenario.HeadWall.MainPicker.SheetSection.Name.IsNullOrEmpty())
            {
                errors.Add(LanguageProvider.GetError("NoSelectionOnSheetPile"));
                result = false;
            }
            // The && skips CheckSfFactors entirely for EC3, so no safety-factor messages can
            // appear under EC3.
            if (scenario.CalculationMethod == CalculationMethod.ASD && !CheckSfFactors(scenario, anchorLevel, isBolt, errors))
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Unlike the other validators, this one returns at the first failed prerequisite. A
        /// missing section therefore hides every anchor message, and an anchor failure hides the
        /// item checks. Under ASD no item validation runs and the result is true once the
        /// prerequisites pass. Otherwise the anchor wall always uses the Eurocode rules, and the
        /// head wall follows AnchorCalculationMethod.
        /// </summary>
        private bool AnchorageItemsCalculationPossible(IDurabilityScenario scenario, IAnchorage anchor, IAnchorFixationContext anchorContext,
                                                       IWall wall, IWallAnchorParameters wallParameters, bool isBolt,
                                                       bool isAnchorWall,
                                                       List<string> errors)
        {
            bool res = true;


            if (!CheckSheetPile(scenario, anchor, wall, wallParameters, isAnchorWall, errors))
            {
                return false;
            }
            if (!CheckAnchors(scenario, anchorContext, anchor, errors))
            {
                return false;
            }
            // The anchor-wall branch ignores the scenario's anchor method, matching
            // GetRecommendedPlate, which sizes the anchor back plate with EC35 rules in both
            // modes.
            if (isAnchorWall)
            {

                if (scenario.CalculationMethod == CalculationMethod.ASD)
                {
                    return res;
                }
                else
                {
                    // isBolt is fixed to false here: only anchors are validated on the anchor
                    // wall.
                    res &= EurocodeIsCalculationPossible(scenario, anchor, anchorContext, wall, wallParameters, false,
                                                         true, errors);
                }

                return res;
            }

            // Head-wall items go to the Eurocode validator for EC35 and to the eccentric validator
            // for any other anchor method.
            if (scenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35)
            {
                if (scenario.CalculationMethod == CalculationMethod.ASD)
                {
                    return res;
                }
                else
                {
                    res &= EurocodeIsCalculationPossible(scenario, anchor, anchorContext, wall, wallParameters, isBolt,
                                                         false, errors);
                }

            }
            else
            {
                if (scenario.CalculationMethod == CalculationMethod.ASD)
                {
                    return res;
                }
                else
                {
                    res &= IsEccentricCalculationPossible(scenario, anchor, anchorContext, wall, wallParameters, isBolt,
                                                          false, errors);
                }

            }
            return res;
        }

        /// <summary>
        /// Chooses plates from the two flags. A head-wall anchor (isAnchorWall false, isBolt false)
        /// checks only the front plate. An anchor-wall anchor (true, false) checks only the back
        /// plate. A bolt (isBolt true) checks both. A swivel is checked only for anchors whose
        /// Eurocode case has one. All failures are collected, and the result is false if any
        /// failed.
        /// </summary>
        private bool EurocodeIsCalculationPossible(IDurabilityScenario scenario, IAnchorage anchor, IAnchorFixationContext anchorContext,
                                                       IWall wall, IWallAnchorParameters wallParameters, bool isBolt,
                                                       bool isAnchorWall, List<string> errors)
        {
            bool result = true;


            // The sheet-pile check is repeated here, so this validator still holds when called on
            // its own.
            if (!CheckSheetPile(scenario, anchor, wall, wallParameters, isAnchorWall, errors))
            {
                result = false;
            }

            // BetaB is read from the wall being checked, not from the scenario.
            if (!CheckField(DataValueType.BetaB, wall.BetaFactors.BetaB))
            {
                errors.Add(LanguageProvider.GetError("IncorrectBetaB"));
                result = false;
            }

            if (!isAnchorWall || isBolt)
            {
                if (!CheckPlate(errors, scenario, anchorContext.FrontPlate, wall.MainPicker.SheetSection, wallParameters, isAnchorWall, isBolt, anchor.ZHeadWall))
                {
                    result = false;
                }

                if (!isBolt && wallParameters.EurocodeCase.IsSwivelPresent)
                {
                    // The swivel is compared with the front plate's suggested swivel, so the
                    // result depends on what that suggestion currently holds.
                    if (!CheckSwivel(errors, scenario, anchorContext.FrontPlate, anchorContext.FrontPlate.Swivel, isAnchorWall, anchor.ZHeadWall))
                    {
                        result = false;
                    }
                }
            }


            if (isAnchorWall || isBolt)
            {
                if (!CheckPlate(errors, scenario, anchorContext.BackPlate, wall.MainPicker.SheetSection, wallParameters, isAnchorWall, isBolt, anchor.ZHeadWall))
                {
                    result = false;
                }

                if (!isBolt && wallParameters.EurocodeCase.IsSwivelPresent)
                {
                    // As for the front plate, but against the back plate's suggested swivel.
                    if (!CheckSwivel(errors, scenario, anchorContext.BackPlate, anchorContext.BackPlate.Swivel, isAnchorWall, anchor.ZHeadWall))
                    {
                        result = false;
                    }
                }
            }
      
            return result;
        }

        /// <summary>
        /// Uses the same front/back plate selection as the Eurocode validator, without the BetaB
        /// and swivel checks. Plate values are judged by CheckPlate with isEuro false unless
        /// isAnchorWall is true, which this class never passes to this method.
        /// </summary>
        private bool IsEccentricCalculationPossible(IDurabilityScenario scenario, IAnchorage anchor, IAnchorFixationContext anchorContext,
                                                IWall wall, IWallAnchorParameters wallParameters, bool isBolt,
                                                bool isAnchorWall, List<string> errors)
        {
            bool result = true;

            if (!CheckSheetPile(scenario, anchor, wall, wallParameters, isAnchorWall, errors))
            {
                result = false;
            }
            if (!CheckField(DataValueType.Ks, anchor.HeadWallParameters.Ks))
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectMainWallValue"), "Ks"));
            }
            
            if ((!isAnchorWall || isBolt) && !CheckPlate(errors, scenario, anchorContext.FrontPlate, wall.MainPicker.SheetSection, wallParameters, isAnchorWall, isBolt, anchor.ZHeadWall))
            {
                result = false;
            }

            if ((isAnchorWall || isBolt) && !CheckPlate(errors, scenario, anchorContext.BackPlate, wall.MainPicker.SheetSection, wallParameters, isAnchorWall, isBolt, anchor.ZHeadWall))
            {
                result = false;
            }

            return result;
        }


        /// <summary>
        /// Reports every missing or invalid waling input rather than stopping at the first. S is
        /// range-checked only for EC3, against the SMin and SMax that GetRecommendedWaling last
        /// stored. The waling safety factor is checked only for ASD.
        /// </summary>
        private bool CheckWaling(IDurabilityScenario scenario, IWalingContext waling, List<string> errors)
        {
            bool result = true;
            if (waling.Waling == null)
            {
                errors.Add(LanguageProvider.GetError("WalingMissing"));
                result = false;
            }
            if (waling.SteelGrade == null)
            {
                errors.Add(LanguageProvider.GetError("SteelGradeWalingMissing"));
                result = false;
            }
            if (scenario.CalculationMethod == CalculationMethod.EC3)
            {
                // NaN is tested explicitly because comparisons with NaN are false, so an unset S
                // would otherwise slip past both bounds. For example, with SMin 0.2, SMax 0.5 and
                // S 0.6, the upper test fails and the message is added.
                if (double.IsNaN(waling.S) || waling.S < waling.SMin || waling.S > waling.SMax)
                {
                    errors.Add(LanguageProvider.GetError("IncorrectWalingValueS"));
                    result = false;
                }
            }

            if (scenario.CalculationMethod == CalculationMethod.ASD)
            {
                if (!CheckField(DataValueType.WalingFS, scenario.WalingSfFactor.Sf))
                {
                    // The message gets the metric minimum and maximum of the same WalingFS
                    // validation data that CheckField tested against.
                    errors.Add(string.Format(LanguageProvider.GetError("IncorrectWalingSf"),
                                             (SheetPileProvider.GetValidationData(DataValueType.WalingFS)).MinValueMetric,
                                             (SheetPileProvider.GetValidationData(DataValueType.WalingFS)).MaxValueMetric));
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns at once when the section, its grade or its name is missing, because every later
        /// test and every caller relies on a selected section. The corrosion loss is required only
        /// in anchor mode. The anchor level must not be above the top of the sheet pile, and MEd is
        /// required only when the Eurocode case needs the local transverse force check.
        /// </summary>
        private bool CheckSheetPile(IDurabilityScenario scenario, IAnchorage anchor, IWall wall, IWallAnchorParameters wallParameters, bool isAnchorWall,
                                        List<string> errors)
        {
            bool result = true;
            if (wall.MainPicker.SheetSection == null || wall.MainPicker.SheetSection.Grade == null || wall.MainPicker.SheetSection.Name.IsNullOrEmpty())
            {
                errors.Add(LanguageProvider.GetError("NoSelectionOnSheetPile"));
                return false;
            }
            if (!CheckField(DataValueType.CorrosionTotalLoss, wallParameters.SheetPileCorrosion) && ConfigurationHandler.DurabilityIsAnchorMode)
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectMainWallValue"), LanguageProvider.Get("TotalLoss")));
                result = false;
            }
            if (!isAnchorWall)
            {
                // For example, with the top at 2.0 and ZHeadWall at 2.5, 2.0 < 2.5 and the error
                // is added. With both at 2.0 the test passes.
                if (wall.Geometry.ZTopSheetPile < anchor.ZHeadWall)
                {
                    errors.Add(string.Format(LanguageProvider.GetError("IncorrectZTopMainWall"), anchor.ZHeadWall));
                    result = false;
                }
            }
            else
            {
                // On the anchor-wall side the top level is read from scenario.AnchorWall, not from
                // the wall passed in.
                if (scenario.AnchorWall.Geometry.ZTopSheetPile < anchor.ZAnchorWall)
                {
                    errors.Add(string.Format(LanguageProvider.GetError("IncorrectZTopAnchorWall"), anchor.ZAnchorWall));
                    result = false;
                }
            }

            // The MEd requirement is taken from the Eurocode case even when the scenario uses the
            // eccentric method.
            if (wallParameters.EurocodeCase.NeedToCheckShearResistanceToLocalTransverseForce && !CheckField(DataValueType.MEd, wallParameters.Load.MEd))
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectMainWallValue"), "Med"));
                result = false;
            }



            return result;
        }

        private bool CheckLoad(List<string> errors, ILoads load)
        {
            bool result = true;
            if (!CheckField(DataValueType.MEd, load.MEd))
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectMainWallValue"), "Med", load.Z));
                result = false;
            }

            if (!CheckField(DataValueType.VEd, load.VEd))
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectMainWallValue"), "Ved", load.Z));
                result = false;
            }

            return result;
        }



        /// <summary>
        /// Each swivel dimension must lie in its validation range and be at least the matching
        /// value on the plate's suggested swivel. The converter handed to CheckField turns a
        /// millimetre figure into metres, for example 150 into 0.15. Wsp is checked only off the
        /// Eurocode path, that is, for the head wall with a non-EC35 method. The level z only feeds
        /// the messages.
        /// </summary>
        private bool CheckSwivel(List<string> errors, IDurabilityScenario scenario, IPlate plate, ISwivel swivel, bool isAnchorWall, double z)
        {
            bool result = true;
            bool isEuro = isAnchorWall || scenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35;
            if (!CheckField(DataValueType.Fy, swivel.Fy))
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectSwivelValue"), "Fy", z.ToString()));
                result = false;
            }
            // The || makes a value out of range fail without the comparison being needed. A value
            // in range but below the suggestion, such as 0.14 against a suggested 0.15, fails too.
            if (!CheckField(DataValueType.Plate, swivel.Bsp, x => Length.FromMillimeters(x).Meters) || swivel.Bsp < plate.SuggestedPlate.Swivel.Bsp)
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectSwivelValue"), "Bsp", z.ToString()));
                result = false;
            }
            if (!CheckField(DataValueType.Plate, swivel.Hsp, x => Length.FromMillimeters(x).Meters) || swivel.Hsp < plate.SuggestedPlate.Swivel.Hsp)
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectSwivelValue"), "Hsp", z.ToString()));
                result = false;
            }
            if (!CheckField(DataValueType.Plate, swivel.Dsp, x => Length.FromMillimeters(x).Meters) || swivel.Dsp < plate.SuggestedPlate.Swivel.Dsp)
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectSwivelValue"), "Dsp", z.ToString()));
                result = false;
            }
            if (!CheckField(DataValueType.PlateT, swivel.Tsp, x => Length.FromMillimeters(x).Meters) || swivel.Tsp < plate.SuggestedPlate.Swivel.Tsp)
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectSwivelValue"), "Tsp", z.ToString()));
                result = false;
            }
            if (!isEuro)
            {
                if (!CheckField(DataValueType.Plate, swivel.Wsp, x => Length.FromMillimeters(x).Meters) || swivel.Wsp < plate.SuggestedPlate.Swivel.Wsp)
                {
                    errors.Add(string.Format(LanguageProvider.GetError("IncorrectSwivelValue"), "Wsp", z.ToString()));
                    result = false;
                }
            }


            return result;
        }

        /// <summary>
        /// Gets its result by testing each plate value against the bound that applies to the chosen
        /// route. isEuro is true for the anchor wall or for EC35. On that path Ba, Ha and Ta have
        /// lower bounds from the interval calculators. Off it, Ba must lie within the section's
        /// MinBa..MaxBa, and D, Da and D' must reach their suggestions. Every failure adds its own
        /// message, and the result is false if any failed.
        /// </summary>
        private bool CheckPlate(List<string> errors, IDurabilityScenario scenario, IPlate plate, ISheetSection sheetSection, IWallAnchorParameters wallParameters,
                                bool isAnchorWall, bool isBolt, double z)
        {
            bool result = true;

            bool isEuro = isAnchorWall || scenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35;

            // The calculators work in millimetres and the plate stores metres. For example, S =
            // 0.3 m is passed as 300, and a result of 250 comes back as 0.25 m after dividing by
            // 1000. A value not given (NaN) passes on as NaN.
            double min = _baIntervalValidityCalculator.GetMin(wallParameters.EurocodeCase.Case, sheetSection.Type, sheetSection,
                                                                wallParameters.WalingContext.S * 1000, false,
                                                                plate.Nut.Dsg * 1000,
                                                                plate.Ta * 1000, plate.Fy, plate.Ha * 1000, isBolt) / 1000;
            // Unlike the Ba calculator, this one does not receive the section itself, only its
            // type.
            double hamin = _haIntervalValidityCalculator.GetMin(wallParameters.EurocodeCase.Case, sheetSection.Type,
                                                                wallParameters.WalingContext.S * 1000, false,
                                                                plate.Nut.Dsg * 1000, plate.Ta * 1000, isBolt) / 1000;

            // By default the minimum thickness is the suggested Ta. Only Z piles with the
            // Double_Case_C_A_E case and a bolt use the calculated minimum.
            double tamin = plate.SuggestedPlate.Ta;
            if (sheetSection.Type == SheetPileType.ZPile && wallParameters.EurocodeCase.Case == EnumEurocodeAnchoringCase.Double_Case_C_A_E)
            {
                if (isBolt)
                {
                    tamin = _taIntervalValidityCalculator.GetMin(wallParameters.EurocodeCase.Case, sheetSection, false, plate.Nut.Dsg * 1000,
                                                                 plate.Da * 1000, plate.D * 1000, isBolt) / 1000;
                }
            }

            if (sheetSection.Type == SheetPileType.ZPile && wallParameters.EurocodeCase.Case == EnumEurocodeAnchoringCase.Double_Case_C_A_E)
            {
                if (isBolt)
                {
                    tamin = _taIntervalValidityCalculator.GetMin(wallParameters.EurocodeCase.Case, sheetSection, true, plate.Nut.Dsg * 1000,
                                                                 plate.Da * 1000, plate.D * 1000, isBolt) / 1000;
                }
            }

            // On the Eurocode path Ba needs only to reach the computed minimum. For example, with
            // min 0.25, Ba 0.24 fails and Ba 0.30 passes. On the eccentric path it must lie within
            // the section's own limits.
            if (!CheckField(DataValueType.Plate, plate.Ba, x => Length.FromMillimeters(x).Meters) || (isEuro && plate.Ba < min)
                    || (!isEuro && (plate.Ba > sheetSection.MaxBa || plate.Ba < sheetSection.MinBa)))
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectPlateValue"), "Ba", z.ToString()));
                result = false;
            }
            // && binds tighter than ||, so the lower bound hamin applies only when isEuro is true.
            // On the eccentric path only the validation range is tested.
            if (!CheckField(DataValueType.Plate, plate.Ha, x => Length.FromMillimeters(x).Meters) || isEuro && plate.Ha < hamin)
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectPlateValue"), "Ha", z.ToString()));
                result = false;
            }

            // The thickness must lie in the PlateT range, which is separate from the Plate range
            // used for the other dimensions, and on the Eurocode path it must also reach tamin.
            if (!CheckField(DataValueType.PlateT, plate.Ta, x => Length.FromMillimeters(x).Meters) || isEuro && plate.Ta < tamin)
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectPlateValue"), "Ta", z.ToString()));
                result = false;
            }

            // A NaN yield strength is reported as a missing plate steel grade.
            if (double.IsNaN(plate.Fy))
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectPlateSteelGrade"), "Ta", z.ToString()));
                result = false;
            }

            // The offset e is checked only for Z piles on the Eurocode path. D and Da, and D' when
            // there is a swivel anchor, are checked only on the eccentric path.
            if (isEuro)
            {
                if (sheetSection != null && sheetSection.Type == SheetPileType.ZPile)
                {
                    if (!CheckField(DataValueType.Plate, plate.E, x => Length.FromMillimeters(x).Meters) || plate.E < plate.SuggestedPlate.E)
                    {
                        errors.Add(string.Format(LanguageProvider.GetError("IncorrectPlateValue"), "e", z.ToString()));
                        result = false;
                    }
                }
            }
            else
            {
                if (!CheckField(DataValueType.Plate, plate.D, x => Length.FromMillimeters(x).Meters) || plate.D < plate.SuggestedPlate.D)
                {
                    errors.Add(string.Format(LanguageProvider.GetError("IncorrectPlateValue"), "D", z.ToString()));
                    result = false;
                }

                if (!CheckField(DataValueType.Plate, plate.Da, x => Length.FromMillimeters(x).Meters) || plate.Da < plate.SuggestedPlate.Da)
                {
                    errors.Add(string.Format(LanguageProvider.GetError("IncorrectPlateValue"), "Da", z.ToString()));
                    result = false;
                }

                if (wallParameters.EccentricCase.IsSwivelPresent && !isBolt)
                {

                    if (!CheckField(DataValueType.Plate, plate.DPrime, x => Length.FromMillimeters(x).Meters) || plate.DPrime < plate.SuggestedPlate.DPrime)
                    {
                        errors.Add(string.Format(LanguageProvider.GetError("IncorrectPlateValue"), "D'", z.ToString()));
                        result = false;
                    }
                }
            }

            // Dsg must reach its suggestion. For an anchor whose Eurocode case has a swivel it
            // must also stay below the nut E: for example, Dsg 0.05 with E 0.05 fails because of
            // the >=.
            if (!CheckField(DataValueType.Plate, plate.Nut.Dsg, x => Length.FromMillimeters(x).Meters) || plate.Nut.Dsg < plate.SuggestedPlate.Nut.Dsg
                || (plate.Nut.Dsg >= plate.Nut.E && wallParameters.EurocodeCase.IsSwivelPresent && !isBolt))
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectPlateValue"), "Dsg", z.ToString()));
                result = false;
            }


            if (!isBolt)
            {
                // && binds tighter than ||, so this reads (isAnchorWall && Eurocode swivel) ||
                // scenario.HasSwivel(wallParameters). The nut E is therefore checked for swivel
                // anchors on the anchor wall and wherever the scenario reports a swivel for these
                // parameters. Bolts never reach this check.
                if (isAnchorWall && wallParameters.EurocodeCase.IsSwivelPresent || scenario.HasSwivel(wallParameters))
                {
                    if (!CheckField(DataValueType.Plate, plate.Nut.E, x => Length.FromMillimeters(x).Meters) || plate.Nut.E < plate.SuggestedPlate.Nut.E)
                    {
                        errors.Add(string.Format(LanguageProvider.GetError("IncorrectPlateValue"), "E", z.ToString()));
                        result = false;
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// A missing fixation returns false without a message. Its one caller has already run
        /// CheckAnchors, which records NoAnchorSelected in that case. Missing safety factors add
        /// NullObject and stop. The net-area factor applies to TORREVAN fixations. The shaft factor
        /// applies only to ASDO anchors, not bolts, and the thread factor to ASDO anchors and bolts
        /// alike.
        /// </summary>
        private bool CheckSfFactors(IDurabilityScenario scenario, IAnchorFixationContext anchorLevel, bool isBolt, List<string> errors)
        {
            bool result = true;
            if (anchorLevel.AnchorFixation == null)
            {
                return false;
            }

            if (scenario.AnchorSfFactors == null)
            {
                errors.Add(LanguageProvider.GetError("NullObject"));
                return false;
            }
            if (anchorLevel.AnchorFixation.AnchorType == AnchorType.TORREVAN && !CheckField(DataValueType.SfTorrevanNetArea, scenario.AnchorSfFactors.SfTorrevanNetArea))
            {
                errors.Add(LanguageProvider.GetError("IncorrectSfTorrevanNetArea"));
                result = false;
            }
            if (anchorLevel.AnchorFixation.AnchorType == AnchorType.ASDO && !isBolt &&
                (!CheckField(DataValueType.SfAsdoShaft, scenario.AnchorSfFactors.SfAsdoShaft)))
            {
                errors.Add(LanguageProvider.GetError("IncorrectSfAsdoShaft"));
                result = false;
            }

            if (anchorLevel.AnchorFixation.AnchorType == AnchorType.ASDO &&
                (!CheckField(DataValueType.SfAsdoThread,
                             scenario.AnchorSfFactors.SfAsdoThread)))
            {
                errors.Add(LanguageProvider.GetError("IncorrectSfAsdoThread"));
                result = false;
            }

            return result;
        }

        /// <summary>
        /// A missing gamma standard or factor set adds NullObject and returns at once, since the
        /// later tests dereference it. Otherwise each partial factor is range-checked on its own
        /// and every failure adds a message.
        /// </summary>
        private bool CheckGammaFactors(IDurabilityScenario scenario, List<string> errors)
        {
            bool result = true;
            if (scenario.GammaStandard?.GammaFactor == null)
            {
                errors.Add(LanguageProvider.GetError("NullObject"));
                return false;
            }

            if (!CheckField(DataValueType.GammaM0, (scenario.GammaStandard.GammaFactor).Gamma0))
            {
                errors.Add(LanguageProvider.GetError("IncorrectGamma0"));
                result = false;
            }

            if (!CheckField(DataValueType.GammaM1, (scenario.GammaStandard.GammaFactor).Gamma1))
            {
                errors.Add(LanguageProvider.GetError("IncorrectGamma0"));
                result = false;
            }

            if (!CheckField(DataValueType.GammaM2, (scenario.GammaStandard.GammaFactor).Gamma2))
            {
                errors.Add(LanguageProvider.GetError("IncorrectGamma2"));
                result = false;
            }

            if (!CheckField(DataValueType.GammaMtSer, scenario.GammaStandard.GammaFactor.GammaMtser))
            {
                errors.Add(LanguageProvider.GetError("IncorrectGammaMtSer"));
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Returns at once when no fixation, or one with no name, is chosen. After that every test
        /// runs. The SLS reaction is required only for EC3. N comes from the head wall's Eurocode
        /// or eccentric case depending on the anchor method. Kt, the diameter loss and β are always
        /// checked. Messages use ZHeadWall as the level, except for the anchor-wall Z test.
        /// </summary>
        private bool CheckAnchors(IDurabilityScenario scenario, IAnchorFixationContext anchorFixationContext, IAnchorage anchorage, List<string> errors)
        {
            bool result = true;

            if (anchorFixationContext.AnchorFixation == null || anchorFixationContext.AnchorFixation.Name.IsNullOrEmpty())
            {
                errors.Add(LanguageProvider.GetError("NoAnchorSelected"));
                return false;
            }

            if (!CheckField(DataValueType.Z, anchorage.ZAnchorWall))
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectAnchorValue"), "Z", anchorage.ZAnchorWall.ToString()));
                result = false;
            }

            if (!CheckField(DataValueType.Z, anchorage.ZHeadWall))
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectAnchorValue"), "Z", anchorage.ZHeadWall.ToString()));
                result = false;
            }

            if (!CheckField(DataValueType.Ruls, anchorage.ReactionUlsAxialPerUnitLength))
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectAnchorValue"), "Ruls", anchorage.ZHeadWall.ToString()));
                result = false;
            }

            if (scenario.CalculationMethod == CalculationMethod.EC3 &&
                !CheckField(DataValueType.Rsls, anchorage.ReactionSlsAxialPerUnitLength))
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectAnchorValue"), "Rsls", anchorage.ZHeadWall.ToString()));
                result = false;
            }

            // A zero reaction is rejected even when it lies in its validation range. Under EC3 a
            // zero SLS reaction is enough to fail; under ASD only the ULS reaction is tested.
            if (anchorage.ReactionUlsAxialPerUnitLength == 0 || (anchorage.ReactionSlsAxialPerUnitLength == 0 && scenario.CalculationMethod == CalculationMethod.EC3))
            {
                if (scenario.CalculationMethod == CalculationMethod.EC3)
                {
                    errors.Add(LanguageProvider.GetError("NoForceAppliedOnAnchor"));
                }
                else
                {
                    errors.Add(LanguageProvider.GetError("NoForceAppliedOnAnchorASD"));
                }

                result = false;
            }
            // Under ASD, a zero ULS reaction therefore adds both NoForceAppliedOnAnchorASD from
            // the test above and ASDNoForceAppliedOnAnchor here.
            if (scenario.CalculationMethod == CalculationMethod.ASD && anchorage.ReactionUlsAxialPerUnitLength == 0)
            {
                errors.Add(LanguageProvider.GetError("ASDNoForceAppliedOnAnchor"));
                result = false;
            }

            // N is read from the head-wall parameters whichever fixation context is being checked.
            if (scenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35
                && !CheckField(DataValueType.NAnchor, anchorage.HeadWallParameters.EurocodeCase.N))
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectAnchorValue"), "N", anchorage.ZHeadWall.ToString()));
                result = false;
            }

            if (scenario.AnchorCalculationMethod == AnchorCalculationMethod.Eccentric
                && !CheckField(DataValueType.NAnchor, anchorage.HeadWallParameters.EccentricCase.N))
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectAnchorValue"), "N", anchorage.ZHeadWall.ToString()));
                result = false;
            }

            if (!CheckField(DataValueType.Kt, anchorFixationContext.Kt))
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectAnchorValue"), "Kt", anchorage.ZHeadWall.ToString()));
                result = false;
            }

            // The diameter loss Δd is validated against the same CorrosionTotalLoss range used for
            // the sheet-pile corrosion loss.
            if (!CheckField(DataValueType.CorrosionTotalLoss, anchorFixationContext.LossOfDiameter))
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectAnchorValue"), "Δd", anchorage.ZHeadWall.ToString()));
                result = false;
            }

            if (!CheckField(DataValueType.BetaAnchor, anchorage.Beta))
            {
                errors.Add(string.Format(LanguageProvider.GetError("IncorrectAnchorValue"), "β", anchorage.ZHeadWall.ToString()));
                result = false;
            }

            return result;
        }

    }
}
