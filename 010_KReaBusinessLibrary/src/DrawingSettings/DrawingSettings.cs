/*
 * Stores, for each kind of drawable entity, which of its data labels are drawn and where, as a
 * two-level serializable dictionary from entity to data to placement. The parameterless
 * constructor seeds every entity/data pair allowed by GetDatasToDraw4Entity with Sans, and the
 * Project constructor then overrides four of those pairs. AddParametre and RemoveParametre keep
 * the nesting consistent by creating or dropping inner dictionaries as needed.
 * GetEmplacementToDraw4EntityData lists the placements offered for a pair. Change events notify
 * subscribers and the parent project, and OnDies detaches all handlers.
 */
using KReaBusinessLibrary.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace KReaBusinessLibrary.DrawingSettings
{
	public class DrawingSettings : IEventSource<DrawingSettings>
	{

		#region Declarations

		/// <summary>
		/// GetEntitiesToDraw returns these in declaration order, which sets the seeding order in
		/// the constructor; EmptyEntity has no case in GetDatasToDraw4Entity, so it never gets data
		/// or an inner dictionary.
		/// </summary>
		public enum EnumEntityToDraw
		{
			Couche,
			Tirant,
			Buton,
			Moment,
			ChargeTrapezoidale,
			Surcharge,
			Encastrement,
			Nappe,
			Ecran,
			AncrageLiaison,
			ForceLineaire,
			GradientHydraulique,
			EmptyEntity,
		}
		/// <summary>
		/// Each entity accepts only the subset listed in GetDatasToDraw4Entity, and some values
		/// such as CoteZ and CoteZa are shared by several entities.
		/// </summary>
		public enum EnumDataToDraw
		{
			Cote,
			CotePiedTeteSection,
			CoteZpOuZaXpEtXa,
			CoteZ,
			CoteZa,
			CoteZh,
			CoteZt,
			CoteZtEtZb,
			ForceF,
			MomentM,
			Nom,
			ParamSol,
			PrecontrainteP,
			RaideurEnRotationRr,
			RaideurK,
			RaideurSection,
			SurchargeQ,
			SurchargeQhtQhb,				
		}

		/// <summary>
		/// Sans is the placement seeded by the parameterless constructor and the first option
		/// GetEmplacementToDraw4EntityData returns for every valid pair.
		/// </summary>
		public enum EnumEmplacementToDraw
		{
			Bas,
			Droite,
			Gauche,
			Haut,
			Milieu,
			Sans,
			Incline,
			Interieur,
			Exterieur,
		}

		/// <summary>
		/// Outer key is the entity, inner key the data, value the placement; an entity key is kept
		/// only while its inner dictionary has at least one entry, because RemoveParametre drops
		/// emptied ones. AddParametre recreates this field if null, but RemoveParametre and
		/// GetParametre4Entity call TryGetValue on it directly and need it non-null.
		/// </summary>
		public SerializableDictionary<EnumEntityToDraw, SerializableDictionary<EnumDataToDraw, EnumEmplacementToDraw>> DrawSettings;

		/// <summary>
		/// Excluded from XML so the back-reference to the project is not written; an instance built
		/// by the parameterless constructor has it null until it is assigned.
		/// </summary>
		[XmlIgnore]
		public Project ParentProject { get; set; }
        
		#region Events

		public event Action<DrawingSettings> Updated;

        public event Action<DrawingSettings> SaveTo;

		/// <summary>
		/// Raised only by OnDies, just before its own handlers are cleared.
		/// </summary>
		public event Action<DrawingSettings> ShallUnsubscribe;

        /// <summary>
        /// SaveTo and Updated are raised only when subscribed. ParentProject must be set, which
        /// only the Project constructor guarantees.
        /// </summary>
        public void OnNeedSaveTo(IEventSinkBase mySinkObject)
        {
            // Order is SaveTo, then Updated, then the project-wide notification, which runs even
            // when neither local event has subscribers.
            if (SaveTo != null)
                SaveTo(this);
			if (Updated != null)
			{
				Updated(this);
			}
			ParentProject.FireProjectUpdatedEvent();
        }

        public void OnDies(IEventSinkBase mySinkObject, Type mySourceType)
        {
			// A null type acts as a wildcard; otherwise only a request naming this exact runtime
			// type detaches the handlers.
			if (mySourceType == null || mySourceType == this.GetType())
			{
				// Updated and SaveTo are cleared before ShallUnsubscribe is raised, so its
				// handlers cannot trigger them; ShallUnsubscribe is raised before being cleared so
				// its own subscribers are still notified.
				Updated = null;
				SaveTo = null;
				if (ShallUnsubscribe != null) 
				{
					ShallUnsubscribe(this);
				}
				ShallUnsubscribe = null;
			}
        }
		#endregion //Events

        #endregion //Declarations

		#region Constructeurs


		/// <summary>
		/// After this runs there are 12 entity keys holding 25 entries in total, one per pair from
		/// GetDatasToDraw4Entity, all set to Sans; EmptyEntity is absent.
		/// </summary>
		public DrawingSettings()
		{
			DrawSettings = new SerializableDictionary<EnumEntityToDraw, SerializableDictionary<EnumDataToDraw, EnumEmplacementToDraw>>();
			foreach (EnumEntityToDraw entity in GetEntitiesToDraw())
			{
				foreach (EnumDataToDraw data in GetDatasToDraw4Entity(entity))
				{
					this.AddParametre(entity, data, EnumEmplacementToDraw.Sans);
				}
			}
		}

		/// <summary>
		/// this() seeds every pair first, then four Sans entries are replaced; each new value is
		/// one GetEmplacementToDraw4EntityData offers, e.g. Tirant/PrecontrainteP becomes Haut from
		/// [Sans, Haut, Bas].
		/// </summary>
		public DrawingSettings(Project parentProject) : this()
		{
			ParentProject = parentProject;
			
			AddParametre(EnumEntityToDraw.Couche, EnumDataToDraw.Cote, EnumEmplacementToDraw.Gauche);
			AddParametre(EnumEntityToDraw.Tirant, EnumDataToDraw.PrecontrainteP, EnumEmplacementToDraw.Haut);
			AddParametre(EnumEntityToDraw.Buton, EnumDataToDraw.PrecontrainteP, EnumEmplacementToDraw.Milieu);
			AddParametre(EnumEntityToDraw.AncrageLiaison, EnumDataToDraw.PrecontrainteP, EnumEmplacementToDraw.Exterieur);
		}

		#endregion Constructeurs

		#region Methodes

		/// <summary>
		/// Acts as add-or-replace. The placement is not checked against
		/// GetEmplacementToDraw4EntityData, so callers choose it from that list.
		/// </summary>
		public void AddParametre(EnumEntityToDraw entity, EnumDataToDraw data, EnumEmplacementToDraw emplacement)
		{
			if (this.DrawSettings == null)
			{
				this.DrawSettings = new SerializableDictionary<EnumEntityToDraw, SerializableDictionary<EnumDataToDraw, EnumEmplacementToDraw>>();
			}
			// Removing first means the Add below never meets an existing key; if data was the
			// entity's only entry, the entity key is dropped too, TryGetValue then fails and a
			// fresh inner dictionary is created.
			RemoveParametre(entity, data);
			SerializableDictionary<EnumDataToDraw, EnumEmplacementToDraw> innerDictionary;
			if(DrawSettings.TryGetValue(entity, out innerDictionary))
			{
				innerDictionary.Add(data, emplacement);
			}
			else
			{
				innerDictionary = new SerializableDictionary<EnumDataToDraw, EnumEmplacementToDraw>();
				innerDictionary.Add(data, emplacement);
				DrawSettings.Add(entity , innerDictionary);
			}
		}

		/// <summary>
		/// Returns the stored inner dictionary itself, so edits to it change the settings; for an
		/// entity with no entries, such as EmptyEntity, it returns a new empty dictionary that is
		/// not stored, so edits to it are lost.
		/// </summary>
		public SerializableDictionary<EnumDataToDraw, EnumEmplacementToDraw> GetParametre4Entity(EnumEntityToDraw entity)
		{
			SerializableDictionary<EnumDataToDraw, EnumEmplacementToDraw> innerDictionary;
			if (DrawSettings.TryGetValue(entity, out innerDictionary) == false)
			{
				innerDictionary = new SerializableDictionary<EnumDataToDraw, EnumEmplacementToDraw>();
			}
			return innerDictionary;
		}
		
		/// <summary>
		/// Does nothing when the entity or the data is absent.
		/// </summary>
		public void RemoveParametre(EnumEntityToDraw entity, EnumDataToDraw data)
		{
			SerializableDictionary<EnumDataToDraw, EnumEmplacementToDraw> innerDictionary;
			if (DrawSettings.TryGetValue(entity, out innerDictionary))
			{
				// The loop exits with break right after Remove, so the enumerator is never
				// advanced over a changed collection.
				foreach (KeyValuePair<EnumDataToDraw, EnumEmplacementToDraw> entry in innerDictionary)
				{
					if (entry.Key == data)
					{
						innerDictionary.Remove(data);
						// Dropping emptied inner dictionaries keeps every stored entity key backed
						// by at least one entry.
						if (innerDictionary.Count == 0)
						{
							DrawSettings.Remove(entity);
						}
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Enum.GetValues yields values in ascending underlying order, which here is declaration
		/// order, EmptyEntity included.
		/// </summary>
		public static List<EnumEntityToDraw> GetEntitiesToDraw()
		{
			List<EnumEntityToDraw> result = new List<EnumEntityToDraw>();
			Array entities = Enum.GetValues(typeof(EnumEntityToDraw));
			foreach (EnumEntityToDraw entity in entities)
			{
				result.Add(entity);
			}
			return result;
		}

		/// <summary>
		/// An entity with no case, such as EmptyEntity, leaves the switch with an empty list; a new
		/// list is built on each call, so callers may change it. Order follows the Add calls, e.g.
		/// Tirant gives CoteZa, PrecontrainteP, RaideurK while Buton gives CoteZa, RaideurK,
		/// PrecontrainteP.
		/// </summary>
		public static List<EnumDataToDraw> GetDatasToDraw4Entity(EnumEntityToDraw entity)
		{
			List<EnumDataToDraw> result = new List<EnumDataToDraw>();
			switch (entity)
			{
				case EnumEntityToDraw.AncrageLiaison:
					result.Add(EnumDataToDraw.CoteZa);
					result.Add(EnumDataToDraw.RaideurK);
					result.Add(EnumDataToDraw.PrecontrainteP);
					break;
				case EnumEntityToDraw.Buton:
					result.Add(EnumDataToDraw.CoteZa);
					result.Add(EnumDataToDraw.RaideurK);
					result.Add(EnumDataToDraw.PrecontrainteP);
					break;
				case EnumEntityToDraw.ChargeTrapezoidale:
					result.Add(EnumDataToDraw.CoteZtEtZb);
					result.Add(EnumDataToDraw.SurchargeQhtQhb);
					break;
				case EnumEntityToDraw.Couche:
					result.Add(EnumDataToDraw.Cote);
					result.Add(EnumDataToDraw.Nom);
					result.Add(EnumDataToDraw.ParamSol);
					break;
				case EnumEntityToDraw.Ecran:
					result.Add(EnumDataToDraw.CotePiedTeteSection);
					result.Add(EnumDataToDraw.RaideurSection);
					break;
				case EnumEntityToDraw.Encastrement:
					result.Add(EnumDataToDraw.CoteZ);
					result.Add(EnumDataToDraw.RaideurEnRotationRr);
					break;
				case EnumEntityToDraw.ForceLineaire:
					result.Add(EnumDataToDraw.CoteZ);
					result.Add(EnumDataToDraw.ForceF);
					break;
				case EnumEntityToDraw.GradientHydraulique:
					result.Add(EnumDataToDraw.CoteZpOuZaXpEtXa);
					break;
				case EnumEntityToDraw.Moment:
					result.Add(EnumDataToDraw.CoteZ);
					result.Add(EnumDataToDraw.MomentM);
					break;
				case EnumEntityToDraw.Nappe:
					result.Add(EnumDataToDraw.Cote);
					break;
				case EnumEntityToDraw.Surcharge:
					result.Add(EnumDataToDraw.SurchargeQ);
					break;
				case EnumEntityToDraw.Tirant:
					result.Add(EnumDataToDraw.CoteZa);
					result.Add(EnumDataToDraw.PrecontrainteP);
					result.Add(EnumDataToDraw.RaideurK);
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Example: (Tirant, PrecontrainteP) gives [Sans, Haut, Bas], while (Tirant, Cote) gives an
		/// empty list because Cote is not among Tirant's data. Values are returned boxed as Enum.
		/// </summary>
		public static List<Enum> GetEmplacementToDraw4EntityData(EnumEntityToDraw entity, EnumDataToDraw data)
		{
			List<Enum> result = new List<Enum>();
			if (GetDatasToDraw4Entity(entity).Contains(data) == false)
			{
				return result;
			}
			// Added before the switch, so every valid pair offers at least Sans.
			result.Add(EnumEmplacementToDraw.Sans);
			switch (entity)
			{
				case EnumEntityToDraw.AncrageLiaison:
					switch (data)
					{
						case EnumDataToDraw.CoteZa:
							result.Add(EnumEmplacementToDraw.Interieur);
							result.Add(EnumEmplacementToDraw.Exterieur);
							break;
						case EnumDataToDraw.RaideurK:
							result.Add(EnumEmplacementToDraw.Interieur);
							result.Add(EnumEmplacementToDraw.Exterieur);
							break;
						case EnumDataToDraw.PrecontrainteP:
							result.Add(EnumEmplacementToDraw.Interieur);
							result.Add(EnumEmplacementToDraw.Exterieur);
							break;
					}
					break;
				case EnumEntityToDraw.Buton:
					switch (data)
					{
						case EnumDataToDraw.CoteZa:
							result.Add(EnumEmplacementToDraw.Droite);
							result.Add(EnumEmplacementToDraw.Milieu);
							result.Add(EnumEmplacementToDraw.Gauche);
							break;
						case EnumDataToDraw.RaideurK:
							result.Add(EnumEmplacementToDraw.Droite);
							result.Add(EnumEmplacementToDraw.Milieu);
							result.Add(EnumEmplacementToDraw.Gauche);
							break;
						case EnumDataToDraw.PrecontrainteP:
							result.Add(EnumEmplacementToDraw.Droite);
							result.Add(EnumEmplacementToDraw.Milieu);
							result.Add(EnumEmplacementToDraw.Gauche);
							break;
					}
					break;
				case EnumEntityToDraw.ChargeTrapezoidale:
					switch (data)
					{
						case EnumDataToDraw.CoteZtEtZb:
							result.Add(EnumEmplacementToDraw.Interieur);
							result.Add(EnumEmplacementToDraw.Exterieur);
							break;
						case EnumDataToDraw.SurchargeQhtQhb:
							result.Add(EnumEmplacementToDraw.Interieur);
							result.Add(EnumEmplacementToDraw.Exterieur);
							break;
					}
					break;
				case EnumEntityToDraw.Couche:
					switch (data)
					{
						case EnumDataToDraw.Cote:
							result.Add(EnumEmplacementToDraw.Droite);
							result.Add(EnumEmplacementToDraw.Milieu);
							result.Add(EnumEmplacementToDraw.Gauche);
							break;
						case EnumDataToDraw.Nom:
							result.Add(EnumEmplacementToDraw.Droite);
							result.Add(EnumEmplacementToDraw.Milieu);
							result.Add(EnumEmplacementToDraw.Gauche);
							break;
						case EnumDataToDraw.ParamSol:
							result.Add(EnumEmplacementToDraw.Droite);
							result.Add(EnumEmplacementToDraw.Milieu);
							result.Add(EnumEmplacementToDraw.Gauche);
							break;
					}
					break;
				case EnumEntityToDraw.Ecran:
					switch (data)
					{
						case EnumDataToDraw.CotePiedTeteSection:
							result.Add(EnumEmplacementToDraw.Droite);
							result.Add(EnumEmplacementToDraw.Gauche);
							break;
						case EnumDataToDraw.RaideurSection:
							result.Add(EnumEmplacementToDraw.Droite);
							result.Add(EnumEmplacementToDraw.Gauche);
							break;
					}
					break;
				case EnumEntityToDraw.Encastrement:
					switch (data)
					{
						case EnumDataToDraw.CoteZ:
							result.Add(EnumEmplacementToDraw.Droite);
							result.Add(EnumEmplacementToDraw.Gauche);
							break;
						case EnumDataToDraw.RaideurEnRotationRr:
							result.Add(EnumEmplacementToDraw.Droite);
							result.Add(EnumEmplacementToDraw.Gauche);
							break;
					}
					break;
				case EnumEntityToDraw.ForceLineaire:
					switch (data)
					{
						case EnumDataToDraw.CoteZ:
							result.Add(EnumEmplacementToDraw.Droite);
							result.Add(EnumEmplacementToDraw.Gauche);
							break;
						case EnumDataToDraw.ForceF:
							// ForceF is the only data offering Incline, so this pair yields [Sans,
							// Incline].
							result.Add(EnumEmplacementToDraw.Incline);
							break;
					}
					break;
				case EnumEntityToDraw.GradientHydraulique:
					switch (data)
					{
						case EnumDataToDraw.CoteZpOuZaXpEtXa:
							result.Add(EnumEmplacementToDraw.Interieur);
							result.Add(EnumEmplacementToDraw.Exterieur);
							break;
					}
					break;
				case EnumEntityToDraw.Moment:
					switch (data)
					{
						case EnumDataToDraw.CoteZ:
							result.Add(EnumEmplacementToDraw.Droite);
							result.Add(EnumEmplacementToDraw.Gauche);
							break;
						case EnumDataToDraw.MomentM:
							result.Add(EnumEmplacementToDraw.Droite);
							result.Add(EnumEmplacementToDraw.Gauche);
							break;
					}
					break;
				case EnumEntityToDraw.Nappe:
					switch (data)
					{
						case EnumDataToDraw.Cote:
							result.Add(EnumEmplacementToDraw.Droite);
							result.Add(EnumEmplacementToDraw.Milieu);
							result.Add(EnumEmplacementToDraw.Gauche);
							break;
					}
					break;
				case EnumEntityToDraw.Surcharge:
					switch (data)
					{
						case EnumDataToDraw.SurchargeQ:
							result.Add(EnumEmplacementToDraw.Droite);
							result.Add(EnumEmplacementToDraw.Milieu);
							result.Add(EnumEmplacementToDraw.Gauche);
							break;
					}
					break;
				case EnumEntityToDraw.Tirant:
					switch (data)
					{
						case EnumDataToDraw.CoteZa:
							result.Add(EnumEmplacementToDraw.Droite);
							result.Add(EnumEmplacementToDraw.Milieu);
							result.Add(EnumEmplacementToDraw.Gauche);
							break;
						case EnumDataToDraw.PrecontrainteP:
							// Tirant is the only entity offering Haut and Bas, used for
							// PrecontrainteP and RaideurK, while its CoteZa uses Droite, Milieu
							// and Gauche.
							result.Add(EnumEmplacementToDraw.Haut);
							result.Add(EnumEmplacementToDraw.Bas);
							break;
						case EnumDataToDraw.RaideurK:
							result.Add(EnumEmplacementToDraw.Haut);
							result.Add(EnumEmplacementToDraw.Bas);
							break;
					}
					break;
			}
			return result;
		}

		#endregion Methodes

	}
}
