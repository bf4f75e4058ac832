/*
 * Wraps a Soil layer together with a point count and exposes the layer's name and several of its
 * values as display strings. The display properties read through Soil on every access and are
 * excluded from XML, so only Soil and NbPoints are serialised. Those properties need Soil to be
 * set, which the parameterless constructor does not do.
 */
using System.Xml.Serialization;
using KReaBusinessLibrary.DonneesInitiales;

namespace KReaBusinessLibrary.Assistants
{
    public class PointsCalculSpiru : IPointsCalculSpiru
    {
        public Soil Soil { get; set; }
        
        [XmlIgnore]
        public string Name { get { return this.Soil.Nom; } }
        [XmlIgnore]
        public string Zt { get { return this.Soil.NiveauToitCouche.DisplayValue; } }
        [XmlIgnore]
        public string Y { get { return this.Soil.PoidsVolumiqueHumide.DisplayValue; } }
        [XmlIgnore]
        public string Yd { get { return this.Soil.PoidsVolumiqueDejauge.DisplayValue; } }
        [XmlIgnore]
        public string C { get { return this.Soil.Cohesion.DisplayValue; } }
        [XmlIgnore]
        public string Phi { get { return this.Soil.AngleFrottement.DisplayValue; } }
        [XmlIgnore]
        public string DeltaPa { get { return this.Soil.ObliquiteContraintePoussee.DisplayValue; } }
        [XmlIgnore]
        public string DeltaPb { get { return this.Soil.ObliquiteContrainteButee.DisplayValue; } }
        public int NbPoints { get; set; }

        public PointsCalculSpiru()
        {
        }
        /// <summary>
        /// A layer given directly starts with 2 points.
        /// </summary>
        public PointsCalculSpiru(Soil couche)
        {
            this.Soil = couche;
            this.NbPoints = 2;
        }
        /// <summary>
        /// Takes Soil and NbPoints from any IPointsCalculSpiru implementation.
        /// </summary>
        public PointsCalculSpiru(IPointsCalculSpiru point)
        {
            this.Soil = point.Soil;
            this.NbPoints = point.NbPoints;
        }
    }
}
