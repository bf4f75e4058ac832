/*
 * Holds the inputs of an RC calculation (thickness e, embedment lengths La and Lb, and the
 * geometric lengths L1, L2 and D) and derives the dimensionless ratios R and C from them. There
 * are two entry modes. In the classic mode La and Lb are typed in. In the NFP94282 mode
 * CheckIntegrity validates L1 and L2 or D, depending on the geometry, and CalculLaNorme then
 * overwrites La and Lb from the soil type and geometry. GetR and GetC each run CheckIntegrity
 * first, so reading them also refreshes La and Lb in the norm mode.
 */
using System;
using System.Linq;
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Assistants
{
    public class AssistantRC : Assistant
    {
        #region Accessors

        /// <summary>
        /// Mode de saisie RC
        /// </summary>
		public EnumModeRC ModeSaisie;

        /// <summary>
        /// Type de sol
        /// </summary>
        public EnumTypeSol TypeSol;

        /// <summary>
        /// Type de géométrie
        /// </summary>
        public EnumTypeGeometrie TypeGeometrie;

        /// <summary>
        /// Epaisseur du rideau (m)
        /// </summary>
        public Data e;

        /// <summary>
        /// Longueur d'enfouissement équivalente (dans le cas classique)(m)
        /// </summary>
        public Data La;

        /// <summary>
        /// Longueur d'enfouissement réelle (m)
        /// </summary>
        public Data Lb;

        /// <summary>
        /// Prise en compte d'une longueur L1 (m)
        /// </summary>
        public Data L1;

        /// <summary>
        /// Prise en compte d'une longueur L2 (m)
        /// </summary>
        public Data L2;

        /// <summary>
        /// Prise en compte d'une longueur D (m)
        /// </summary>
        public Data D;

        #endregion

        #region Constructeur

        /// <summary>
        /// Constructeur d'une instance de AssistantRC
        /// </summary>
		public AssistantRC()
		{
            // Creates the six Data fields before the enum defaults are set, so the instance starts
            // with every length in place.
            InitDataMembers();
            // Valeurs par défaut
            this.ModeSaisie = EnumModeRC.Classique;
            this.TypeSol = EnumTypeSol.PurementCoherent;
            this.TypeGeometrie = EnumTypeGeometrie.Circulaire;
		}

        #endregion

        #region Méthodes

        /// <summary>
        /// Copies the three modes and only the Value of each length into the target's own Data
        /// objects; the error messages are not copied.
        /// </summary>
        public void CopyFrom(AssistantRC source)
        {
            this.ModeSaisie = source.ModeSaisie;
            this.TypeGeometrie = source.TypeGeometrie;
            this.TypeSol = source.TypeSol;

            this.e.Value = source.e.Value;
            this.La.Value = source.La.Value;
            this.Lb.Value = source.Lb.Value;
            this.L1.Value = source.L1.Value;
            this.L2.Value = source.L2.Value;
            this.D.Value = source.D.Value;
        }

        /// <summary>
        /// Sets up each length as a non-mandatory distance named after its field; CheckIntegrity
        /// calls this again before it reads any field.
        /// </summary>
        private void InitDataMembers()
        {
            this.e = DataHelper.GetInitializedData(this.e, "e", EnumDataType.MmPreciseDistanceCote, false);
            this.La = DataHelper.GetInitializedData(this.La, "La", EnumDataType.MmPreciseDistanceCote, false);
            this.Lb = DataHelper.GetInitializedData(this.Lb, "Lb", EnumDataType.MmPreciseDistanceCote, false);
            this.L1 = DataHelper.GetInitializedData(this.L1, "L1", EnumDataType.MmPreciseDistanceCote, false);
            this.L2 = DataHelper.GetInitializedData(this.L2, "L2", EnumDataType.MmPreciseDistanceCote, false);
            this.D = DataHelper.GetInitializedData(this.D, "D", EnumDataType.MmPreciseDistanceCote, false);
        }

        /// <summary>
        /// Vérifie l'intégrité des données sauvegardées dans l'assistant
        /// </summary>
        public override bool CheckIntegrity()
        {
            // Re-initialises the six lengths before they are checked; GetR and GetC depend on this
            // method having them set.
            this.InitDataMembers();

            // Clears messages from an earlier run so that only this call's checks are reported.
            this.ErrorMessages.Clear();
            // Thickness e is checked in every mode; the lengths checked next depend on the mode,
            // and fields the chosen mode does not use are left as they are.
            this.CheckValue(e);
            switch (this.ModeSaisie)
            {
                case EnumModeRC.Classique:
                    this.CheckValue(La);
                    this.CheckValue(Lb);
                    break;
                // In the norm mode only the dimensions of the chosen geometry are checked, and La
                // and Lb are then computed rather than read, so any typed La or Lb is overwritten.
                case EnumModeRC.NormeNFP94282:
                    switch (this.TypeGeometrie)
                    {
                        case EnumTypeGeometrie.Rectangulaire:
                            this.CheckValue(L1);
                            this.CheckValue(L2);
                            break;
                        case EnumTypeGeometrie.Circulaire:
                            this.CheckValue(D);
                            break;
                        default:
                            break;
                    }
                    // Runs even when the checks above added errors, so La and Lb are recomputed
                    // from whatever values are held.
                    this.CalculLaNorme();
                    break;
                default:
                    break;
            }

            return !this.HasError;
        }

        /// <summary>
        /// Replaces data with the checked form from CheckDataFormat when that form is not void,
        /// then flags a negative value; the sign test runs on the value held after the format
        /// check, whether or not that check succeeded.
        /// </summary>
        private void CheckValue(Data data)
        {
            Data tempData = DataHelper.CheckDataFormat(data, this.ErrorMessages);
            if (!DataHelper.IsNullOrVoid(tempData))
            {
                data.CopyFrom(tempData);
            }
            if (data.Value < 0)
            {
                this.AddError(data, "CommonErrors.InfZero");
            }
        }

        /// <summary>
        /// R is La divided by e; for example La = 1 and e = 2 give R = 0.5. When integrity fails or
        /// e is zero, the result keeps the Value set by the Data constructor.
        /// </summary>
        public Data GetR()
        {
            Data result = new Data("R", EnumDataType.SansUnite, false);
            if (this.CheckIntegrity() && this.e.Value != 0)
            {
                result.Value = this.La.Value / e.Value;
            }
            return result;
        }

        /// <summary>
        /// The effective length is the lesser of e and a multiple of the footprint: L1 + L2 or 2·D
        /// for a purely cohesive soil, and L1 + 2·L2 or 3·D for a frictional one. For example, a
        /// circular section with D = 0.5 and e = 2 gives La = min(1, 2) = 1 when cohesive and
        /// min(1.5, 2) = 1.5 when frictional.
        /// </summary>
        private void CalculLaNorme()
        {
            switch (this.TypeSol)
            {
                case EnumTypeSol.PurementCoherent:
                    switch (this.TypeGeometrie)
                    {
                        case EnumTypeGeometrie.Rectangulaire:
                            this.La.Value = Math.Min(this.L1.Value + this.L2.Value, this.e.Value);
                            break;
                        case EnumTypeGeometrie.Circulaire:
                            this.La.Value = Math.Min(2 * this.D.Value, this.e.Value);
                            break;
                        default:
                            break;
                    }
                    break;
                case EnumTypeSol.Frottant:
                    switch (this.TypeGeometrie)
                    {
                        case EnumTypeGeometrie.Rectangulaire:
                            // With L1 = 1, L2 = 0.4 and e = 1.5, L1 + 2·L2 = 1.8 exceeds e, so La
                            // is capped at 1.5.
                            this.La.Value = Math.Min(this.L1.Value + 2 * this.L2.Value, this.e.Value);
                            break;
                        case EnumTypeGeometrie.Circulaire:
                            this.La.Value = Math.Min(3 * this.D.Value, this.e.Value);
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
            // Lb mirrors La, so in the norm mode the ratio Lb/La used by GetC is one.
            this.Lb.Value = this.La.Value;
        }

        /// <summary>
        /// In the classic mode C is Lb / e / R, which reduces to Lb / La: Lb = 3, e = 2 and La = 1
        /// give R = 0.5 and C = 3 / 2 / 0.5 = 3. In the norm mode C is fixed at 1, which matches Lb
        /// = La.
        /// </summary>
        public Data GetC()
        {
            Data result = new Data("C", EnumDataType.SansUnite, false);
            if (this.CheckIntegrity())
            {
                switch (this.ModeSaisie)
                {
                    case EnumModeRC.Classique:
                        // GetR runs CheckIntegrity a second time; the zero test on r keeps the
                        // division defined when La, and so R, is zero.
                        Data r = this.GetR();
                        if (r.Value != 0)
                        {
                            result.Value = this.Lb.Value / this.e.Value / r.Value;
                        }
                        break;
                    case EnumModeRC.NormeNFP94282:
                        result.Value = 1;
                        break;
                    default:
                        break;
                }
            }
            return result;
        }

        #endregion

        #region Enums

        /// <summary>
        /// Etat possible du mode de saisie RC
        /// </summary>
		public enum EnumModeRC
		{
            /// <summary>
            /// Mode classique RC
            /// </summary>
			Classique,
            /// <summary>
            /// Mode suivant Norme NFP 94282
            /// </summary>
			NormeNFP94282
		}


        /// <summary>
        /// Etat possible du type de sol
        /// </summary>
		public enum EnumTypeSol
		{
            /// <summary>
            /// Sol purement cohérent
            /// </summary>
			PurementCoherent,
            /// <summary>
            /// Sol frottant
            /// </summary>
			Frottant
		}

        /// <summary>
        /// Etat possible du type de géométrie
        /// </summary>
		public enum EnumTypeGeometrie
		{
            /// <summary>
            /// Géométrie rectangulaire
            /// </summary>
			Rectangulaire,
            /// <summary>
            /// Géométrie circulaire
            /// </summary>
			Circulaire
		}

        #endregion
    }
}
