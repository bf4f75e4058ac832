using System;
using System.Linq;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;



namespace KReaBusinessLibrary.Actions
{
    //============================================================================//
    /// <summary>
    /// Structure qui contient un point hydraulique Param = Coord X de début d'action
    /// Niveau, Potentiel Hydraulique et Pression
    /// </summary>
    //============================================================================//
    public class PointHydraulique : ITransposable
    {
        /// <summary>
        /// Gets or sets the numero.
        /// </summary>
        /// <value>The numero.</value>
        public int Numero { get; set; }
        /// <summary>
        /// Gets or sets the niveau.
        /// </summary>
        /// <value>The niveau.</value>
        public Data Niveau { get; set; }
        /// <summary>
        /// Gets or sets the potentiel hydraulique.
        /// </summary>
        /// <value>The potentiel hydraulique.</value>
        public Data PotentielHydraulique { get; set; }
        /// <summary>
        /// Gets or sets the pression hydraulique.
        /// </summary>
        /// <value>The pression hydraulique.</value>
        public Data PressionHydraulique { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PointHydraulique"/> class.
        /// </summary>
        public PointHydraulique()
        {
            InitDataMembers();
            PressionHydraulique.Value = 0.0;
            PotentielHydraulique.Value = 0.0;
        }

        internal PointHydraulique(Data Niveau, Data PotentielHydraulique, Data PressionHydraulique)
            : this(Niveau.Value, PotentielHydraulique.Value, PressionHydraulique.Value)
        { }
        internal PointHydraulique(double Niveau, double PotentielHydraulique, double PressionHydraulique)
            : base()
        {
            InitDataMembers();
            this.Niveau.Value = Niveau;
            this.PressionHydraulique.Value = PressionHydraulique;
            this.PotentielHydraulique.Value = PotentielHydraulique;
        }

        void InitDataMembers()
        {
            this.Niveau = DataHelper.GetInitializedData(this.Niveau, "z(pt)", EnumDataType.DistanceCote, false);
            this.PotentielHydraulique = DataHelper.GetInitializedData(this.PotentielHydraulique, "zw(pt)", EnumDataType.DistanceCote, false);
            this.PressionHydraulique = DataHelper.GetInitializedData(this.PressionHydraulique, "uw(pt)", EnumDataType.Pression, true);
        }

        /// <summary>
        /// Transposes the specified ref value.
        /// </summary>
        /// <param name="refValue">The ref value.</param>
        public void Transpose(double refValue)
        {
            this.Niveau.Transpose(refValue);
            this.PotentielHydraulique.Transpose(refValue);
        }
        /// <summary>
        /// Checks the integrity.
        /// </summary>
        /// <param name="_parentAction">The _parent action.</param>
        /// <returns></returns>
        public bool CheckIntegrity(ActionHydraulique _parentAction)
        {
            // initialise les messages
            bool fResult = true;
            InitDataMembers();
            Niveau.ErrorMessages.Clear();
            if (PotentielHydraulique != null) { PotentielHydraulique.ErrorMessages.Clear(); }
            if (PressionHydraulique != null) { PressionHydraulique.ErrorMessages.Clear(); }

            Data z = DataHelper.CheckDataFormat(Niveau, null);

            if (_parentAction.ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.ModeDeDefinitionGradient == ProjectOptions.EnumModeGradient.Potentiels)
            {
                if (PressionHydraulique != null) { PressionHydraulique.CopyFrom(null); }
                Data potentiel = DataHelper.CheckDataFormat(PotentielHydraulique, null);

                if (!DataHelper.IsNullOrVoid(potentiel))
                {
                    PotentielHydraulique.CopyFrom(potentiel);
                }
                else
                {
                    PotentielHydraulique.InputString = null;
                    _parentAction.AddError(PotentielHydraulique, "CommonErrors.ErreurChampObligatoire");
                    fResult = false;
                }
            }
            else
            {
                if (PotentielHydraulique != null) { PotentielHydraulique.CopyFrom(null); }
                Data pression = DataHelper.CheckDataFormat(PressionHydraulique, null);

                if (!DataHelper.IsNullOrVoid(pression))
                {
                    if (pression.Value < 0.0)
                    {
                        _parentAction.AddError(PressionHydraulique, "GradientHydrauliquePanel2.PotentielInfZero");
                        PressionHydraulique.InputString = null;
                        fResult = false;
                    }
                    else
                    {
                        PressionHydraulique.CopyFrom(pression);
                    }
                }
                else
                {
                    PressionHydraulique.InputString = null;
                    _parentAction.AddError(PressionHydraulique, "CommonErrors.ErreurChampObligatoire");
                    fResult = false;
                }
            }
            if (!DataHelper.IsNullOrVoid(z))
            {
                string message;
                if (DonneesInitiales.ProprietesEcran.CheckNiveau(z, out message) == false)
                {
                    _parentAction.AddError(Niveau, message);
                    fResult = false;
                }
                else if (_parentAction.ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(z, _parentAction.ParentPhase.NumeroPhase, true, true) == false)
                {
                    _parentAction.AddError(Niveau, "GradientHydrauliquePanel.XHorsEcran");
                    fResult = false;
                }
                else
                {
                    Niveau.CopyFrom(z);
                }
            }
            else
            {
                Niveau.InputString = null;
                fResult = false;
                _parentAction.AddError(Niveau, "CommonErrors.ErreurChampObligatoire");
            }
            return fResult;
        }

        /// <summary>
        /// Gets the pression from project option.
        /// </summary>
        /// <param name="projet">The projet.</param>
        /// <returns>The pression hydraulique.</returns>
        public Data GetPressionFromProjectOption(Project projet)
        {
            if (projet.ProjectOptions.ModeDeDefinitionGradient == ProjectOptions.EnumModeGradient.Potentiels)
            {
                // Pas de zone d'égalité entre le potentiel et le niveau
                Data pression = new Data("uw(pt)", 0.0, EnumDataType.Pression, true);
                if (Project.Point1EstAuDessusDePoint2(this.PotentielHydraulique, this.Niveau))
                {
                    pression.Value = System.Math.Abs(this.Niveau.Value - this.PotentielHydraulique.Value) * projet.ProjectOptions.PoidsVolumiqueEau.Value;
                }
                return pression;
            }
            return new Data(this.PressionHydraulique);
        }

        /// <summary>
        /// Compars the point for sorting
        /// </summary>
        /// <param name="point1">1rst point</param>
        /// <param name="point2">2nd point</param>
        /// <returns>1 if point1 is under point2 -1 if point1 is above point2 else 0</returns>
        public static int ComparePointsByCote(PointHydraulique point1, PointHydraulique point2)
        {
            if (point1 == null && point2 == null)
            {
                return 0;
            }
            if (point1 == null || point2 == null)
            {
                if (point1 != null)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            if (DataHelper.IsNullOrVoid(point1.Niveau) && DataHelper.IsNullOrVoid(point2.Niveau))
            {
                return 0;
            }
            if (DataHelper.IsNullOrVoid(point1.Niveau) || DataHelper.IsNullOrVoid(point2.Niveau))
            {
                if (!DataHelper.IsNullOrVoid(point1.Niveau))
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            if (point1.Niveau == point2.Niveau)
            {
                return 0;
            }
            if (Project.Point1EstEnDessousDePoint2(point1.Niveau, point2.Niveau))
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// Determines whether the specified point hydraulique is identical to this instance.
        /// </summary>
        /// <param name="pointsHydraulique">an object to compare with this instance.</param>
        /// <param name="mode">The mode.</param>
        /// <returns>
        ///   <c>true</c> if the specified point hydraulique is identical to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool IsIdenticalTo(PointHydraulique pointsHydraulique, ProjectOptions.EnumModeGradient mode)
        {
            if (this.Numero != pointsHydraulique.Numero) return false;
            if (this.Niveau.Value != pointsHydraulique.Niveau.Value) return false;
            if (mode == ProjectOptions.EnumModeGradient.Pressions
                && this.PressionHydraulique.Value != pointsHydraulique.PressionHydraulique.Value) return false;
            if (mode == ProjectOptions.EnumModeGradient.Potentiels
                && this.PotentielHydraulique.Value != pointsHydraulique.PotentielHydraulique.Value) return false;
            return true;
        }
    }
}
