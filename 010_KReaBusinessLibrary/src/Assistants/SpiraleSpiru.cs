/*
 * Groups the Data values that describe one spiral: its number, three coordinate pairs (0, a and
 * b), a maximum angle, three moments and a pressure. The constructor passes each property to
 * DataHelper.GetInitializedData with its symbol and data type, so every member is set up before
 * first use.
 */
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Assistants
{
    public class SpiraleSpiru
    {
        public Data NumSpirale { get; set; }
        public Data X0 { get; set; }
        public Data Y0 { get; set; }
        public Data Xa { get; set; }
        public Data Ya { get; set; }
        public Data Xb { get; set; }
        public Data Yb { get; set; }
        public Data ThMax { get; set; }
        public Data Mw { get; set; }
        public Data Mc { get; set; }
        public Data Ms { get; set; }
        public Data P { get; set; }

        public SpiraleSpiru()
        {
            // The spiral number is held as a Data of type Entier, so it goes through the same Data
            // handling as the other members.
            this.NumSpirale = DataHelper.GetInitializedData(this.NumSpirale, "num", EnumDataType.Entier);
            this.X0 = DataHelper.GetInitializedData(this.X0, "X0", EnumDataType.DistanceCote);
            this.Y0 = DataHelper.GetInitializedData(this.Y0, "Y0", EnumDataType.DistanceCote);
            this.Xa = DataHelper.GetInitializedData(this.Xa, "Xa", EnumDataType.DistanceCote);
            this.Ya = DataHelper.GetInitializedData(this.Ya, "Ya", EnumDataType.DistanceCote);
            this.Xb = DataHelper.GetInitializedData(this.Xb, "Xb", EnumDataType.DistanceCote);
            this.Yb = DataHelper.GetInitializedData(this.Yb, "Yb", EnumDataType.DistanceCote);
            this.ThMax = DataHelper.GetInitializedData(this.ThMax, "Thmax", EnumDataType.Angle);
            // Only the three moments and P pass the extra true argument, the same one
            // AssistantTirantv2 passes when it creates its computed results.
            this.Mw = DataHelper.GetInitializedData(this.Mw, "Mw", EnumDataType.Moment, true);
            this.Mc = DataHelper.GetInitializedData(this.Mc, "Mc", EnumDataType.Moment, true);
            this.Ms = DataHelper.GetInitializedData(this.Ms, "Ms", EnumDataType.Moment, true);
            this.P = DataHelper.GetInitializedData(this.P, "P", EnumDataType.Pression, true);
        }
    }
}
