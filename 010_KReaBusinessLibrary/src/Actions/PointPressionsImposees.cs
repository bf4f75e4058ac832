/*
 * Holds one point of imposed pressures belonging to an ActionPousseeButeeImposee: a level plus
 * three pressure values, each a Data created by InitDataMembers. The parent action drives
 * validation through CheckIntegrity, which checks the level and then only the pressures the
 * parent's flags enable, reporting errors on the parent. GetData selects a pressure by enum,
 * ComparePointsByCote orders points for sorting, and Transpose moves the level alone.
 */
using System;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;

namespace KReaBusinessLibrary.Actions
{
    public class PointPressionsImposees : ITransposable, IPointPressionsImposees
    {
        #region public constructor
        public PointPressionsImposees()
        {
            InitDataMembers();


            // The parameterless constructor sets the three pressures to zero but gives the level
            // no value.
            ButeeLimiteImposee.Value = 0d;
            PousseeLimiteImposee.Value = 0d;
            PressionReposImposee.Value = 0d;
        }

        public PointPressionsImposees(double niveau, double pousseeLimiteImposee = -1, double buteeLimiteImposee = -1, double pressionReposImposee = -1)
        {
            InitDataMembers();

            this.Niveau.Value = niveau;

            // -1 marks an omitted argument, so a real pressure of -1 passed here is not assigned
            // and the field keeps its initial Data. For example, new PointPressionsImposees(5.0)
            // sets only the level to 5.0.
            if (pousseeLimiteImposee != -1)
                this.PousseeLimiteImposee.Value = pousseeLimiteImposee;

            if (buteeLimiteImposee != -1)
                this.ButeeLimiteImposee.Value = buteeLimiteImposee;

            if (pressionReposImposee != -1)
                this.PressionReposImposee.Value = pressionReposImposee;
        }
        #endregion

        #region private methods
        private void InitDataMembers()
        {
            this.Niveau = Niveau.GetInitializedData("z(pt)", EnumDataType.DistanceCote, false);
            this.ButeeLimiteImposee = ButeeLimiteImposee.GetInitializedData("pb(pt)", EnumDataType.Pression, true);
            this.PousseeLimiteImposee = PousseeLimiteImposee.GetInitializedData("p0(pt)", EnumDataType.Pression, true);
            this.PressionReposImposee = PressionReposImposee.GetInitializedData("pa(pt)", EnumDataType.Pression, true);
        }
        #endregion

        public void Transpose(double refValue)
        {
            // Only the level is shifted; pressures do not depend on the reference value.
            Niveau.Transpose(refValue);
        }
        

        #region IPointPressionsImposees

        #region Properties
        public int Numero { get; set; }
        
        public Data Niveau { get; set; }
        public Data PousseeLimiteImposee { get; set; }
        public Data PressionReposImposee { get; set; }
        public Data ButeeLimiteImposee { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Errors are added to the parent's list, which the parent clears before its points are
        /// checked, so the errors of earlier points are kept.
        /// </summary>
        public bool CheckIntegrity(ActionPousseeButeeImposee parentAction)
        {
            bool isOK = true;

            // The Data members are re-initialized at the start of every check, before any error
            // list is touched.
            InitDataMembers();

            // Initialisation des messages d'erreurs
            Niveau.ErrorMessages.Clear();
            
            // Passing null keeps format errors out of any list; a failed format shows up only as a
            // void result handled below.
            Data correctData = Niveau.CheckDataFormat(null);

            if (!correctData.IsNullOrVoid())
            {
                // Ok sur le format du champ, reste à voir si cela correspond à une cote acceptable en fonction du Y
                string errorCodeNiveau;
                // The level must pass the screen-property check, which supplies its own error
                // code, before the on-screen test is made; only a level passing both is copied
                // back.
                if (!ProprietesEcran.CheckNiveau(correctData, out errorCodeNiveau))
                {
                    parentAction.AddError(Niveau, errorCodeNiveau);
                    isOK = false;
                }
                else
                {
                    if (!parentAction.ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(correctData, parentAction.ParentPhase.NumeroPhase,
                            true, true, null))
                    {
                        parentAction.AddError(Niveau, "PousseeButeeImposeePanel.zHorsEcran");
                        isOK = false;
                    }
                    else
                    {
                        Niveau.CopyFrom(correctData);
                    }
                }
            }
            else
            {
                Niveau.InputString = null;
                isOK = false;
                parentAction.AddError(Niveau, "CommonErrors.ErreurChampObligatoire");
            }

            // The && chain short-circuits: once the level or an earlier pressure fails, later
            // pressures are not checked and get no error. A pressure whose flag on the parent is
            // off always counts as valid.
            isOK = isOK && (!parentAction.IsPousseeLimiteImposee || CheckPression(PousseeLimiteImposee, parentAction));
            isOK = isOK && (!parentAction.IsButeeLimiteImposee || CheckPression(ButeeLimiteImposee, parentAction));
            isOK = isOK && (!parentAction.IsPressionsReposImposees || CheckPression(PressionReposImposee, parentAction));

            return isOK;
        }


        public Data GetData(PointPressionsImposees.EnumDataPBImposee dataToGet)
        {
            switch (dataToGet)
            {
                case EnumDataPBImposee.PressionRepos:
                    return PressionReposImposee;
                case EnumDataPBImposee.ButeeLimite:
                    return ButeeLimiteImposee;
                case EnumDataPBImposee.PousseeLimite:
                    return PousseeLimiteImposee;
                default:
                    // Reached only for values outside the three declared enum members.
                    return null;
            }
        }

        public static int ComparePointsByCote(PointPressionsImposees point1, PointPressionsImposees point2)
        {
            // Null points sort after non-null ones, and points with a void level sort after points
            // with a level.
            if (point1 == null && point2 == null)
                return 0;

            if ((point1 == null && point2 != null) || (point1 != null && point2 == null))
                return (point1 != null) ? -1 : 1;

            if (point1.Niveau.IsNullOrVoid() && point2.Niveau.IsNullOrVoid())
                return 0;

            if (point1.Niveau.IsNullOrVoid() || point2.Niveau.IsNullOrVoid())
                return (!point1.Niveau.IsNullOrVoid()) ? -1 : 1;

            if (point1.Niveau == point2.Niveau)
                return 0;

            // Returns 1 when the helper reports point1 below point2, so point1 sorts after it; for
            // example, levels 10 and 5 sort as 10 then 5. Levels equal under == return 0.
            return Project.Point1EstEnDessousDePoint2(point1.Niveau, point2.Niveau) ? 1 : -1;
        }

        #endregion

        #region Enum
        public enum EnumDataPBImposee { PressionRepos = 0, ButeeLimite, PousseeLimite };
        #endregion

        #region private methods

        /// <summary>
        /// Copies the normalized value back when valid. An empty or invalid input instead clears
        /// InputString and records a mandatory-field error on the parent action.
        /// </summary>
        private bool CheckPression(Data dataToCheck, KReaAction _parentAction)
        {
            bool isOK = true;

            Data correctData = dataToCheck.CheckDataFormat(null);
            if (!correctData.IsNullOrVoid())
            {
                dataToCheck.CopyFrom(correctData);
            }
            else
            {
                dataToCheck.InputString = null;

                _parentAction.AddError(dataToCheck, "CommonErrors.ErreurChampObligatoire");
                isOK = false;
            }

            return isOK;
        }
        #endregion
        #endregion
    }
}
