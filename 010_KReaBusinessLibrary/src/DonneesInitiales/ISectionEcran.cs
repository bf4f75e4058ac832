using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Assistants.Paroi;

namespace KReaBusinessLibrary.DonneesInitiales
{
	/// <summary>
	/// Every section carries an elevation, inertia product, cylindrical stiffness, radius and
	/// surface weight; CheckIntegrity reports false as soon as one of them is undefined or
	/// inconsistent.
	/// </summary>
	public interface ISectionEcran : ITransposable

	{
        #region Accesseurs

        /// <summary>
        /// Numéro de la section
        /// </summary>
        int Numero
        {
            // The number is writable, so renumbering sections after an insert or a removal stays
            // with the caller.
            get;set;
        }
        
        /// <summary>
		/// Cote de la section
		/// </summary>
		Data CoteSection
		{
			get;
			set;
		}
		
		/// <summary>
		/// Produit d'inertie de la section
		/// </summary>
		Data ProduitInertieSection
		{
			get;
			set;
		}
		
		/// <summary>
		/// Rigidité cylindrique de la section
		/// </summary>
		Data RigiditeCylindriqueSection
		{
			get;
			set;
		}
		
		/// <summary>
		/// Rayon de la section
		/// </summary>
		Data RayonSection
		{
			get;
			set;
		}
		
		/// <summary>
		/// poids surfacique de la section
		/// </summary>
		Data PoidsSurfaciqueSection
		{
			get;
			set;
		}


		/// <summary>
		/// Assistant à la création des sections
		/// </summary>
		AssistantParoi AssistantParoi
		{
			// The wall assistant is held by each section, so sections built by the same assistant
			// can refer to the same instance.
			get;
			set;
		}
		#endregion

        #region Méthodes

        /// <summary>
        /// Vérifie l'intégrité des donnees de la section
        /// </summary>
        /// <returns>
        /// Retourne faux si l'une des valeurs est indéfinie ou incoherente
        /// </returns>
        bool CheckIntegrity();
        /// <summary>
        /// Vérifie si la cote est défini et cohérente
        /// </summary>
        bool CheckCoteSection();
        /// <summary>
        /// Vérifie si le produit d'inertie est défini et cohérent
        /// </summary>
        bool CheckProduitInertie();
        /// <summary>
        /// Vérifie si le poids surfacique est défini et cohérent
        /// </summary>
        bool CheckPoidsSurfacique();
        /// <summary>
        /// Vérifie si le rayon est défini et cohérent
        /// </summary>
        bool CheckRayon();
        /// <summary>
        /// Vérifie si la rigidité cylindrique est défini et cohérent
        /// </summary>
        bool CheckRigiditeCylindrique();
        #endregion
	}
}
