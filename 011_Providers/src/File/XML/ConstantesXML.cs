/*
 * Holds, as public static readonly strings, the element and attribute names used when project data
 * goes to and from XML. ProjectXMLSerializer passes the same fields to XmlWriter when writing and
 * to XPath lookups when reading, so written and read names agree only by sharing a field. Most
 * values equal their field names, but some are shorter. A few strings, such as "Name", "Z" and
 * "GammaStandard", are held by more than one field and are told apart only by the element they sit
 * in. Changing a value changes written files and stops existing files from matching.
 */
using System;
using System.IO;

namespace Providers.File.XML
{
	/// <summary>
	/// Static readonly rather than const: the value is read from the field at run time instead of
	/// being copied into calling assemblies, but these fields cannot serve as switch case labels or
	/// attribute arguments.
	/// </summary>
	public class ConstantesXML
	{
		/// <summary>
		/// The empty constructor creates instances that hold nothing; every name is reached through
		/// the type, as in ConstantesXML.Project.
		/// </summary>
		public ConstantesXML(){}
		
		#region Generic names

		/// <summary>
		/// Project is the root element ProjectXMLSerializer writes, and ProductVersion is the
		/// attribute it puts on that root when the entry assembly is known.
		/// </summary>
		public static readonly string Project = "Project";
		public static readonly string ProductVersion = "ProductVersion";


		/// <summary>
		/// DurabilityProject and DraleliaProject are the two child elements under Project; they are
		/// written and also looked up by XPath under exactly these names.
		/// </summary>
		public static readonly string DurabilityProject = "DurabilityProject";

		/// <summary>
		/// HeadWall and AnchorWall are names of their own; ZHeadWall, ZAnchorWall,
		/// HeadWallParameters and AnchorWallParameters are separate full strings, not built from
		/// these fields.
		/// </summary>
		public static readonly string HeadWall = "HeadWall";
		public static readonly string AnchorWall = "AnchorWall";

		/// <summary>
		/// These four flags, like most fields in this class, carry their own field name as value,
		/// so the name seen in a file is the field name.
		/// </summary>
		public static readonly string IsPartialSafetyCommon = "IsPartialSafetyCommon";
		public static readonly string IsReductionFactorsCommon = "IsReductionFactorsCommon";
		public static readonly string IsServiceLifeCommon = "IsServiceLifeCommon";
		public static readonly string IsSteelQuantitiesCommon = "IsSteelQuantitiesCommon";


		/// <summary>
		/// ScenarioDescription writes "Description", not its field name, so a file shows the
		/// shorter string.
		/// </summary>
		public static readonly string Scenario = "Scenario";
		public static readonly string ScenarioDescription = "Description";
		/// <summary>
		/// Values must match the names in a file exactly, since XML names are case-sensitive; this
		/// one is read back only as "PersonnalNotes".
		/// </summary>
		public static readonly string PersonnalNotes = "PersonnalNotes";
		public static readonly string CalculationMethod = "CalculationMethod";
		public static readonly string DataBaseType = "DataBaseType";
		public static readonly string HzmSolutionType = "HzmSolutionType";

		public static readonly string HzmSort = "HzmSort";
		public static readonly string ShowAllSteelGrades = "ShowAllSteelGrades";
		public static readonly string UseWel = "UseWel";
		public static readonly string ReduceFyForClass3 = "ReduceFyForClass3";
		public static readonly string ServiceLife = "ServiceLife";
		public static readonly string FS = "FS";
		public static readonly string DeltaT = "DeltaT";
		public static readonly string WalingFS = "WalingFS";
		public static readonly string FSMax = "FSMax";
		public static readonly string FilterActivated = "FilterActivated";

		public static readonly string IsRetained = "IsRetained";

		public static readonly string WeldedZPiles = "WeldedZPiles";

		public static readonly string GammaStandard = "GammaStandard";
		public static readonly string SpecificGammaFactors = "SpecificGammaFactors";
		/// <summary>
		/// GammaId holds "GammaStandard", the same string as GammaStandard above, so either field
		/// reads or writes one and the same XML name.
		/// </summary>
		public static readonly string GammaId = "GammaStandard";


		public static readonly string GammaFactors = "GammaFactors";
		public static readonly string Gamma0 = "Gamma0";
		public static readonly string Gamma1 = "Gamma1";
		public static readonly string Gamma2 = "Gamma2";
		public static readonly string GammaMtser = "GammaMtser";

		public static readonly string BetaFactors = "BetaFactors";
		public static readonly string BetaB = "BetaB";
		public static readonly string BetaD = "BetaD";

		public static readonly string SteelQuantities = "SteelQuantities";
		public static readonly string LWall = "LWall";
		public static readonly string LSsp = "LSsp";

		public static readonly string Geometry = "Geometry";
		public static readonly string ZTopSheetPile = "ZTopSheetPile";
		public static readonly string L = "L";

		public static readonly string ZWFront = "ZWFront";
		public static readonly string ZWBack = "ZWBack";
		public static readonly string HzmAzRatio = "HzmAzRatio";

		public static readonly string CheckBucklingLength = "CheckBucklingLength";
		public static readonly string BucklingLengthCommon = "BucklingLengthCommon";
		public static readonly string Lambda = "Lambda";

		public static readonly string MainPicker = "MainPicker";

		public static readonly string SheetSection = "SheetSection";
		public static readonly string HzmAzCombination = "HzmAzCombination";
		/// <summary>
		/// SheetSectionName and HzmName both hold "Name", the same value as Name further down;
		/// SheetSectionType and SheetSectionSteelGrade hold the same values as Type and SteelGrade.
		/// These repeated names are told apart only by the element that contains them.
		/// </summary>
		public static readonly string SheetSectionName = "Name";
		public static readonly string HzmName = "Name";
		public static readonly string SheetSectionType = "Type";
		public static readonly string SheetSectionSteelGrade = "SteelGrade";

        /// <summary>
        /// Loads and Load, in the anchor group, differ by one letter and are separate names.
        /// </summary>
        public static readonly string Loads = "Loads";
        /// <summary>
        /// LoadsZ holds "Z", as do CorrosionZ and Z, giving three fields for one XML name.
        /// </summary>
        public static readonly string LoadsZ = "Z";
        public static readonly string NEd = "NEd";
        public static readonly string MEd = "MEd";
        public static readonly string MEdManual = "MEdManual";
        public static readonly string VEd = "VEd";
        public static readonly string E = "E";


		
		public static readonly string CorrosionRates = "CorrosionRates";
		public static readonly string ManualCorrosionEntryType = "ManualCorrosionEntryType";
		public static readonly string CorrosionEntryType = "CorrosionEntryType";		
		/// <summary>
		/// CorrosionStandard holds only "Standard" and CorrosionZ only "Z"; the other corrosion
		/// names keep their full field name as value.
		/// </summary>
		public static readonly string CorrosionStandard = "Standard";
		public static readonly string Corrosion = "Corrosion";
		public static readonly string CorrosionZ = "Z";
		/// <summary>
		/// Front and back each have their own Type, Total and Rates names, so the two sides never
		/// share a name.
		/// </summary>
		public static readonly string CorrosionFrontType = "CorrosionFrontType";
		public static readonly string CorrosionBackType = "CorrosionBackType";
		public static readonly string CorrosionFrontTotal = "CorrosionFrontTotal";
		public static readonly string CorrosionFrontRates = "CorrosionFrontRates";
		public static readonly string CorrosionBackTotal = "CorrosionBackTotal";
		public static readonly string CorrosionBackRates = "CorrosionBackRates";

        /// <summary>
        /// These four drop the Corrosion prefix in their values: a file holds "ProtectionFront",
        /// "ProtectionBack", "CIRBack" and "CIRFront".
        /// </summary>
        public static readonly string CorrosionProtectionFront = "ProtectionFront";
        public static readonly string CorrosionProtectionBack = "ProtectionBack";
        public static readonly string CorrosionCIRBack = "CIRBack";
        public static readonly string CorrosionCIRFront = "CIRFront";



		public static readonly string BucklingLengthLine = "BucklingLengthLine";
		public static readonly string BucklingLength = "BucklingLength";

		public static readonly string Filter = "Filter";
		/// <summary>
		/// The filter values drop their prefixes: "Ly", "Tw", "Tf", "LyEnabled", "TfEnabled" and
		/// "TWEnabled". As names are case-sensitive, "TWEnabled" matches only with the capital W.
		/// </summary>
		public static readonly string FilterLy = "Ly";
        public static readonly string FilterTw = "Tw";
        public static readonly string FilterTf = "Tf";
        public static readonly string IsFilterLyEnabled = "LyEnabled";
        public static readonly string IsFilterTfEnabled = "TfEnabled";
        public static readonly string IsFilterTwEnabled = "TWEnabled";

		/// <summary>
		/// IsValidSheetPiles is written as "ValidSheetPiles", without the Is prefix.
		/// </summary>
		public static readonly string IsValidSheetPiles= "ValidSheetPiles";

        /// <summary>
        /// The EPD names keep their field names as values, including the capital R in
        /// EPDTRansportNumber.
        /// </summary>
        public static readonly string EPDScenario = "EPDScenario";
        public static readonly string EPDCalculationType = "EPDCalculationType";
        public static readonly string EPDRetainedCalculationType = "EPDRetainedCalculationType";
        public static readonly string EPDCalculationMethod = "EPDCalculationMethod";
        public static readonly string EPDHeadWallParameters = "EPDHeadWallParameters";
        public static readonly string EPDAnchorWallParameters = "EPDAnchorWallParameters";
        public static readonly string EPDScenarioNumber = "EPDScenarioNumber";
		public static readonly string EPDIsCompared = "EPDIsCompared";
		public static readonly string EPDIsRetained = "EPDIsRetained";
		public static readonly string AreWallParametersCommon = "AreWallParametersCommon";

		public static readonly string EPDTRansportNumber = "EPDTRansportNumber";

        public static readonly string InitialLength = "InitialLength";
        public static readonly string SheetPileType = "SheetPileType";
        public static readonly string RecyclingRate = "RecyclingRate";
        public static readonly string TimesSSpUsed = "TimesSSpUsed";
        public static readonly string IsRecyclingAndReuse = "IsRecyclingAndReuse";
        public static readonly string CuttingPilesPerUseType = "CuttingPilesPerUseType";
        public static readonly string CuttingLength = "CuttingLength";
        public static readonly string CuttingPercentage = "CuttingPercentage";
        public static readonly string MinLength = "MinLength";
        public static readonly string Recycle = "Recycle";
        public static readonly string Reuse = "Reuse";

		public static readonly string EPDTransport = "EPDTransport";
		/// <summary>
		/// EPDTransportId and EPDTransportDistance hold the short values "Id" and "Distance", not
		/// their field names.
		/// </summary>
		public static readonly string EPDTransportId = "Id";
		public static readonly string EPDTransportDistance = "Distance";
        public static readonly string ShowEPDTransport = "ShowEPDTransport";

        public static readonly string UseEcoSheetPile = "UseEcoSheetPile";

			
		/// <summary>
		/// The underscore in SumEPDA1_A3 is a valid character in XML names, so the value works as
		/// an element or attribute name as it stands.
		/// </summary>
		public static readonly string SumEPDA1_A3 = "SumEPDA1_A3";
		public static readonly string SumEPDC3AndD = "SumEPDC3AndD";
		public static readonly string SumEPDA4 = "SumEPDA4";
        public static readonly string CalculateEPDHeadWall = "CalculateEPDHeadWall";
        public static readonly string CalculateEPDAnchorWall = "CalculateEPDAnchorWall";

        public static readonly string AnchorCalculationMethod = "AnchorCalculationMethod";
        public static readonly string AnchorSheetPileMainCorrosion = "AnchorSheetPileMainCorrosion";
        public static readonly string AnchorSheetPileAnchorCorrosion = "AnchorSheetPileAnchorCorrosion";

        public static readonly string Anchorage = "Anchorage";
        public static readonly string ZHeadWall = "ZHeadWall";
        public static readonly string LFree = "LFree";
        public static readonly string LEmbedded = "LEmbedded";
        public static readonly string ZAnchorWall = "ZAnchorWall";
        public static readonly string IsAnchorWallPresent = "IsAnchorWallPresent";
        public static readonly string AnchorWallVerification = "AnchorWallVerification";
        public static readonly string PlateVerification = "PlateVerification";
        public static readonly string SismicalCheck = "SismicalCheck";
        /// <summary>
        /// AnchorNEurocode and AnchorNEccentric reverse their word order in the value, so a file
        /// holds "EurocodeN" and "EccentricN"; EurocodeCase and EccentricCase further down are
        /// separate names.
        /// </summary>
        public static readonly string AnchorNEurocode = "EurocodeN";
        public static readonly string AnchorNEccentric = "EccentricN";
        public static readonly string NumberOfAnchor = "NumberOfAnchor";

        /// <summary>
        /// Beta is a name of its own, distinct from BetaFactors, BetaB and BetaD above.
        /// </summary>
        public static readonly string Uls = "Uls";
        public static readonly string Sls = "Sls";
        public static readonly string Beta = "Beta";

        public static readonly string FrontPlate = "FrontPlate";
        public static readonly string BackPlate = "BackPlate";
        public static readonly string AnchorFrontSwivel = "AnchorFrontSwivel";
        public static readonly string AnchorBackPlate = "AnchorBackPlate";
        public static readonly string AnchorBackSwivel = "AnchorBackSwivel";
        public static readonly string HeadWallParameters = "HeadWallParameters";
        public static readonly string AnchorWallParameters = "AnchorWallParameters";
        public static readonly string Ks = "Ks";
        public static readonly string NumberOfBolt = "NumberOfBolt";

        /// <summary>
        /// Every waling name except CheckWaling starts with "Waling" in its value, keeping them
        /// apart from the general Name, Type and SteelGrade names.
        /// </summary>
        public static readonly string WalingContext = "WalingContext";
        public static readonly string WalingName = "WalingName";
        public static readonly string WalingType = "WalingType";
        public static readonly string WalingS = "WalingS";
        public static readonly string WalingIsSeismic = "WalingIsSeismic";
        public static readonly string CheckWaling = "CheckWaling";
        public static readonly string WalingSteelGrade = "WalingSteelGrade";
        
        public static readonly string AnchorFixation = "AnchorFixation";
        public static readonly string AnchorName = "AnchorName";
        public static readonly string AnchorType = "AnchorType";
        public static readonly string AnchorContext = "AnchorContext";
        public static readonly string BoltContext = "BoltContext";
        public static readonly string AnchorDbType = "AnchorDbType";
        public static readonly string LossOfDiameter = "LossOfDiameter";
        public static readonly string Kt = "Kt";
        public static readonly string Load = "Load";
        public static readonly string EurocodeCase = "EurocodeCase";
        public static readonly string IsSwivelPresent = "IsSwivelPresent";	
	
		public static readonly string EccentricCase = "EccentricCase";

        public static readonly string AnchorSfFactors = "AnchorSfFactors";
        public static readonly string SfTorrevanNetArea = "SfTorrevanNetArea";
        public static readonly string SfAsdoShaft = "SfAsdoShaft";
        public static readonly string SfAsdoThread = "SfAsdoThread";
        /// <summary>
        /// SteelGrade holds the same value as SheetSectionSteelGrade, so one XML name is reached
        /// through two fields.
        /// </summary>
        public static readonly string SteelGrade = "SteelGrade";

        /// <summary>
        /// From here to Wsp each value equals its field name; the one-letter values "D", "S", "F"
        /// and "A" are each held by a single field of this class.
        /// </summary>
        public static readonly string Plate = "Plate";
        public static readonly string Fy = "Fy";
        public static readonly string Ba = "Ba";
        public static readonly string Ha = "Ha";
        public static readonly string Ta = "Ta";

        public static readonly string D = "D";
        public static readonly string S = "S";
        public static readonly string F = "F";
        public static readonly string Da = "Da";
        public static readonly string DPrime = "DPrime";
        public static readonly string Dsg = "Dsg";
        public static readonly string A = "A";
        public static readonly string Nut = "Nut";

        public static readonly string Swivel = "Swivel";
        public static readonly string Bsp = "Bsp";
        public static readonly string Hsp = "Hsp";
        public static readonly string Tsp = "Tsp";
        public static readonly string Dsp = "Dsp";
        public static readonly string Wsp = "Wsp";

        /// <summary>
        /// Each anchor filter pairs an IsFilter...Activated flag name with the name of its limit,
        /// FilterDiameter or FilterFy.
        /// </summary>
        public static readonly string AnchorFilter = "AnchorFilter";
        public static readonly string IsFilterDiameterActivated = "IsFilterDiameterActivated";
        public static readonly string FilterDiameter = "FilterDiameter";
        public static readonly string IsFilterFyActivated = "IsFilterFyActivated";
        public static readonly string FilterFy = "FilterFy";		

		
		/// <summary>
		/// Apart from DraleliaProject itself, the Dralelia values drop the prefix: "ProjectType",
		/// "Factors" and "CustomFactor".
		/// </summary>
		public static readonly string DraleliaProject = "DraleliaProject";
		public static readonly string DraleliaProjectType = "ProjectType";
		public static readonly string DraleliaFactors = "Factors";
		public static readonly string DraleliaCustomFactor = "CustomFactor";



        public static readonly string TieRod = "TieRod";
        public static readonly string AnchorTieRod = "AnchorTieRod";

        public static readonly string Strut = "Strut";

        public static readonly string SeismicConditions = "SeismicConditions";
        public static readonly string SeismicCalculation = "SeismicCalculation";

		public static readonly string ElevationDefinition = "ElevationDefinition";
		public static readonly string CalculationStep = "CalculationStep";
		public static readonly string DistanceBetweenWalls = "DistanceBetweenWalls";

		public static readonly string DrawingOption = "DrawingOption";

		/// <summary>
		/// SoilLayer here and SoilLayers further down differ by one letter and are separate XML
		/// names.
		/// </summary>
		public static readonly string SoilLayer = "SoilLayer";
		public static readonly string EarthSupport = "EarthSupport";
		public static readonly string FrontSideGeometry = "FrontSideGeometry";
		public static readonly string BackSideGeometry = "BackSideGeometry";

		public static readonly string WaveLoads = "WaveLoads";
		public static readonly string LinearLoads = "LinearLoads";
		public static readonly string DistributedLoads = "DistributedLoads";
		public static readonly string HydraulicCondition = "HydraulicCondition";
		public static readonly string CaquotLoads = "CaquotLoads";
		public static readonly string Soil = "Soil";
		public static readonly string IsWestergaardActive = "IsWestergaardActive";
		public static readonly string BoussinesqLoads = "BoussinesqLoads";

		/// <summary>
		/// Z here holds the same value as LoadsZ and CorrosionZ, and Type the same as
		/// SheetSectionType.
		/// </summary>
		public static readonly string Pressures = "Pressures";
        public static readonly string Condition = "Condition";           
		public static readonly string Zw = "Zw";
		public static readonly string Z = "Z";
        public static readonly string U = "U";

        public static readonly string Number = "Number";          
		public static readonly string Type = "Type";
		public static readonly string Nature = "Nature";
		public static readonly string Side = "Side";

        public static readonly string Q = "Q";              

                        

		/// <summary>
		/// These soil layer names keep their field names as values; Name here is the third field
		/// holding "Name", after SheetSectionName and HzmName.
		/// </summary>
		public static readonly string SoilLayers = "SoilLayers";
        public static readonly string GroundLevel = "GroundLevel";  
		public static readonly string Z0 = "Z0";            
		public static readonly string Z1 = "Z1";
		public static readonly string B = "B";                      
		public static readonly string DeltaA = "DeltaA";  
		public static readonly string Name = "Name";                
		public static readonly string Color = "Color";              
		public static readonly string ZTop = "ZTop";                
		public static readonly string ZBottom = "ZBottom";          
		public static readonly string Gamma = "Gamma";              
		public static readonly string GammaD = "GammaD";            
		public static readonly string GammaPrime = "GammaPrime";    
		public static readonly string Phi = "Phi";                  
		public static readonly string C = "C";                      
        public static readonly string SeismicBehaviour = "SeismicBehaviour";    

        public static readonly string HRefTop = "HRefTop";
        public static readonly string HRefBottom = "HRefBottom";
        public static readonly string Drained = "Drained";

		/// <summary>
		/// Active and passive names come in pairs, and StaticActiveK and StaticPassiveK are
		/// separate names from StaticActive and StaticPassive.
		/// </summary>
		public static readonly string StaticActive = "StaticActive";
		public static readonly string StaticActiveK = "StaticActiveK";
		public static readonly string SeismicActive = "SeismicActive";
		public static readonly string StaticPassive = "StaticPassive";
		public static readonly string StaticPassiveK = "StaticPassiveK";
		public static readonly string SeismicPassive = "SeismicPassive";
		public static readonly string DeltaPhi = "DeltaPhi";
		public static readonly string KGamma = "KGamma";
		public static readonly string KC = "KC";
		public static readonly string KMin = "KMin";

		public static readonly string ZSeaBed = "ZSeaBed";
		public static readonly string T = "T";
		public static readonly string H = "H";
		public static readonly string Theta = "Theta";
		public static readonly string IsActive = "IsActive";
		public static readonly string Alpha = "Alpha";
		public static readonly string Q1 = "Q1";
		public static readonly string Q2 = "Q2";
		public static readonly string Z2 = "Z2";
		
		public static readonly string FactorsType = "FactorsType";
		public static readonly string DifferentiateDestStab = "DifferentiateDestStab";
		public static readonly string GammaPa = "GammaPa";
		public static readonly string GammaPaStb = "GammaPaStb";
		public static readonly string GammaPb = "GammaPb";
		public static readonly string GammaPwDst = "GammaPwDst";
		public static readonly string GammaPwStb = "GammaPwStb";
		public static readonly string GammaW = "GammaW";
		public static readonly string DeltaE = "DeltaE";
		public static readonly string GammaAnc = "GammaAnc";
		public static readonly string GammaKrz = "GammaKrz";
		public static readonly string FavorableSoilLoads = "FavorableSoilLoads";
		public static readonly string UnfavorableSoilLoads = "UnfavorableSoilLoads";
		public static readonly string FavorableWallLoads = "FavorableWallLoads";
		public static readonly string UnfavorableWallLoads = "UnfavorableWallLoads";
        public static readonly string Undrained = "Undrained";
		public static readonly string GammaLoadsSoilQ = "GammaLoadsSoilQ";
		public static readonly string GammaLoadsSoilG = "GammaLoadsSoilG";
		public static readonly string GammaPhi = "GammaPhi";
		public static readonly string GammaC = "GammaC";
		public static readonly string Kh = "Kh";
		public static readonly string Kv = "Kv";
		public static readonly string InertialForceWallEquilibrium = "InertialForceWallEquilibrium";
		
		/// <summary>
		/// These drawing option names, like the Draw groups after them, keep their field names as
		/// values.
		/// </summary>
		public static readonly string ActivateFrontSide = "ActivateFrontSide";
		public static readonly string ActivateBackSide = "ActivateBackSide";
		public static readonly string IsOrthonormal = "IsOrthonormal";
		public static readonly string FontEnlargement = "FontEnlargement";
		public static readonly string LoadsWallRatio = "LoadsWallRatio";
		public static readonly string LoadsSoilRatio = "LoadsSoilRatio";
		public static readonly string LoadsHydraulicRatio = "LoadsHydraulicRatio";
		public static readonly string ArrowGap = "ArrowGap";
		
		/// <summary>
		/// Each Draw group pairs a name for the item, such as DrawSoil, with names made of that
		/// item name plus a suffix, such as DrawSoilName and DrawSoilZ; the full strings are stored
		/// here, not built at run time.
		/// </summary>
		public static readonly string DrawSheetPile = "DrawSheetPile";
		public static readonly string DrawSheetPileName = "DrawSheetPileName";
		public static readonly string DrawSheetPileZTop = "DrawSheetPileZTop";
		public static readonly string DrawSheetPileZBottom = "DrawSheetPileZBottom";
		public static readonly string DrawSheetPileLambda = "DrawSheetPileLambda";
		
		public static readonly string DrawAnchor = "DrawAnchor";
		public static readonly string DrawAnchorZHeadWall = "DrawAnchorZHeadWall";
		public static readonly string DrawAnchorZAnchorWall = "DrawAnchorZAnchorWall";
		public static readonly string DrawAnchorAlpha = "DrawAnchorAlpha";
		public static readonly string DrawAnchorLFree = "DrawAnchorLFree";
		public static readonly string DrawAnchorLEmbedded = "DrawAnchorLEmbedded";
		public static readonly string DrawAnchorFed = "DrawAnchorFed";
		
		public static readonly string DrawNGL = "DrawNGL";
		public static readonly string DrawNGLZ0 = "DrawNGLZ0";
		public static readonly string DrawNGLZ1 = "DrawNGLZ1";
		public static readonly string DrawNGLBeta = "DrawNGLBeta";
		public static readonly string DrawNGLA = "DrawNGLA";
		public static readonly string DrawNGLB = "DrawNGLB";
		public static readonly string DrawNGLDeltaA = "DrawNGLDeltaA";
		
		public static readonly string DrawSoil = "DrawSoil";	
		public static readonly string DrawSoilName = "DrawSoilName";
		public static readonly string DrawSoilZ = "DrawSoilZ";
		public static readonly string DrawSoilC = "DrawSoilC";		
		public static readonly string DrawSoilPhi = "DrawSoilPhi";		
		public static readonly string DrawSoilGamma = "DrawSoilGamma";	
		public static readonly string DrawSoilGammaPrime = "DrawSoilGammaPrime";
		
		public static readonly string DrawHydraulicConditions = "DrawHydraulicConditions";
		public static readonly string DrawHydraulicConditionsZw = "DrawHydraulicConditionsZw";
		public static readonly string DrawHydraulicConditionsPressureZ = "DrawHydraulicConditionsPressureZ";
		public static readonly string DrawHydraulicConditionsPressureU = "DrawHydraulicConditionsPressureU";

		public static readonly string DrawCaquotLoads = "DrawCaquotLoads";
		public static readonly string DrawCaquotLoadsZ = "DrawCaquotLoadsZ";
		public static readonly string DrawCaquotLoadsQ = "DrawCaquotLoadsQ";
		
		public static readonly string DrawBoussinesqLoads = "DrawBoussinesqLoads";
		public static readonly string DrawBoussinesqLoadsZ = "DrawBoussinesqLoadsZ";
		public static readonly string DrawBoussinesqLoadsA = "DrawBoussinesqLoadsA";
		public static readonly string DrawBoussinesqLoadsL = "DrawBoussinesqLoadsL";
		public static readonly string DrawBoussinesqLoadsQ = "DrawBoussinesqLoadsQ";

		public static readonly string DrawLinearLoads = "DrawLinearLoads";
		public static readonly string DrawLinearLoadsZ = "DrawLinearLoadsZ";
		public static readonly string DrawLinearLoadsF = "DrawLinearLoadsF";
		public static readonly string DrawLinearLoadsAlpha = "DrawLinearLoadsAlpha";
		
		public static readonly string DrawDistributedLoads = "DrawDistributedLoads";
		public static readonly string DrawDistributedLoadsZ1 = "DrawDistributedLoadsZ1";
		public static readonly string DrawDistributedLoadsQ1 = "DrawDistributedLoadsQ1";
		public static readonly string DrawDistributedLoadsZ2 = "DrawDistributedLoadsZ2";
		public static readonly string DrawDistributedLoadsQ2 = "DrawDistributedLoadsQ2";
		public static readonly string DrawDistributedLoadsAlpha = "DrawDistributedLoadsAlpha";

		public static readonly string DrawWaveLoads = "DrawWaveLoads";

		public static readonly string DrawFrontNullPressureLevel = "DrawFrontNullPressureLevel";
		public static readonly string DrawP1 = "DrawP1";
		public static readonly string DrawP1Level = "DrawP1Level";
		public static readonly string DrawP2 = "DrawP2";
		public static readonly string DrawP2Level = "DrawP2Level";
		public static readonly string DrawP3 = "DrawP3";
		public static readonly string DrawP3Level = "DrawP3Level";
		
		/// <summary>
		/// These four values repeat their field names letter for letter, and reading matches only
		/// that exact text.
		/// </summary>
		public static readonly string DrawSeimsmicConditions = "DrawSeimsmicConditions";
		public static readonly string DrawSeimsmicConditionsKh = "DrawSeimsmicConditionsKh";
		public static readonly string DrawSeimsmicConditionsKv = "DrawSeimsmicConditionsKv";
		public static readonly string DrawSeimsmicConditionsMethod = "DrawSeimsmicConditionsMethod";
		#endregion

	}
}
