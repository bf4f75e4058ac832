/*
 * Holds one envelope's identifiers together with its ELS and ELU result lists, all as public
 * fields filled once by the constructor.
 */
using System.Collections.Generic;

namespace KReaBusinessLibrary.Resultats
{
	public class EnveloppeProjet
	{
		public int NumeroEnveloppe;
		
		public int IdOnglet;
		
		public int IdEnveloppe;
		
		public List<ResultatsEnveloppe> ListResultatsEnveloppeELS;
		
		public List<ResultatsEnveloppe> ListResultatsEnveloppeELU;
		
		//Constructeur
		public EnveloppeProjet(int numeroEnveloppe, int idOnglet , int idEnveloppe, List<ResultatsEnveloppe> listResultatsEnveloppeELS, List<ResultatsEnveloppe> listResultatsEnveloppeELU)
		{
			NumeroEnveloppe = numeroEnveloppe;
			IdOnglet = idOnglet;
			IdEnveloppe = idEnveloppe;
			// The caller's lists are stored by reference, so later changes to them show through
			// this object.
			ListResultatsEnveloppeELS = listResultatsEnveloppeELS;
			ListResultatsEnveloppeELU = listResultatsEnveloppeELU;
		}
	}
}
