/*
 * Holds partial safety factors: CoefficientsPartiels groups a named main table, a second table in
 * CoefficientsMEL, a resistance weighting method and change events. CoefficientsV4 is the table
 * itself, one Data per factor, with copy, value comparison, validity and emptiness tests and a
 * reset to 1. UpdateCoefficientsPartielsNameFromPredefined compares the current tables with the
 * predefined sets held by ProgramCoefficientsPartiels.Instance to decide whether the object keeps
 * a predefined name or becomes Personnalises. The events follow a save-then-update order, and
 * OnDies clears the subscriptions. CoefPartBilanVertical is a separate three-factor table with the
 * same copy and compare pattern.
 */
using System;
using KReaBusinessLibrary.ConvertibleData;
using static KReaBusinessLibrary.DonneesInitiales.CoefPartiels.ProgramCoefficientsPartiels;

namespace KReaBusinessLibrary.DonneesInitiales.CoefPartiels
{
    public class CoefficientsPartiels: IEventSource<CoefficientsPartiels>
    {
        [Obsolete]
        public CoefPartCasGeneral CoefPartCasGeneral { get; set; }

        [Obsolete]
        public CoefPartEcranConsole CoefPartEcranConsole { get; set; }

        [Obsolete]
        public CoefPartBilanVertical CoefPartBilanVertical { get; set; }

        [Obsolete]
        public CoefPartKranz CoefPartKranz { get; set; }

        [Obsolete]
        public CoefPartPonderationResistances CoefPartPonderationResistances { get; set; }

        /// <summary>
        /// Name of the predefined set these values match, or Personnalises once they no longer
        /// match one; set by the naming constructor or by
        /// UpdateCoefficientsPartielsNameFromPredefined.
        /// </summary>
        public EnumCoefficientsPartiels CoefficientsPartielsName { get; set; }
        /// <summary>
        /// Keeps the last predefined name held before the values became Personnalises, so the
        /// origin of a customised set is not lost.
        /// </summary>
        public EnumCoefficientsPartiels CoefficientsPartielsNamePersonnalized { get; set; }

        public EnumMethodePonderationResistances MethodePonderationResistance { get; set; }

        /// <summary>
        /// CopyFrom replaces both tables with new objects rather than filling them in, so a
        /// reference taken earlier to either table no longer tracks this instance.
        /// </summary>
        public CoefficientsV4 Coefficients { get; set; }
        public CoefficientsV4 CoefficientsMEL { get; set; }

        /// <summary>
        /// Defaults to the Selnoza resistance weighting method; both tables start with every factor
        /// at zero.
        /// </summary>
        public CoefficientsPartiels()
        {
            MethodePonderationResistance = EnumMethodePonderationResistances.Selnoza;
            Coefficients = new CoefficientsV4();
            CoefficientsMEL = new CoefficientsV4();
        }

        /// <summary>
        /// The name is set after the parameterless constructor has created both tables and chosen
        /// the weighting method.
        /// </summary>
        public CoefficientsPartiels(EnumCoefficientsPartiels coefficientsPartielsName)
            : this()
        {
            CoefficientsPartielsName = coefficientsPartielsName;
        }

        /// <summary>
        /// Copies only the two tables; both names and the weighting method keep this instance's
        /// values. New tables are created first, so a null table in the source leaves a new table
        /// here instead of null. A null source throws NullReferenceException.
        /// </summary>
        public void CopyFrom(CoefficientsPartiels source)
        {
            Coefficients = new CoefficientsV4();
            CoefficientsMEL = new CoefficientsV4();
            if (source.Coefficients != null)
            {
                Coefficients.CopyFrom(source.Coefficients);
            }

            if (source.CoefficientsMEL != null)
            {
                CoefficientsMEL.CopyFrom(source.CoefficientsMEL);
            }
        }

        /// <summary>
        /// Fonction de comparaison automatique (auto générée) plus ou moins grossière
        /// </summary>
        /// <param name="coeffs"></param>
        /// <returns></returns>
        public bool EstEgalA(CoefficientsPartiels coeffs)
        {
            // Only the two tables are compared; names and weighting method are ignored, which lets
            // UpdateCoefficientsPartielsNameFromPredefined recognise a predefined set by its
            // values alone. A null argument, or a null table on either side, throws
            // NullReferenceException.
            var estEgal =
            (
                true
                && this.Coefficients.EstEgalA(coeffs.Coefficients)
                && this.CoefficientsMEL.EstEgalA(coeffs.CoefficientsMEL)
            );

            return estEgal;
        }

        /// <summary>
        /// Cette fonction met à jour le champ CoefficientsPartielsName de l'objet en fonction des valeurs de l'objet. ON PEUT S'EN PASSER.
        /// </summary>
        /// <param name="programName"></param>
        public void UpdateCoefficientsPartielsNameFromPredefined(Configuration.EnumProgram programName)
        {
            // Scans the predefined sets in the order the collection yields them; the first whose
            // table values equal this object's wins, so two sets with identical values resolve to
            // the earlier one.
            foreach (var tempValue in ProgramCoefficientsPartiels.Instance.CoefficientsPartielsDefaultValues.Values)
            {
                // Any program other than KRea is compared against the PelviRen variant.
                var defaultObject = (programName == Configuration.EnumProgram.KRea) ? tempValue.KReaCoefficientsPartiels : tempValue.PelviRenCoefficientsPartiels;
                if (EstEgalA(defaultObject))
                {
                    // On a match both names take the predefined name, so any earlier customised
                    // origin is replaced.
                    CoefficientsPartielsName = defaultObject.CoefficientsPartielsName;
                    CoefficientsPartielsNamePersonnalized = defaultObject.CoefficientsPartielsName;
                    return;
                }
            }

            // No match. Example: with name X, Personnalized becomes X and the name becomes
            // Personnalises; a second call that still finds no match skips this branch, so
            // Personnalized keeps X instead of being overwritten with Personnalises.
            if (CoefficientsPartielsName != EnumCoefficientsPartiels.Personnalises)
            {
                CoefficientsPartielsNamePersonnalized = CoefficientsPartielsName;
            }

            CoefficientsPartielsName = EnumCoefficientsPartiels.Personnalises;
        }

        #region gestion des évènements
        public event Action<CoefficientsPartiels> Updated;

        public event Action<CoefficientsPartiels> SaveTo;

        public event Action<CoefficientsPartiels> ShallUnsubscribe;

        /// <summary>
        /// Raises SaveTo before Updated so subscribers see the saved state. Each event is raised
        /// only when it has subscribers.
        /// </summary>
        public void OnNeedSaveTo(IEventSinkBase mySinkObject)
        {
            if (SaveTo != null) SaveTo.Invoke(this);
            if (Updated != null) Updated.Invoke(this);
        }

        /// <summary>
        /// Acts only for a null source type or this object's exact runtime type. Updated and SaveTo
        /// are cleared before ShallUnsubscribe is raised, so raising them from its handlers reaches
        /// no old subscriber; ShallUnsubscribe is cleared last, after its handlers have run once.
        /// </summary>
        public void OnDies(IEventSinkBase mySinkObject, Type mySourceType)
        {
            if (mySourceType == null || mySourceType == GetType())
            {
                Updated = null;
                SaveTo = null;
                if (ShallUnsubscribe != null) ShallUnsubscribe.Invoke(this);
                ShallUnsubscribe = null;
            }
        }
        #endregion

        /// <summary>
        /// Both tables must pass CoefficientsV4.IsValid; the MEL table is checked first and a
        /// failure there skips the main table.
        /// </summary>
        internal bool IsValid()
        {
            return CoefficientsMEL.IsValid() && Coefficients.IsValid();
        }
    }

    /// <summary>
    /// Pairs one CoefficientsPartiels per program under a single predefined name;
    /// UpdateCoefficientsPartielsNameFromPredefined picks the KRea or PelviRen instance from it.
    /// </summary>
    public class CoefficientsPartielsDefaultValues
    {
        public CoefficientsPartiels KReaCoefficientsPartiels { get; set; }

        public CoefficientsPartiels PelviRenCoefficientsPartiels { get; set; }

        /// <summary>
        /// Two distinct instances are built, so changing one program's values never alters the
        /// other's.
        /// </summary>
        public CoefficientsPartielsDefaultValues(EnumCoefficientsPartiels coefficientsPartielsName)
        {
            KReaCoefficientsPartiels = new CoefficientsPartiels(coefficientsPartielsName);
            PelviRenCoefficientsPartiels = new CoefficientsPartiels(coefficientsPartielsName);
        }

    }

    /// <summary>
    /// One table of factors, each a Data whose Value is what gets copied, compared and tested.
    /// ChargePermanenteDefSol is not created by InitProperties, and no method here copies, compares
    /// or tests it.
    /// </summary>
    public class CoefficientsV4
    {
        public Data PressionActiveSol { get; set; }
        public Data PressionEau { get; set; }
        public Data PoidsPropreEcran { get; set; }

        public Data ChargePermanenteFavSol { get; set; }

        [Obsolete]
        public Data ChargePermanenteDefSol { get; set; }

        public Data ChargeVariableDefSol { get; set; }

        public Data ChargePermanenteFavEcran { get; set; }

        public Data ChargePermanenteDefEcran { get; set; }

        public Data ChargeVariableDefEcran { get; set; }

        public Data EffortsSollicitationsButee { get; set; }

        public Data Cohesion { get; set; }

        public Data AngleFrottement { get; set; }

        public Data Gamma_Cu { get; set; }

        public Data Gamma_Phiu { get; set; }

        public Data PressionPassiveSolPhaseDurable { get; set; }
        public Data PressionPassiveSolPhaseProvisoire { get; set; }
        public Data ResistanceAppuis { get; set; }
        public Data EffortAncrageDestabilisant { get; set; }

        /// <summary>
        /// Builds a new Data for each factor except ChargePermanenteDefSol. Labels are not unique
        /// keys: YF,Gfav, YF,Qunf and YR,pb each appear on two factors, which differ only by
        /// property.
        /// </summary>
        private void InitProperties()
        {
            PressionActiveSol = new Data("YF,pa", EnumDataType.SansUnite2Decimales, false);
            PressionEau = new Data("YF,pw", EnumDataType.SansUnite2Decimales, false);
            PoidsPropreEcran = new Data("YF,W", EnumDataType.SansUnite2Decimales, false);
            ChargePermanenteFavSol = new Data("YF,Gfav", EnumDataType.SansUnite2Decimales, false);
            ChargeVariableDefSol = new Data("YF,Qunf", EnumDataType.SansUnite2Decimales, false);
            ChargePermanenteFavEcran = new Data("YF,Gfav", EnumDataType.SansUnite2Decimales, false);
            ChargePermanenteDefEcran = new Data("YF,Gunf", EnumDataType.SansUnite2Decimales, false);
            ChargeVariableDefEcran = new Data("YF,Qunf", EnumDataType.SansUnite2Decimales, false);
            EffortsSollicitationsButee = new Data("YE", EnumDataType.SansUnite2Decimales, false);
            Cohesion = new Data("YM,c", EnumDataType.SansUnite2Decimales, false);
            AngleFrottement = new Data("YM,phi", EnumDataType.SansUnite2Decimales, false);
            Gamma_Cu = new Data("YM,cu", EnumDataType.SansUnite2Decimales, false);
            Gamma_Phiu = new Data("YM,phiu", EnumDataType.SansUnite2Decimales, false);
            PressionPassiveSolPhaseDurable = new Data("YR,pb", EnumDataType.SansUnite2Decimales, false);
            PressionPassiveSolPhaseProvisoire = new Data("YR,pb", EnumDataType.SansUnite2Decimales, false);
            ResistanceAppuis = new Data("YR,anc", EnumDataType.SansUnite2Decimales, false);
            EffortAncrageDestabilisant = new Data("YR,krz", EnumDataType.SansUnite2Decimales, false);
        }

        public CoefficientsV4()
        {
            InitProperties();
        }

        /// <summary>
        /// Recreates every Data through InitProperties before copying, so Data objects taken from
        /// this table earlier keep their old values and no longer belong to it. Only Value is
        /// copied; label and data type come from InitProperties. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public void CopyFrom(CoefficientsV4 coefV4)
        {
            InitProperties();
            PressionActiveSol.Value = coefV4.PressionActiveSol.Value;
            PressionEau.Value = coefV4.PressionEau.Value;
            PoidsPropreEcran.Value = coefV4.PoidsPropreEcran.Value;
            ChargePermanenteFavSol.Value = coefV4.ChargePermanenteFavSol.Value;
            ChargeVariableDefSol.Value = coefV4.ChargeVariableDefSol.Value;
            ChargePermanenteFavEcran.Value = coefV4.ChargePermanenteFavEcran.Value;
            ChargePermanenteDefEcran.Value = coefV4.ChargePermanenteDefEcran.Value;
            ChargeVariableDefEcran.Value = coefV4.ChargeVariableDefEcran.Value;
            EffortsSollicitationsButee.Value = coefV4.EffortsSollicitationsButee.Value;
            Cohesion.Value = coefV4.Cohesion.Value;
            Gamma_Cu.Value = coefV4.Gamma_Cu.Value;
            Gamma_Phiu.Value = coefV4.Gamma_Phiu.Value;
            AngleFrottement.Value = coefV4.AngleFrottement.Value;
            PressionPassiveSolPhaseDurable.Value = coefV4.PressionPassiveSolPhaseDurable.Value;
            PressionPassiveSolPhaseProvisoire.Value = coefV4.PressionPassiveSolPhaseProvisoire.Value;
            ResistanceAppuis.Value = coefV4.ResistanceAppuis.Value;
            EffortAncrageDestabilisant.Value = coefV4.EffortAncrageDestabilisant.Value;
        }

        /// <summary>
        /// Uses exact == on each Value with no tolerance; the first differing factor ends the
        /// check.
        /// </summary>
        public bool EstEgalA(CoefficientsV4 coefV4)
        {
            var estEgal =
            (
                true
                && this.PressionActiveSol.Value == coefV4.PressionActiveSol.Value
                && this.PressionEau.Value == coefV4.PressionEau.Value
                && this.PoidsPropreEcran.Value == coefV4.PoidsPropreEcran.Value
                && this.ChargePermanenteFavSol.Value == coefV4.ChargePermanenteFavSol.Value
                && this.ChargeVariableDefSol.Value == coefV4.ChargeVariableDefSol.Value
                && this.ChargePermanenteFavEcran.Value == coefV4.ChargePermanenteFavEcran.Value
                && this.ChargePermanenteDefEcran.Value == coefV4.ChargePermanenteDefEcran.Value
                && this.ChargeVariableDefEcran.Value == coefV4.ChargeVariableDefEcran.Value
                && this.EffortsSollicitationsButee.Value == coefV4.EffortsSollicitationsButee.Value
                && this.Cohesion.Value == coefV4.Cohesion.Value
                && this.AngleFrottement.Value == coefV4.AngleFrottement.Value
                && this.Gamma_Cu.Value == coefV4.Gamma_Cu.Value
                && this.Gamma_Phiu.Value == coefV4.Gamma_Phiu.Value
                && this.PressionPassiveSolPhaseDurable.Value == coefV4.PressionPassiveSolPhaseDurable.Value
                && this.PressionPassiveSolPhaseProvisoire.Value == coefV4.PressionPassiveSolPhaseProvisoire.Value
                && this.ResistanceAppuis.Value == coefV4.ResistanceAppuis.Value
                && this.EffortAncrageDestabilisant.Value == coefV4.EffortAncrageDestabilisant.Value
            );

            return estEgal;
        }

        /// <summary>
        /// Each tested factor must be strictly positive, so a zero or negative factor fails.
        /// Example: after ValeursUnitaires each tested factor is 1 and the table is valid.
        /// </summary>
        internal bool IsValid()
        {
            return
                PressionActiveSol.Value > 0 &&
                PressionEau.Value > 0 &&
                PoidsPropreEcran.Value > 0 &&
                ChargePermanenteFavSol.Value > 0 &&
                ChargeVariableDefSol.Value > 0 &&
                ChargePermanenteFavEcran.Value > 0 &&
                ChargePermanenteDefEcran.Value > 0 &&
                ChargeVariableDefEcran.Value > 0 &&
                EffortsSollicitationsButee.Value > 0 &&
                AngleFrottement.Value > 0 &&
                Gamma_Cu.Value > 0 &&
                Cohesion.Value > 0 &&
                PressionPassiveSolPhaseDurable.Value > 0 &&
                PressionPassiveSolPhaseProvisoire.Value > 0 &&
                ResistanceAppuis.Value > 0 &&
                EffortAncrageDestabilisant.Value > 0;
        }

        /// <summary>
        /// True only when every listed factor is exactly zero; a table mixing zero and nonzero
        /// factors is neither empty nor valid.
        /// </summary>
        public bool IsEmpty()
        {
            return
                PressionActiveSol.Value == 0 &&
                PressionEau.Value == 0 &&
                PoidsPropreEcran.Value == 0 &&
                ChargePermanenteFavSol.Value == 0 &&
                ChargeVariableDefSol.Value == 0 &&
                ChargePermanenteFavEcran.Value == 0 &&
                ChargePermanenteDefEcran.Value == 0 &&
                ChargeVariableDefEcran.Value == 0 &&
                EffortsSollicitationsButee.Value == 0 &&
                AngleFrottement.Value == 0 &&
                Gamma_Cu.Value == 0 &&
                Gamma_Phiu.Value == 0 &&
                Cohesion.Value == 0 &&
                PressionPassiveSolPhaseDurable.Value == 0 &&
                PressionPassiveSolPhaseProvisoire.Value == 0 &&
                ResistanceAppuis.Value == 0 &&
                EffortAncrageDestabilisant.Value == 0;
        }

        /// <summary>
        /// Sets each factor except ChargePermanenteDefSol to 1, which makes IsValid true and
        /// IsEmpty false.
        /// </summary>
        public void ValeursUnitaires()
        {
            PressionActiveSol.Value = 1;
            PressionEau.Value = 1;
            PoidsPropreEcran.Value = 1;
            ChargePermanenteFavSol.Value = 1;
            ChargeVariableDefSol.Value = 1;
            ChargePermanenteFavEcran.Value = 1;
            ChargePermanenteDefEcran.Value = 1;
            ChargeVariableDefEcran.Value = 1;
            EffortsSollicitationsButee.Value = 1;
            AngleFrottement.Value = 1;
            Cohesion.Value = 1;
            Gamma_Cu.Value = 1;
            Gamma_Phiu.Value = 1;
            PressionPassiveSolPhaseDurable.Value = 1;
            PressionPassiveSolPhaseProvisoire.Value = 1;
            ResistanceAppuis.Value = 1;
            EffortAncrageDestabilisant.Value = 1;
        }
    }

    /// <summary>
    /// Three vertical-balance weighting factors, separate from CoefficientsV4; CoefficientsPartiels
    /// exposes it through an Obsolete property.
    /// </summary>
    public class CoefPartBilanVertical
    {
        public Data PonderationEffortsVerticauxTirants { get; set; }
        public Data PonderationEffortsVerticauxSol { get; set; }
        public Data PonderationPoidsEcran { get; set; }

        public CoefPartBilanVertical()
        {
            PonderationEffortsVerticauxTirants = new Data("γtv", EnumDataType.SansUnite2Decimales, false);
            PonderationEffortsVerticauxSol = new Data("γpv", EnumDataType.SansUnite2Decimales, false);
            PonderationPoidsEcran = new Data("γp", EnumDataType.SansUnite2Decimales, false);
        }

        /// <summary>
        /// Cette procédure permet d'affecter à cette instance les valeurs des coefficients partiels de l'instance source, spécifiée en entrée.
        /// </summary>
        /// <param name="coefPartBilanVertical"></param>
        public void CopyFrom(CoefPartBilanVertical coefPartBilanVertical)
        {
            // Unlike CoefficientsV4.CopyFrom, values are written into the existing Data objects,
            // so references held to them see the new values. A null argument throws
            // NullReferenceException.
            PonderationEffortsVerticauxTirants.Value = coefPartBilanVertical.PonderationEffortsVerticauxTirants.Value;
            PonderationEffortsVerticauxSol.Value = coefPartBilanVertical.PonderationEffortsVerticauxSol.Value;
            PonderationPoidsEcran.Value = coefPartBilanVertical.PonderationPoidsEcran.Value;
        }

        /// <summary>
        /// Fonction de comparaison automatique (auto générée) plus ou moins grossière
        /// </summary>
        /// <param name="coeffs"></param>
        /// <returns></returns>
        public bool EstEgalA(CoefPartBilanVertical coeffs)
        {
            // Exact comparison of the three values, with no tolerance.
            var estEgal =
            (
                true
                && PonderationEffortsVerticauxTirants.Value == coeffs.PonderationEffortsVerticauxTirants.Value
                && PonderationEffortsVerticauxSol.Value == coeffs.PonderationEffortsVerticauxSol.Value
                && PonderationPoidsEcran.Value == coeffs.PonderationPoidsEcran.Value
            );

            return estEgal;
        }

    }


}
