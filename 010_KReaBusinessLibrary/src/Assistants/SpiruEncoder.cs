/*
 * Writes the text input file for Spiru from the state of a push/resist action and its phase.
 * Encode does the collecting: the seismic coefficients, a ground profile built by GetPointsTn, the
 * water level, one line per soil layer held in PointsCalcul, and the surcharges applied on the
 * same wall side. Each item becomes a line in a buffer through the Addline overloads, and the
 * buffer is written to disk in one call at the end. The buffer and the verbose flag are reset at
 * the start of every Encode, and the Addline overloads rely on them. InitOrUpdateFromSols creates
 * PointsCalcul and keeps it in step with a soil list, matched by identifier.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;

namespace KReaBusinessLibrary.Assistants
{
    ///<summary>
    /// Encoder of the input files for Spiru.
    ///</summary>
    public class SpiruEncoder : Assistant
    {
        ///<summary>
        /// Calcul de Pa
        ///</summary>
        public bool CalculPa { get; set; }

        ///<summary>
        /// Calcul de Pb
        ///</summary>
        public bool CalculPb { get; set; }

        ///<summary>
        /// Indicates whether the seisme is enabled.
        ///</summary>
        public bool SeismeEnable { get; set; }

        ///<summary>
        /// Coefficient horizontal sismique
        ///</summary>
        public Data Kh { get; set; }

        ///<summary>
        /// Coefficient vertical sismique
        ///</summary>
        public Data Kv { get; set; }

        ///<summary>
        /// Liste de la stratigraphie
        ///</summary>
        public List<PointsCalculSpiru> PointsCalcul { get; set; }
        ///<summary>
        /// Default constructor
        ///</summary>
        public SpiruEncoder()
        {
            // Sets Kh and Kv to 0 and the surcharge origin X0 to 0.
            InitDataMembers();
        }

        /// <summary>
        /// Run both by the constructor and at the start of CheckIntegrity.
        /// </summary>
        private void InitDataMembers()
        {
            Kh = DataHelper.GetInitializedData(Kh, "Kh", 0, EnumDataType.SansUnite2Decimales);
            Kv = DataHelper.GetInitializedData(Kv, "Kv", 0, EnumDataType.SansUnite2Decimales);

            // Start abscissa written for every Caquot surcharge, which spans from here to xmax.
            _origin = DataHelper.GetInitializedData(_origin, "X0", 0, EnumDataType.DistanceCote);
        }

        /// <summary>
        /// Constructeur par copie
        /// </summary>
        /// <param name="source">objet à recopier</param>
        public SpiruEncoder([NotNull]SpiruEncoder source)
            : this()
        {
            // Kh and Kv already exist from this(), so their values are copied in with CopyFrom
            // rather than the objects being replaced.
            SeismeEnable = source.SeismeEnable;

            Kh.CopyFrom(source.Kh);
            Kv.CopyFrom(source.Kv);

            CalculPa = source.CalculPa;
            CalculPb = source.CalculPb;

            // Always a new list: a null source list gives an empty one, and each source point is
            // wrapped in a new PointsCalculSpiru.
            PointsCalcul = new List<PointsCalculSpiru>();
            if (source.PointsCalcul == null)
            {
                return;
            }

            foreach (var item in source.PointsCalcul)
            {
                PointsCalcul.Add(new PointsCalculSpiru(item));
            }
        }

        /// <summary>
        /// When false, comment-only lines are dropped and data lines are written without their
        /// labels.
        /// </summary>
        private bool _verbrose;
        /// <summary>
        /// Line buffer for the current Encode call, written out only after every section has been
        /// added.
        /// </summary>
        private List<string> _linesToWrite;
        private Data _origin;

        /// <summary>
        /// Encodes a files for Spiru
        /// </summary>
        /// <param name="fileName">filename</param>
        /// <param name="withComments">allow comments inside the exported file</param>
        /// <param name="parentAction">the Action to evaluate that is the parent of this element</param>
        public void Encode(string fileName, bool withComments, [NotNull]ActionPousseeButeeImposee parentAction)
        {
            // Any exception is logged through ExceptionManager and not rethrown. Because the file
            // write comes last, a failure after the delete leaves no file at the path.
            try
            {
                var coteApplication = parentAction.CoteApplication;
                _verbrose = withComments;
                _linesToWrite = new List<string>();

                // The file name is parsed as a URI, and LocalPath turns it into a file-system
                // path.
                var localPath = new Uri(fileName).LocalPath;
                if (File.Exists(localPath))
                {
                    File.Delete(localPath);
                }

                //get xmax from heigh of wall
                var xmax = new Data("Xmax", EnumDataType.DistanceCote)
                    {
                        Value = Math.Abs(
                            parentAction.ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.GetNiveauPiedEcran().Value -
                            parentAction.ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.CoteTeteEcran.Value) * 50
                    };

                Addline("--------------------------------------------------");
                Addline(" DONNEES D'ENTREE");
                Addline("--------------------------------------------------");

                // Res_bin is always written as 0.
                Addline("Res_bin:\t", 0);

                // Booleans are written as 1 or 0.
                Addline("Calcul Pa?:\t", (CalculPa ? 1 : 0));
                Addline("Calcul Pb?:\t", (CalculPb ? 1 : 0));

                Addline("Pas de calcul:\t", parentAction.ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.PasCalcul);
                // With seismic effects disabled, zeros are still written, so the file keeps the
                // same line layout.
                if (SeismeEnable)
                {
                    Addline("Kh:\t", Kh);
                    Addline("Kv:\t", Kv);
                }
                else
                {
                    Addline("Kh:\t", 0);
                    Addline("Kv:\t", 0);
                }

                Addline("--------------------------------------------------");
                Addline("INTERVALLE ENTREE: Y");

                // The list starts with the wall base point at x=0, followed by the ground profile.
                // xmax is fifty times the wall height: with a head at 10 and a foot at -5 it is
                // |-5-10|*50 = 750.
                var pointsTn = GetPointsTn(coteApplication, parentAction, xmax);

                var min = new Data();
                // Of the points at x=0, min keeps the one for which
                // Project.Point1EstAuDessusDePoint2 holds against all the others. For the base -12
                // and the ground 0 in levels, that is 0.
                var firstPoints = pointsTn.Where(n => n.X.Value == 0).ToList();
                min.CopyFrom(firstPoints[0].Y);
                if (firstPoints.Count > 0)
                {
                    for (var i = 1; i < firstPoints.Count; i++)
                    {
                        if (Project.Point1EstAuDessusDePoint2(firstPoints[i].Y, min))
                        {
                            min.CopyFrom(firstPoints[i].Y);
                        }
                    }
                }

                // The computed interval runs from the chosen x=0 point down to the wall foot
                // level.
                Addline("Point 1:\t", min);
                Addline("Point 2:\t",
                        parentAction.ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.GetNiveauPiedEcran());

                Addline("--------------------------------------------------");
                Addline("Profil TN:");
                // Drops the base point that GetPointsTn added first, so only the ground profile is
                // counted and written. With no active talus or risberme, the list
                // (0,zbase),(0,ground),(xmax,ground) gives a count of 2.
                pointsTn.RemoveAt(0);
                Addline("Nb Points TN:\t", pointsTn.Count);
                foreach (var pointTn in pointsTn)
                {
                    Addline(pointTn.X, pointTn.Y);
                }

                Addline("--------------------------------------------------");
                Addline("Niv. nappe:");
                // The water level is written as a bare value line with no label, even in verbose
                // mode.
                Addline(parentAction.ParentPhase.GetNiveauNappe(coteApplication));
                Addline("--------------------------------------------------");
                Addline("STRATIGRAPHIE:");
                // One line per layer: the top level, the six soil values listed in the header, and
                // n, the number of points from PointsCalculSpiru.
                Addline("Nb sols:\t", PointsCalcul.Count);
                Addline("Niv.Sup(NGF) Phi(rad) Y(kN/m3) c(kPa) d_Pa d_Pb Y'(kN/m3) n");
                foreach (var pointsCalculSpiru in PointsCalcul)
                {
                    var soil = pointsCalculSpiru.Soil;
                    Addline(soil.NiveauToitCouche, soil.AngleFrottement, soil.PoidsVolumiqueHumide, soil.Cohesion,
                            soil.ObliquiteContraintePoussee, soil.ObliquiteContrainteButee, soil.PoidsVolumiqueDejauge,
                            new Data("n", pointsCalculSpiru.NbPoints, EnumDataType.Entier));
                }

                Addline("--------------------------------------------------");
                Addline("SURCHARGES:");
                // Three surcharge types are gathered, and each is filtered to the side of the
                // parent action. The count line sums all three, and the entries are then written
                // in the order Caquot, Boussinesq, Graux.
                var surchargesCaquotPhasage = parentAction.ParentPhase.GetListeDesActionsDuType(
                    KReaAction.EnumActions.SurchargeCaquotPhasage);
                surchargesCaquotPhasage.RemoveAll(n => n.CoteApplication != coteApplication);
                var surchargesBoussinesq = parentAction.ParentPhase.GetListeDesActionsDuType(
                    KReaAction.EnumActions.SurchargeBoussinesq);
                surchargesBoussinesq.RemoveAll(n => n.CoteApplication != coteApplication);
                var surchargesGraux = parentAction.ParentPhase.GetListeDesActionsDuType(
                    KReaAction.EnumActions.SurchargeGraux);
                surchargesGraux.RemoveAll(n => n.CoteApplication != coteApplication);
                var nbSurcharges = surchargesCaquotPhasage.Count + surchargesBoussinesq.Count + surchargesGraux.Count;
                Addline("Nb surcharges:\t",
                        nbSurcharges);
                foreach (ActionSurchargeCaquotPhasage actionSurcharge in surchargesCaquotPhasage)
                {
                    // A Caquot surcharge is written as a value applied from _origin to xmax.
                    Addline(actionSurcharge.ValeurSurcharge, _origin, xmax);
                }
                foreach (ActionSurchargeBoussinesq actionSurcharge in surchargesBoussinesq)
                {
                    // Boussinesq and Graux surcharges run from DistanceEcran to DistanceEcran plus
                    // LargeurApplication. For example, a distance of 2 and a width of 3 write "2
                    // 5" after the value.
                    Addline(actionSurcharge.ValeurSurcharge, actionSurcharge.DistanceEcran, new Data("xend", actionSurcharge.DistanceEcran.Value + actionSurcharge.LargeurApplication.Value, EnumDataType.DistanceCote));
                }
                foreach (ActionSurchargeGraux actionSurcharge in surchargesGraux)
                {
                    Addline(actionSurcharge.ValeurSurcharge, actionSurcharge.DistanceEcran,
                        new Data("xend", actionSurcharge.DistanceEcran.Value + actionSurcharge.LargeurApplication.Value, EnumDataType.DistanceCote));
                }

                Addline("--------------------------------------------------");
                Addline("FIN");

                // Overwrites nothing: any existing file was deleted at the start of the call.
                File.WriteAllLines(localPath, _linesToWrite);
            }
            catch (Exception ex)
            {
                ExceptionManager.ManageException(ex, LogLevel.Error);
            }
        }

        ///<summary>
        /// Get the points of the TN. 
        ///</summary>
        public List<PointTn> GetPointsTn(KReaAction.EnumCoteParoi duCote, ActionPousseeButeeImposee parentAction, Data xmax)
        {
            // The returned list always begins with (0, wall bottom) and then holds the ground
            // profile for this side and phase, ending at xmax.
            var list = new List<PointTn>();
            var numeroPhase = parentAction.ParentPhase.NumeroPhase;
            var parentProject = parentAction.ParentPhase.ParentPhasage.ParentDonneesProjet;
            // The base level includes any approfondissement up to this phase; Encode uses this
            // point only in its x=0 search and then removes it.
            var zbase = parentProject.ProprietesEcran.GetBottomWallValueIncludingApprofondissement(parentAction.ParentPhase.ParentPhasage,
                                                                                                        numeroPhase, null)
                .Value;
            list.Add(new PointTn(0, zbase));
            // The most recent talus/risberme option on this side up to this phase. Without an
            // active one, the ground is flat at NiveauSolToit from 0 to xmax.
            var optionTR = parentAction.ParentPhase.ParentPhasage.GetDerniereOptionTalusRisberme(
                numeroPhase,
                duCote);
            if (optionTR == null || !optionTR.IsActif)
            {
                //if not, just points 0,and NiveauSolToit
                var niveauSolToit = parentProject.GetNiveauSolToit(duCote, numeroPhase);
                list.Add(new PointTn(0, niveauSolToit.Value));
                list.Add(new PointTn(xmax, niveauSolToit));
            }
            else
            {
                var actionRemblai =
                    (ActionRemblaiement)parentAction.ParentPhase.ParentPhasage.GetDerniereAction(KReaAction.EnumActions.Remblaiement, duCote, numeroPhase);
                var actionExcavationEau =
                    (ActionExcavationEau)parentAction.ParentPhase.ParentPhasage.GetDerniereAction(KReaAction.EnumActions.ExcavationEau, duCote, numeroPhase);
                // The excavation is checked before the backfill, so when both carry an option
                // equal to optionTR, the excavation level is the one passed on.
                if (actionExcavationEau?.optionTalusRisberme != null && optionTR.Equals(actionExcavationEau.optionTalusRisberme))
                {
                    // the bottom of the excavation will define the width of the TR
                    AddTnTalusRisbermeToListe(optionTR, actionExcavationEau.NiveauExcavation, xmax, list);
                }
                else if (actionRemblai?.optionTalusRisberme != null && optionTR.Equals(actionRemblai.optionTalusRisberme))
                {
                    // le niveau remplai will define the width of the TR
                    AddTnTalusRisbermeToListe(optionTR, actionRemblai.SolRemblai.NiveauToitCouche, xmax, list);
                }
                else
                {
                    //special case. TR exists but don't modify the ground (not remblai and not excavation). Create the initial TN at the NiveauSolToit and finish at xmax
                    var niveauSolToit = parentProject.GetNiveauSolToit(duCote, numeroPhase);
                    list.Add(new PointTn(0, niveauSolToit.Value));
                    list.Add(new PointTn(xmax, niveauSolToit));
                }
            }
            return list;
        }

        /// <summary>
        /// A risberme gives (0,zTete),(a,zTete),(b,zBase),(xmax,zBase). A talus gives the same
        /// points starting from zBase instead: (0,zBase),(b,zBase),(a,zTete),(xmax,zTete). For
        /// example, with a=2, b=4, zTete=0 and zBase=-3, the risberme writes 0 0, 2 0, 4 -3, xmax
        /// -3. An inactive option gives a flat line at zAction.
        /// </summary>
        private void AddTnTalusRisbermeToListe(OptionTalusRisberme otr, Data zAction, Data xmax, List<PointTn> toList)
        {
            //nominal TR
            //then, the points are different if it's a Rislberme or a Talus
            if (otr.IsActif)
            {
                if (otr.TypeTalusRisberme == OptionTalusRisberme.EnumTalusRisberme.Risberme)
                {
                    toList.Add(new PointTn(0, otr.zTete.Value));
                    toList.Add(new PointTn(otr.aDistanceTete, otr.zTete));
                    toList.Add(new PointTn(otr.bDistanceBase, otr.zBase));
                    toList.Add(new PointTn(xmax, otr.zBase));
                }
                else
                {
                    toList.Add(new PointTn(0, otr.zBase.Value));
                    toList.Add(new PointTn(otr.bDistanceBase, otr.zBase));
                    toList.Add(new PointTn(otr.aDistanceTete, otr.zTete));
                    toList.Add(new PointTn(xmax, otr.zTete));
                }
            }
            else
            {
                toList.Add(new PointTn(0, zAction.Value));
                toList.Add(new PointTn(xmax, zAction));
            }
        }

        /// <summary>
        ///  Add a comment line, only when comments are allowed
        /// </summary>
        private void Addline(string commentaire)
        {
            // Comment-only lines exist only in verbose mode, so a file without comments holds
            // nothing but data lines.
            if (_verbrose)
            {
                _linesToWrite.Add(commentaire);
            }
        }

        ///<summary>
        /// Add a line without comments 
        ///</summary>
        private void Addline(params Data[] values)
        {
            // Values are joined with single spaces using ToStringExportsCalcul, and the trailing
            // space is trimmed.
            var line = "";
            foreach (var value in values)
            {
                line = line + value.ToStringExportsCalcul() + " ";
            }

            _linesToWrite.Add(line.TrimEnd(' '));
        }

        ///<summary>
        /// Add a line with a comment at the start of it 
        ///</summary>
        private void Addline(string commentaire, params Data[] values)
        {
            // The label is kept only in verbose mode. For example, "Nb sols:\t" with 3 layers
            // gives "Nb sols:\t 3" when verbose and "3" otherwise.
            var line = _verbrose ? commentaire + " " : "";
            foreach (var value in values)
            {
                line = line + value.ToStringExportsCalcul() + " ";
            }

            _linesToWrite.Add(line.TrimEnd(' '));
        }

        ///<summary>
        /// Add a line with a comment at the start of it  
        ///</summary>
        private void Addline(string commentaire, params double[] values)
        {
            var line = _verbrose ? commentaire + " " : "";
            foreach (var value in values)
            {
                // Invariant culture always writes a dot as the decimal separator, so 0.15 stays
                // "0.15" under a French culture.
                line = line + value.ToString(CultureInfo.InvariantCulture) + " ";
            }

            _linesToWrite.Add(line.TrimEnd(' '));
        }

        #region Spiru Specific methods

        ///<summary>
        /// Fill the sols
        ///</summary>
        public void InitOrUpdateFromSols(List<Soil> sols,
                                         ProjectOptions.EnumTypeProjetCotesProfondeurs sens) //we need the type to fill the soils in a good order
        {
            // A null list starts empty. Otherwise, existing entries are re-sorted by layer top
            // level: descending for Profondeurs, ascending for any other type.
            if (PointsCalcul == null)
            {
                PointsCalcul = new List<PointsCalculSpiru>();
            }
            else
            {
                PointsCalcul = sens == ProjectOptions.EnumTypeProjetCotesProfondeurs.Profondeurs ?
                    PointsCalcul.OrderByDescending(x => x.Soil.NiveauToitCouche.Value).ToList() :
                    PointsCalcul.OrderBy(x => x.Soil.NiveauToitCouche.Value).ToList();
            }

            foreach (Soil item in sols)
            {
                // Soils are matched by Identifiant. New soils are appended after the sort, so they
                // are only placed by level on a later call.
                if (!PointsCalcul.Exists(n => n.Soil?.Identifiant == item.Identifiant))
                {
                    //if not exists, just add it at the end of the list
                    var newPoints = new PointsCalculSpiru(item);
                    PointsCalcul.Add(newPoints);
                }
                else
                {
                    // An existing entry gets the new Soil object but keeps its other settings,
                    // such as NbPoints.
                    PointsCalcul.FindFirst(n => n.Soil?.Identifiant == item.Identifiant) //else synchronize
                     .Soil = item;
                }
            }

            // Entries whose soil identifier matches no soil in sols are removed, so the list ends
            // up holding only the given soils.
            PointsCalcul.RemoveAll(n => !sols.Exists(p => p.Identifiant == n.Soil?.Identifiant)); //remove no longer exists
        }

        public override bool CheckIntegrity()
        {
            this.InitDataMembers();
            // When CheckDataFormat returns a last correct value, Kh and then Kv are restored to
            // it; any errors are added to ErrorMessages.
            var lastCorrectData = DataHelper.CheckDataFormat(Kh, ErrorMessages);
            if (!DataHelper.IsNullOrVoid(lastCorrectData))
            {
                Kh.CopyFrom(lastCorrectData);
            }
            lastCorrectData = DataHelper.CheckDataFormat(Kv, ErrorMessages);
            if (!DataHelper.IsNullOrVoid(lastCorrectData))
            {
                Kv.CopyFrom(lastCorrectData);
            }
            return !HasError;
        }
        #endregion

        ///<summary>
        /// To define the methods used by Spiru
        ///</summary>
        public enum EnumMethodeSpiru
        {
            /// <summary>
            /// Use the formula defined in BG44*
            /// </summary>
            Simplifiee,

            /// <summary>
            /// Complete use of formulas defined in WF4Book and EN1997
            /// </summary>
            Complete

        }

        ///<summary>
        /// To define the forme of pressure for the output file.
        ///</summary>
        public enum EnumTypePression
        {
            /// <summary>
            /// Coefficients of pressions are rectangles, values are in kPa*
            /// </summary>
            Rectangulaire,

            /// <summary>
            /// Coefficients of pressions are trapezoidal, values are in kPa/m*
            /// </summary>
            Trapezoidale
        }

        ///<summary>
        /// Define a point on the TN
        ///</summary>
        public class PointTn
        {
            ///<summary>
            /// Absciss
            ///</summary>
            public Data X;

            ///<summary>
            /// Ordinate
            ///</summary>
            public Data Y;

            /// <summary>
            /// Constructor using a Data value
            /// </summary>
            public PointTn([NotNull]Data x, [NotNull]Data y)
                : this(x.Value, y.Value)
            {
            }

            /// <summary>
            /// Constructor using a double value
            /// </summary>
            public PointTn(double x, double y)
            {
                // Both coordinates are typed as DistanceCote; the Data overload passes on only the
                // Value of each argument.
                X = new Data("x", x, EnumDataType.DistanceCote);
                Y = new Data("y", y, EnumDataType.DistanceCote);
            }
        }
    }
}
