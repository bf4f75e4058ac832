using System.Data.OleDb;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;

namespace KReaBusinessLibrary.Assistants.Paroi
{
    ///<summary>
    /// Gerer l'afficahge dans un datagrid
    ///</summary>
    public class AssistantDeviationResultLine
    {
        /// <summary>
        /// Propriété pour i section
        /// </summary>
        /// <value>
        /// i
        /// </value>
        public Data iSect { get; set; }

        ///<summary>
        /// ZT
        ///</summary>
        public Data zt { get; set; }

        ///<summary>
        /// ZB
        ///</summary>
        public Data zb { get; set; }

        public Data h { get; set; }

        public Data R { get; set; }

        ///<summary>
        /// épaisseur
        ///</summary>
        public Data t { get; set; }

        ///<summary>
        /// Rigidité cylindrique
        ///</summary>
        public Data Rc { get; set; }

        ///<summary>
        ///Propriété pour le poids 
        ///</summary>
        public Data w { get; set; }

        ///<summary>
        /// Constructeur par défaut
        ///</summary>
        public AssistantDeviationResultLine()
        {
            InitDataMembers();
        }

        private void InitDataMembers()
        {
            iSect = DataHelper.GetInitializedData(iSect, "iSect", EnumDataType.Entier);
            zt = DataHelper.GetInitializedData(zt, "zt", EnumDataType.DistanceCote);
            zb = DataHelper.GetInitializedData(zb, "zb", EnumDataType.DistanceCote);
            h = DataHelper.GetInitializedData(h, "h", EnumDataType.DistanceCote);
            R = DataHelper.GetInitializedData(R, "R", EnumDataType.DistanceCote);
            t = DataHelper.GetInitializedData(t, "t", EnumDataType.DistanceCote);
            Rc = DataHelper.GetInitializedData(Rc, "Rc", EnumDataType.RigiditeCylindrique);
            // Only w passes the extra true argument to GetInitializedData.
            w = DataHelper.GetInitializedData(w, "w", EnumDataType.PoidsSurfacique, true);
        }
    }
}
