using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Hasp4Krea;
using Ionic.Zip;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.CasDeCharges;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.DonneesInitiales.CoefPartiels;
using KReaBusinessLibrary.DrawingSettings;
using KReaBusinessLibrary.Localization;
using KReaBusinessLibrary.Resultats;
using KReaBusinessLibrary.Serialization;

namespace KReaBusinessLibrary
{
	public class Project : SerializableDataCenter<Project>, ITransposable
	{
		public static Project ActiveProject { get; set; }
		public static ILocalizer Localizer { get; set; }

		private event EventHandler ProjectUpdated;
		private bool _isModified;
		private DonneesProjet _donneesProjet1;
		private DonneesProjet _donneesProjet2;
		private DrawingSettings.DrawingSettings _drawingSettings;
		private IProjectCodec _projectCodec;

		static Project()
		{
			Localizer = new DesignerLocalizer();
		}

		/// <summary>
		/// Obtient la liste des familles de charges.
		/// </summary>
		public List<Famille> GetActiveFamillies()
		{
			return ProjectOptions.CombinaisonsDeCharges.GetListeFamilles();
		}

		/// <summary>
		/// Permet de s'enregistrer pour être notifié des changements sur le source
		/// </summary>
		/// <param name="projectUpdatedMethod">Méthode à appeler lorsque le source est modifié</param>
		public void SuscribeToSource(EventHandler projectUpdatedMethod)
		{
			ProjectUpdated += projectUpdatedMethod;
		}

		/// <summary>
		/// Permet de se désenregistrer
		/// </summary>
		/// <param name="projectUpdatedMethod">Méthode appelée lorsque le source est modifié</param>
		public void UnsuscribeFromSource(EventHandler projectUpdatedMethod)
		{
			ProjectUpdated -= projectUpdatedMethod;
		}

		/// <summary>
		/// Indique si le projet comporte une erreur de saisie
		/// </summary>
		[XmlIgnore]
		public bool HasError { get; private set; }

		/// <summary>
		/// Chemin d'accès au projet
		/// </summary>
		public string ProjectFilePath { get; set; }

		/// <summary>
		/// Version de KReaDecAm ayant enregistré le projet
		/// </summary>
		public string ProgramVersion { get; set; }


		public string LastCalculation { get; set; }

		/// <summary>
		/// Indique si le projet a été modifié depuis le dernier enregistrement
		/// </summary>
		[XmlIgnore]
		public bool IsModified
		{
			get { return _isModified; }
			// Any true assignment, even on an already modified project, invalidates the last check
			// and throws away every calculation result, so results never survive an edit.
			set
			{
				_isModified = value;
				if (IsModified)
				{
					IsChecked = false;
					ClearAllResults();
				}
			}
		}

		/// <summary>
		/// Indique si le projet a été vérifié
		/// </summary>
		[XmlIgnore]
		public bool IsChecked { private get; set; }

		/// <summary>
		/// Indique si le projet a des resultats de calcul
		/// </summary>
		[XmlIgnore]
		public bool HasCalculationResults
		{
			// Results are looked for on phase 1 only: phase 0 is the initial state and is never
			// calculated, so a project with fewer than two phases never reports results.
			get { return DonneesProjet1.Phasage.Phases.Count > 1 && DonneesProjet1.Phasage.Phases[1].HasResults(ProjectOptions.EffectuerVerificationsELU); }
		}

		/// <summary>
		/// Indique si le projet a des resultats de calcul ELU
		/// </summary>
		[XmlIgnore]
		public bool HasEluResults { get; set; }

		/// <summary>
		/// Indique si le projet a des resultats de calcul Kranz
		/// </summary>
		[XmlIgnore]
		public bool HasKranzResults
		{
			get
			{
				bool hasKranzResult = false;

				if (HasCalculationResults)
				{
					hasKranzResult = DonneesProjet1.HasKranzResult;
					// The second wall is only consulted when the first has no Kranz result, so one
					// wall with a result is enough.
					if ((ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran) &&
					    (!hasKranzResult))
					{
						hasKranzResult = DonneesProjet2.HasKranzResult;
					}
				}
				return hasKranzResult;
			}
		}

		/// <summary>
		/// Obtient ou définit les options du projet
		/// </summary>
		public ProjectOptions ProjectOptions { get; set; }

		/// <summary>
		/// Index de la phase actuellement sélectionnée
		/// </summary>
		public int SelectedPhaseIndex { get; set; }

		/// <summary>
		/// Obtient ou définit les données du premier écran
		/// </summary>
		public DonneesProjet DonneesProjet1
		{
			get
			{
				return _donneesProjet1;
			}
			set
			{
				_donneesProjet1 = value;
				_donneesProjet1.ParentProject = this;
			}
		}

		/// <summary>
		/// Obtient ou définit les données du deuxième écran
		/// </summary>
		public DonneesProjet DonneesProjet2
		{
			get
			{
				return _donneesProjet2;
			}
			set
			{
				_donneesProjet2 = value;
				if (_donneesProjet2 != null)
				{
					_donneesProjet2.ParentProject = this;
				}
			}
		}

		/// <summary>
		/// Obtient ou définit la date du dernier calcul
		/// </summary>
		public DateTime DateDernierCalcul { get; set; }

		/// <summary>
		/// Obtient ou définit les options d'affichage du projet
		/// </summary>
		public DrawingSettings.DrawingSettings DrawingSettings
		{
			get
			{
				return _drawingSettings;
			}
			set
			{
				_drawingSettings = value;
				if (_drawingSettings != null)
				{
					_drawingSettings.ParentProject = this;
				}
			}
		}

		public bool EnceinteCylindrique
		{
			get
			{
				bool estCylindrique = DonneesProjet1.ProprietesEcran.EnceinteCylindrique;

				// On regarde dans le cas des doubles écrans
				if (ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
				{
					estCylindrique = estCylindrique || DonneesProjet2.ProprietesEcran.EnceinteCylindrique;
				}

				return estCylindrique;
			}
		}

		/// <summary>
		/// Obtient si le calcul se termine en convergence
		/// </summary>
		public bool Converge { get; set; } = true;

		[Obsolete("Ne pas utiliser, présent uniquement pour sérialisation")]
		public Project()
		{
		}

		/// <summary>
		/// Constructeur par défaut pour la classe Projet
		/// </summary>
		/// <param name="options">Options du projet</param>
		/// <param name="codec">Encodeur de projet</param>
		public Project(ProjectOptions options, IProjectCodec codec)
		{
			ProjectFilePath = string.Empty;
			ProjectOptions = options;
			SetCodec(codec);
			_isModified = false;
			SelectedPhaseIndex = 0;
			// Setting DonneesProjet1 through the property also sets its ParentProject; this setter
			// dereferences the value and so never accepts null, unlike DonneesProjet2.
			DonneesProjet1 = new DonneesProjet(this);
			DonneesProjet2 = null;
			DateDernierCalcul = DateTime.MinValue;
			DrawingSettings = new DrawingSettings.DrawingSettings(this);
			// Done last on purpose: the setter clears results on both walls through
			// ClearAllResults, which needs ProjectOptions and DonneesProjet1 already assigned.
			IsModified = true;
		}
		public void InitSource()
		{
			DonneesProjet1.InitSource();
			if (DonneesProjet2 != null)
			{
				DonneesProjet2.InitSource();
			}
		}

		public void SetCodec(IProjectCodec codec)
		{
			_projectCodec = codec;
		}

		public void SetExemple()
		{
			// Writes the field directly so the example is marked modified without the setter's
			// side effects of resetting the check and clearing results.
			_isModified = true;
		}

		/// <summary>
		/// Avertit les subscribers de type ProjectUpdated que le projet a changé
		/// </summary>
		public void FireProjectUpdatedEvent()
		{
			if (ProjectUpdated != null)
			{
				ProjectUpdated(this, new EventArgs());
			}
		}

		/// <summary>
		/// Examine les données du projet et notifie si des erreurs sont trouvées
		/// </summary>
		public void CheckIntegrity()
		{
			// The whole check is skipped while IsChecked is true, so HasError keeps its previous
			// value until IsChecked is reset.
			if (!IsChecked)
			{
				HasError = false;

				//	On vérifie les paramètres de calcul. S'il y un calcul effectué et que ce sont les paramètres par défaut 
				// de la norme active, on utilise la dernière version de la norme. Sinon on utilise les paramètres personnalisés.
				if (ProjectOptions.EffectuerVerificationsELU)
				{
					// Only non-custom coefficient sets are overwritten by the program's current
					// values for the named standard; custom values are kept as entered.
					if (ProjectOptions.CoefficientsPartiels.CoefficientsPartielsName != ProgramCoefficientsPartiels.EnumCoefficientsPartiels.Personnalises)
					{
						ProjectOptions.CoefficientsPartiels.CopyFrom(ProgramCoefficientsPartiels.Instance.GetCoefficientsPartielsByNormeForCurrentProgram(ProjectOptions.CoefficientsPartiels.CoefficientsPartielsName));
					}
					// On force les natures de phases de l'écran 2 à prendre exactement les valeurs de l'écran 1
					if (ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
					{
						// Assumes wall 2 has the same phase numbering as wall 1; a wall 2 phase
						// number beyond wall 1's phase count throws.
						DonneesProjet2.Phasage.Phases.ForEach(n => n.NaturePhase = DonneesProjet1.Phasage.Phases[n.NumeroPhase].NaturePhase);
					}

					HasError = HasError || !ProjectOptions.CoefficientsPartiels.IsValid();
				}


				HasError = HasError || !DonneesProjet1.Phasage.CheckIntegrity();

				if (ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
				{
					// The wall 2 check is evaluated first so that it always runs, even when an
					// error was already found.
					HasError = !DonneesProjet2.Phasage.CheckIntegrity() || HasError;
				}

				IsChecked = true;
			}
		}

		/// <summary>
		/// Demande au projet de rajouter une phase de calcul
		/// </summary>
		public bool AddNewPhase()
		{
			// Hard cap of 100 phases on wall 1, phase 0 included; the call returns false without
			// changing anything when the cap is reached.
			if (DonneesProjet1.Phasage.Phases.Count >= 100)
				return false;

			DonneesProjet1.Phasage.Phases.Add(new Phase(DonneesProjet1.Phasage));

			if (ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran && DonneesProjet2 != null)
			{
				DonneesProjet2.Phasage.Phases.Add(new Phase(DonneesProjet2.Phasage));
			}

			// Ajout d'une phase dans les combinaisons de charges, si nécessaire
			if (ProjectOptions.CombinaisonsDeCharges.IsEnabled)
			{
				ProjectOptions.CombinaisonsDeCharges.AddPhase();
			}

			// Avertit le changement au projet
			FireProjectUpdatedEvent();

			return true;
		}

		/// <summary>
		/// Demande au projet d'effacer la phase en paramètre
		/// </summary>
		/// <param name="phaseIndex">Index de la phase à effacer</param>
		public string RemovePhase(int phaseIndex, Func<string, bool> confirmCascadeActionDesactivable)
		{
			// Phase 0 is the initial phase and cannot be removed; an index out of range returns an
			// empty message as if nothing went wrong.
			if (phaseIndex <= 0)
				return string.Empty;
			if (phaseIndex >= DonneesProjet1.Phasage.Phases.Count)
				return string.Empty;

			string returnError = string.Empty;
			foreach (ActionDesactivable actionDesactivable in
				DonneesProjet1.Phasage.Phases[phaseIndex].Actions.Where(n => n is ActionDesactivable).ToList())
			{
				if (!CheckProjectIntegrityOnAction(actionDesactivable, false, confirmCascadeActionDesactivable, out returnError))
				{
					// The first refused action stops the removal before any phase is deleted, so
					// the project is left unchanged.
					return Localizer[returnError, LocalizedGroup.Erreurs];
				}
			}

			if (ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran && DonneesProjet2 != null)
			{
			foreach (ActionDesactivable actionDesactivable in
				DonneesProjet2.Phasage.Phases[phaseIndex].Actions.Where(n => n is ActionDesactivable).ToList())
				{
					if (!CheckProjectIntegrityOnAction(actionDesactivable, false, confirmCascadeActionDesactivable, out returnError))
					{
						return Localizer[returnError, LocalizedGroup.Erreurs];
					}
				}
			}

            // Removing the last phase selects the one before it; otherwise the next phase slides
            // into the same index and stays selected.
            if (phaseIndex == DonneesProjet1.Phasage.Phases.Count - 1)
            {
                SelectedPhaseIndex = phaseIndex - 1;
            }
            else
            {
                SelectedPhaseIndex = phaseIndex;
            }
            DonneesProjet1.Phasage.Phases.RemoveAt(phaseIndex);

            if (ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran && DonneesProjet2 != null)
            {
                DonneesProjet2.Phasage.Phases.RemoveAt(phaseIndex);
            }

            // Supprime la phase dans les combinaisons de charges
            if (ProjectOptions.CombinaisonsDeCharges.IsEnabled)
            {
                // Load combinations have no entry for phase 0, so combination index is phase index
                // minus one; e.g. removing phase 3 removes entry 2.
                ProjectOptions.CombinaisonsDeCharges.PhasageCombinaisons.RemoveAt(phaseIndex - 1);
                // Il faut ensuite renumeroter les phases de combinaisons de charges
                for (int i = 0; i < ProjectOptions.CombinaisonsDeCharges.PhasageCombinaisons.Count; i++)
                {
                    ProjectOptions.CombinaisonsDeCharges.PhasageCombinaisons[i].NumPhase = i + 1;
                }
            }

			UpdateProjectForIntegrity();

			// Avertit le changement au projet
			FireProjectUpdatedEvent();

			return string.Empty;
		}

		public void MoveAction(KReaAction action, Phase toPhase)
		{
			// Anchors and slabs are shared between both walls, so the same action object is moved
			// in both phase lists and takes wall 1's phase as parent.
			if(new[]
				{
					KReaAction.EnumActions.AncrageLiaison,
					KReaAction.EnumActions.Dalle
				}.Contains(action.TypeAction))
			{
				Phase fromPhaseEcran1 = DonneesProjet1.Phasage.Phases[action.ParentPhase.NumeroPhase];
				// This branch reads DonneesProjet2 without a null test, so it needs a second wall.
				Phase fromPhaseEcran2 = DonneesProjet2.Phasage.Phases[action.ParentPhase.NumeroPhase];
				
				Phase toPhaseEcran1 = DonneesProjet1.Phasage.Phases[toPhase.NumeroPhase];
				Phase toPhaseEcran2 = DonneesProjet2.Phasage.Phases[toPhase.NumeroPhase];

				toPhaseEcran1.Actions.Add(action);
				fromPhaseEcran1.Actions.Remove(action);

				toPhaseEcran2.Actions.Add(action);
				fromPhaseEcran2.Actions.Remove(action);

				action.ParentPhase = toPhaseEcran1;
			}
			else
			{
				Phase fromPhase = action.ParentPhase;
				toPhase.Actions.Add(action);
				fromPhase.Actions.Remove(action);

				action.ParentPhase = toPhase;
			}
			
			
			action.CheckIntegrity();

			FireProjectUpdatedEvent();
		}

		public void MovePhaseFromTo(int phaseIndexStart, int phaseIndexEnd)
		{
			// Phase 0 can neither be moved nor be a target; any out-of-range index makes the call
			// do nothing.
			if (phaseIndexStart <= 0)
				return;
			if (phaseIndexStart >= DonneesProjet1.Phasage.Phases.Count)
				return;
			if (phaseIndexEnd <= 0)
				return;
			if (phaseIndexEnd >= DonneesProjet1.Phasage.Phases.Count)
				return;

			DonneesProjet1.Phasage.MovePhase(phaseIndexStart, phaseIndexEnd);

			if (ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran && DonneesProjet2 != null)
			{
				DonneesProjet2.Phasage.MovePhase(phaseIndexStart, phaseIndexEnd);
			}

			// Modifie les phases des combinaisons de charges
			if (ProjectOptions.CombinaisonsDeCharges.IsEnabled)
			{
				// Same minus-one offset as in RemovePhase: moving phase 4 to phase 2 moves
				// combination entry 3 to entry 1, then renumbers 1..N.
				var movedItem = ProjectOptions.CombinaisonsDeCharges.PhasageCombinaisons[phaseIndexStart - 1];
				ProjectOptions.CombinaisonsDeCharges.PhasageCombinaisons.RemoveAt(phaseIndexStart - 1);
				ProjectOptions.CombinaisonsDeCharges.PhasageCombinaisons.Insert(phaseIndexEnd - 1, movedItem);
				// Il faut ensuite renumeroter les phases de combinaisons de charges
				for (int i = 0; i < ProjectOptions.CombinaisonsDeCharges.PhasageCombinaisons.Count; i++)
				{
					ProjectOptions.CombinaisonsDeCharges.PhasageCombinaisons[i].NumPhase = i + 1;
				}
			}

			SelectedPhaseIndex = phaseIndexEnd;
			// Avertit le changement au projet
			FireProjectUpdatedEvent();
		}


		/// <summary>
		/// Efface et rempli le phasage de l'écran 2, à partir du phasage de l'écran 1
		/// </summary>
		public void InitPhasageEcran2FromEcran1()
		{
			if (DonneesProjet2 == null) return;

			// Wall 2 loses all its phases and actions and gets one empty phase per wall 1 phase,
			// named after it, so indexes line up between walls.
			DonneesProjet2.Phasage.Phases.Clear();

			foreach (Phase phaseEcran1 in DonneesProjet1.Phasage.Phases)
			{
				Phase phaseEcran2 = new Phase(DonneesProjet2.Phasage);
				DonneesProjet2.Phasage.Phases.Add(phaseEcran2);
				phaseEcran2.NomPhaseSaisi = phaseEcran1.NomPhase;
			}
		}

		/// <summary>
		/// Charge les résultats du projet à partir d'un décodeur donné
		/// </summary>
		public bool ChargeResultats(IResultDecoder decoder)
		{
			return decoder.ChargeResultatsProjet(this);
		}

		public void CreateEnveloppes()
		{
			DonneesProjet1.Phasage.ResultatsEnveloppesELS.Clear();
			DonneesProjet1.Phasage.ResultatsEnveloppesELU.Clear();

			if (ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.SimpleEcran)
			{
				DonneesProjet1.Phasage.UpdateResultatsEnveloppes(EnumTypeVerification.ELS);
				
				// ELU envelopes need both the option and ELU results; HasEluResults is set from
				// outside this class.
				if (ProjectOptions.EffectuerVerificationsELU && HasEluResults)
				{
					DonneesProjet1.Phasage.UpdateResultatsEnveloppes(EnumTypeVerification.ELU);
				}
			}
			else
			{
				DonneesProjet2.Phasage.ResultatsEnveloppesELS.Clear();
				DonneesProjet2.Phasage.ResultatsEnveloppesELU.Clear();

				// Wall 2 takes wall 1's envelope requests before its envelopes are built, so both
				// walls are enveloped the same way.
				DonneesProjet2.Phasage.ImportAskedEnv(DonneesProjet1.Phasage);
				
				DonneesProjet1.Phasage.UpdateResultatsEnveloppes(EnumTypeVerification.ELS);
				DonneesProjet2.Phasage.UpdateResultatsEnveloppes(EnumTypeVerification.ELS);
				
				if (ProjectOptions.EffectuerVerificationsELU && HasEluResults)
				{
					DonneesProjet1.Phasage.UpdateResultatsEnveloppes(EnumTypeVerification.ELU);
					DonneesProjet2.Phasage.UpdateResultatsEnveloppes(EnumTypeVerification.ELU);
				}
			}
		}
		public void ClearAllResults()
		{
			// "None" marks that no calculation result is present; it is replaced by a timestamp in
			// CheckIfCalculPossible.
			LastCalculation = "None";
			DonneesProjet1.ClearAllResults();
			if (ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
			{
				DonneesProjet2.ClearAllResults();
			}
		}

		public void CheckSelectedPiles(out string errorMessageEcran1, out string errorMessageEcran2, bool isPelviren)
		{
			errorMessageEcran1 = DonneesProjet1.CheckSelectedPiles(Project.EnumEcran.Ecran1, isPelviren);
			if ((ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran) && (DonneesProjet2 != null))
			{
				errorMessageEcran2 = DonneesProjet2.CheckSelectedPiles(Project.EnumEcran.Ecran2, isPelviren);
			}
			else
			{
				errorMessageEcran2 = string.Empty;
			}
		}

		public string CalculeAndLoadResults(Hasp4KReaConnect protection, IWaitFormManager splashScreenManager, IResultDecoder decoder, IProjectEncoder encoder , bool keepTempFile)
		{
			try
			{
				if (protection.IsLoggedIn)
				{
					string errorMessageForSelectedPileEcran1;
					string errorMessageForSelectedPileEcran2;
					// Pile selection is checked with PelviRen rules only when the licence runs in
					// that mode.
					CheckSelectedPiles(out errorMessageForSelectedPileEcran1, out errorMessageForSelectedPileEcran2, protection.ModeDeConnexion == Hasp4KRea.Connectors.ModeConnexion.PelviRen);

					if (string.IsNullOrEmpty(errorMessageForSelectedPileEcran1) && string.IsNullOrEmpty(errorMessageForSelectedPileEcran2))
					{
						// This check also saves the project and may take a double-wall licence; it
						// must run before the engine writes its input.
						string errorLoadMessage = CheckIfCalculPossible(protection);
						if (errorLoadMessage != string.Empty)
						{
							return errorLoadMessage;
						}

						if (splashScreenManager != null)
						{
							splashScreenManager.ShowWaitForm();
							splashScreenManager.SendCommand(WaitFormCommand.Init, true);
						}

						errorLoadMessage = Calcule(protection, splashScreenManager, encoder);
						if (errorLoadMessage != string.Empty)
						{
							return errorLoadMessage;
						}

						// The results archive is written before results are loaded, so the zip
						// holds the raw engine output even if decoding fails.
						SaveTmpResultsToZip(keepTempFile);

						DateDernierCalcul = DateTime.Now;

						if (ChargeResultats(decoder))
						{
							CreateEnveloppes();
							if (protection.IsEvaluation)
							{
								// Under an evaluation licence the results archive is deleted once
								// loaded, so results exist only in memory.
								File.Delete(ActiveProject.GetResultFilePath());
							}
						}
						else
						{
							ClearAllResults();
							if (splashScreenManager != null
							    && splashScreenManager.IsSplashFormVisible)
								splashScreenManager.CloseWaitForm();

							return Localizer["MainForm.CalculError", LocalizedGroup.Messages];
						}
						if (splashScreenManager != null
						    && splashScreenManager.IsSplashFormVisible)
							splashScreenManager.CloseWaitForm();
					}
					else
					{
						if (!string.IsNullOrEmpty(errorMessageForSelectedPileEcran1))
						{
							return errorMessageForSelectedPileEcran1;
						}
						if (!string.IsNullOrEmpty(errorMessageForSelectedPileEcran2))
						{
							return errorMessageForSelectedPileEcran2;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception is logged and the method returns an empty string, which callers
				// cannot tell apart from success.
				ExceptionManager.ManageException(ex, LogLevel.Error);
			}
			finally
			{
				if (splashScreenManager != null)
				{
					if (splashScreenManager.IsSplashFormVisible)
						splashScreenManager.CloseWaitForm();
				}
			}
			return string.Empty;
		}

		public string CalculeDecimal(Hasp4KReaConnect protection, IWaitFormManager splashScreenManager, IProjectEncoder encoder, string targetPath)
		{
			try
			{
				if (protection.IsLoggedIn)
				{
					string errorLoadMessage = CheckIfCalculPossible(protection);

					if (errorLoadMessage != string.Empty)
					{
						return errorLoadMessage;
					}

					if (splashScreenManager != null)
					{
						splashScreenManager.ShowWaitForm();
						splashScreenManager.SendCommand(WaitFormCommand.Init, true);
					}

					// CodeBase is a file URI; Substring(6) drops its scheme prefix to get a local
					// folder path. The decprint file there is a marker that makes the engine run
					// in decimal mode.
					string calculationDirectory =
						Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Substring(6) +
						"\\decprint";
					if (!File.Exists(calculationDirectory))
					{
						File.Create(calculationDirectory).Dispose();
					}
					errorLoadMessage = Calcule(protection, splashScreenManager, encoder, true);
					if (errorLoadMessage != string.Empty)
					{
						return errorLoadMessage;
					}

					SaveTmpResultsToDirectory(targetPath);
					// The marker is deleted after the run so that a later normal calculation does
					// not use decimal mode.
					File.Delete(calculationDirectory);

					if (splashScreenManager != null
						&& splashScreenManager.IsSplashFormVisible)
						splashScreenManager.CloseWaitForm();
				}
			}
			catch (Exception ex)
			{
				ExceptionManager.ManageException(ex, LogLevel.Error);
			}
			finally
			{
				if (splashScreenManager != null)
				{
					if (splashScreenManager.IsSplashFormVisible)
						splashScreenManager.CloseWaitForm();
				}
			}
			return string.Empty;
		}

		private string Calcule(Hasp4KReaConnect protection, IWaitFormManager splashScreenManager, IProjectEncoder encoder, bool decimalMode = false)
		{
			// The project is encoded to the calculation path first; the engine input file then
			// points to this path with the .ik001 extension, quoted and in code page 1252.
			string projectPath = Tools.GetCalculationFilePathWithoutExtension(ProjectFilePath);
			encoder.Encode(this, projectPath);

			// on met à jour le fichier inputEcran.txt utilisé par ecran
			string codeBase = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
			string fileLocation = codeBase.Substring(6) + "\\";
			string fileName = fileLocation + "inputEcran.txt";
			File.WriteAllText(fileName, "\"" + projectPath + ".ik001\"", System.Text.Encoding.GetEncoding(1252));

			// on défini le bon répertoire d'appel pour avoir les bonnes DLL et l'overlay
			Directory.SetCurrentDirectory(fileLocation);
			string calculationDecimalMode = fileLocation + "decprint";
			
			// On regarde si on va utiliser le "vrai" calcul de ecran
			if (!decimalMode && File.Exists(calculationDecimalMode))
				File.Delete(calculationDecimalMode);
			
			// On lance ecran
			string executableName = "ecran_mono.exe";
			// The engine executable depends on the licence mode; an unlisted mode falls back to
			// ecran_mono.exe. Mono mode picks the evaluation engine under an evaluation licence.
			switch (protection.ModeDeConnexion)
			{
				case Hasp4KRea.Connectors.ModeConnexion.PelviRen:
					executableName = "ecran_amr.exe";
					break;
				case Hasp4KRea.Connectors.ModeConnexion.Modification:
					executableName = "ecran_m_hl.exe";
					break;
				case Hasp4KRea.Connectors.ModeConnexion.Normal:
					executableName = "ecran_n_hl.exe";
					break;
				case Hasp4KRea.Connectors.ModeConnexion.Mono:
					if (protection.IsEvaluation)
					{
						executableName = "ecran_eval.exe";
					}
					else
					{
						executableName = "ecran_ldk.exe";
					}
					break;
				case Hasp4KRea.Connectors.ModeConnexion.Educationnelle:
					executableName = "ecran_edu.exe";
					break;
			}

			var processAppelecran = Process.Start(new ProcessStartInfo { FileName = executableName, Arguments = "", UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true });
			
			//We wait for a maximum of 5 minutes, If the process has not responded we have to block it.
			bool exitedSuccesfully = false;
			if (processAppelecran != null)
			{
				processAppelecran.BeginOutputReadLine();
				// Waits at most 300000 ms, i.e. 5 minutes, for the engine to finish.
				exitedSuccesfully = processAppelecran.WaitForExit(300000);
			}
			
			// A timed-out engine is killed and logged and an error message is returned, so the
			// caller does not archive or load results.
			if (!exitedSuccesfully)
			{
				if (processAppelecran != null && !processAppelecran.HasExited)
				{
					processAppelecran.Kill();
				}
				if (splashScreenManager != null
					&& splashScreenManager.IsSplashFormVisible)
					splashScreenManager.CloseWaitForm();

				ExceptionManager.ManageException(new Exception("Process ecran.exe not completed"), LogLevel.Error);
				return Localizer["MainForm.CalculError", LocalizedGroup.Messages];
			}
			else if (processAppelecran.ExitCode != 0)
			{
				if (splashScreenManager != null
					&& splashScreenManager.IsSplashFormVisible)
					splashScreenManager.CloseWaitForm();

				ClearAllResults();
				if (splashScreenManager != null
					&& splashScreenManager.IsSplashFormVisible)
					splashScreenManager.CloseWaitForm();

				ExceptionManager.ManageException(
					new Exception("Le moteur a renvoyé le code d'erreur suivant : " + processAppelecran.ExitCode), LogLevel.Info);

				return Path.GetFileName(ProjectFilePath) + " - " +
					   string.Format(Localizer["CalculsDoubleRideaux.IntroMessageErreur", LocalizedGroup.Messages],
					   processAppelecran.ExitCode);
			}

			return string.Empty;
		}

		private string CheckIfCalculPossible(Hasp4KReaConnect protection)
		{
			// IsChecked is forced to false so that the integrity check really runs again before
			// calculating.
			IsChecked = false;
			CheckIntegrity();

			// The timestamp and save come before any refusal below, so even a refused calculation
			// saves the project with a new LastCalculation.
			LastCalculation = DateTime.Now.ToString(@"yyyy-MM-dd HH:mm:ss");

			Save();

			// The double-wall licence is only tried for a two-wall project not yet logged in to
			// it.
			if (!protection.IsLoggedInDoubleRideau && ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran
				 && !protection.TryLogInDoubleRideau())
			{
				return Localizer["MainForm.NoDoubleLicence", LocalizedGroup.Messages];
			}

			if (HasError)
			{
				return Path.GetFileName(ProjectFilePath) + " - " +
						Localizer["MainForm.CalculImpossibleErreur", LocalizedGroup.Erreurs];
			}
			// An empty path means an unsaved example project, which cannot be calculated since
			// result files are placed next to the project file.
			if (ProjectFilePath == string.Empty)
			{
				return Localizer["MainForm.CalculImpossibleExemple", LocalizedGroup.Erreurs];
			}

			if (!CheckSoilPhaseInitial())
			{
				return Localizer["CommonErrors.NiveauSolInitial", LocalizedGroup.Erreurs];
			}
			if (!CheckWaterPhaseInitial())
			{
				return Localizer["CommonErrors.WaterInitial", LocalizedGroup.Erreurs];
			}

			// At least one phase beyond the initial phase 0 is needed.
			if (DonneesProjet1.Phasage.Phases.Count <= 1)
			{
				return Localizer["CommonErrors.PhaseManquante", LocalizedGroup.Erreurs];
			}

			return string.Empty;
		}

		private void SaveTmpResultsToDirectory(string targetPath)
		{
			var directoryName = Tools.GetCalculationDirectoryPath(ProjectFilePath);

			// Engine output files are copied to export names pairwise by position, so both arrays
			// must stay the same length and in matching order; missing outputs are skipped and
			// existing targets overwritten.
			string[] existingFilesName = {
				"file.ok011", "file.ok015", "file.ok062", "file.ok065",
				"file.ok072", "file.ok082", "file.ok061", "file.okz01", "file_comb.txt",
			};
			string[] wantedFilesName = {
				"01-KR_ELS_Wall.txt", "02-KR_ELS_Reactions.txt", "03-KR_ELU_MISS_Wall.txt",
				"04-KR_ELU_Reactions.txt", "05-KR_ELU_MEL_F_Wall.txt", "06-KR_ELU_MEL_D_Wall.txt", "07-KR_ELU_MISS_Synthesis.txt",
				"08-KR-KRANZ-Results.txt", "09-KR-Phase_And_Combinations.txt"
				};

			targetPath = targetPath + "\\";

			for (int i = 0; i < existingFilesName.Length; i++)
			{
				var currentFilePath = existingFilesName[i];
				var wantedFilePath = wantedFilesName[i];
				if (File.Exists(directoryName + @currentFilePath))
				{
					File.Copy(directoryName + @currentFilePath, targetPath + @wantedFilePath, true);
				}
			}

			// On efface le dossier temporaire
			try
			{
				// Failure to delete the temporary folder is ignored on purpose so the copied
				// results are still kept.
				Directory.Delete(Tools.GetPIDCalculationPath(), true);
			}
			catch
			{
			}
		}

		private void SaveTmpResultsToZip(bool keepTempFile)
		{
			// On chope le nom du fichier resultats avec l'extension
			var filePath = Tools.GetFilePathWithoutExtension(ProjectFilePath) + "." + Configuration.GetResultFileExtension();

			// On corrige le chemin d'accès au répertoire de calcul
			string directoryName = Tools.GetCalculationDirectoryPath(ProjectFilePath);

			// On mets tout le répertoire dans le zip
			using (var fileZip = new ZipFile())
			{
				// The whole calculation folder goes into one zip beside the project, with the
				// result extension from Configuration; an existing archive at this path is
				// overwritten.
				fileZip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestSpeed;
				fileZip.UseUnicodeAsNecessary = true;  // utf-8 as necessary
				fileZip.AddDirectory(directoryName);
				fileZip.Comment = "This file was created at " + System.DateTime.Now.ToString("G");
				fileZip.Save(filePath);
			}


			// On efface le dossier temporaire
			try
			{
				// The temporary folder is kept only when asked; a failed delete is ignored.
				if (!keepTempFile)
				{
					Directory.Delete(Tools.GetPIDCalculationPath(), true);
				}
			}
			catch
			{
			}
		}

		public string GetResultFilePath()
		{
			return Tools.GetFilePathWithoutExtension(ProjectFilePath) + "." + Configuration.GetResultFileExtension();
		}

		public void SetPhaseNature(int selectedPhaseIndex, Phase.EnumNaturePhase naturePhase)
		{
			if (selectedPhaseIndex < DonneesProjet1.Phasage.Phases.Count)
			{
				DonneesProjet1.Phasage.Phases[selectedPhaseIndex].NaturePhase = naturePhase;
				if (ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
				{
					DonneesProjet2.Phasage.Phases[selectedPhaseIndex].NaturePhase = naturePhase;
				}
			}
		}

		public void SetPhaseEcranConsole(int selectedPhaseIndex, EnumEcran ecran, bool estEnConsole)
		{
			DonneesProjet donneesProjetModifies = ecran == EnumEcran.Ecran1 ? DonneesProjet1 : DonneesProjet2;
			// Only phases that allow it are set to cantilever; a missing wall 2 or an index out of
			// range is ignored.
			if (donneesProjetModifies != null && selectedPhaseIndex < donneesProjetModifies.Phasage.Phases.Count
				&& donneesProjetModifies.Phasage.Phases[selectedPhaseIndex].CanSetEcranConsole)
			{
				donneesProjetModifies.Phasage.Phases[selectedPhaseIndex].EcranConsole = estEnConsole;
			}
		}

		public void SetPhaseDynamique(int selectedPhaseIndex, bool estDynamique)
		{
			if (selectedPhaseIndex < DonneesProjet1.Phasage.Phases.Count)
			{
				// Writes to the phase at the selectedPhaseIndex parameter that the range test
				// checks.
				DonneesProjet1.Phasage.Phases[selectedPhaseIndex].EstDynamique = estDynamique;
				if (ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
				{
					DonneesProjet2.Phasage.Phases[selectedPhaseIndex].EstDynamique = estDynamique;
				}
			}
		}

		public void UpdateReferencesAfterProjectLoad()
		{
			// Modification des références des combinaisons de charges
			if (ProjectOptions.CombinaisonsDeCharges != null)
			{
				// Si la vérification renvoi false, alors on a une erreur et on doit effacer les références
				// -> on devient idiot, on efface la combinaison de charges
				if (!ProjectOptions.CombinaisonsDeCharges.CheckAndRestoreReferences())
				{
					ProjectOptions.CombinaisonsDeCharges = null;
				}
			}

			// Modification des références des actions
			if (_donneesProjet1 != null)
			{
				_donneesProjet1.UpdateReferencesAfterProjectLoad();
			}
			if (_donneesProjet2 != null)
			{
				_donneesProjet2.UpdateReferencesAfterProjectLoad();
				// Must follow wall 2's reference update, since duplicates are found by action
				// identifier.
				RemoveActionsDoublonsBetweenEcran1Ecran2();
				CheckMissingDynamicPhases();
			}
		}

		/// <summary>
		/// A cause du fichier okber.txt de KReaEcran, l'écran 2 peut avoir des phases dynamiques coté écran 2, alors que 
		/// ce sont des phases statiques en écran 1. Il faut le corriger
		/// </summary>
		private void CheckMissingDynamicPhases()
		{
			if (DonneesProjet2 == null)
			{
				return;
			}

			for (int i = 1; i < DonneesProjet1.Phasage.Phases.Count; i++)
			{
				// The walls are aligned so that a phase is dynamic on both if it is dynamic on
				// either; phase 0 is skipped.
				if (DonneesProjet1.Phasage.Phases[i].EstDynamique && !DonneesProjet2.Phasage.Phases[i].EstDynamique)
				{
					DonneesProjet2.Phasage.Phases[i].EstDynamique = true;
				}
				if (!DonneesProjet1.Phasage.Phases[i].EstDynamique && DonneesProjet2.Phasage.Phases[i].EstDynamique)
				{
					DonneesProjet1.Phasage.Phases[i].EstDynamique = true;
				}
			}
		}
		
		public override bool Save()
		{
			// A project without a path, such as an example, is never saved and returns false.
			return !(string.IsNullOrEmpty(ProjectFilePath)) && Save(ProjectFilePath);
		}

		/// <summary>
		/// Inversion du projet coté amont / aval. Inverse juste les actions de paroi contigue
		/// Cela permet de passer de l'un à l'autre facilement soit côté écran 1 soit coté écran 2
		/// </summary>
		public void InverseModele()
		{
			if (ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
			{
				foreach (KReaAction action in DonneesProjet1.Phasage.GetAllActionsOfType(KReaAction.EnumActions.AncrageLiaison))
				{
					// Hack : on force via un typage explicite, car sinon, le compilateur crée un erreur lors de la recherche de la bonne méthode
					((ActionAncrageLiaison)action).InverseCotes();
				}

				DonneesProjet temp = DonneesProjet1;
				DonneesProjet1 = DonneesProjet2;
				DonneesProjet2 = temp;

				DonneesProjet2.InverseActions();
			}
			// Actions of wall 1 are reversed for single-wall and double-wall projects alike.
			DonneesProjet1.InverseActions();
		}

		#region Internal Methods

		private bool CheckWaterPhaseInitial()
		{
			bool result = DonneesProjet1.CheckWaterPhaseInitial();
			if (result && ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
			{
				result = DonneesProjet2.CheckWaterPhaseInitial();
			}
			return result;
		}

		private bool CheckSoilPhaseInitial()
		{
			bool result = DonneesProjet1.CheckSoilPhaseInitial();
			if (result && ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
			{
				result = DonneesProjet2.CheckSoilPhaseInitial();
			}
			return result;
		}

		public void SaveCopyAs(string filePath)
		{
			if (!string.IsNullOrEmpty(filePath))
				_projectCodec.Save(this, filePath);
		}

		protected override bool Save(string iStrFilePath)
		{
			DateTime now = DateTime.Now;

			bool returnValue;
			try
			{
				_projectCodec.Save(this, iStrFilePath);

				// Clearing the flag through the setter does not touch results; they are only
				// cleared when the value is true.
				IsModified = false;
				returnValue = true;
				Logger.Instance?.Log(LogLevel.Info, "Projet sauvegardé : " + iStrFilePath);
			}
			catch (Exception exception)
			{
				Logger.Instance?.Log(LogLevel.Warning, "Echec de sauvegarde du projet : " + iStrFilePath);
				ExceptionManager.ManageException(exception, LogLevel.Error);
				returnValue = false;
			}
			TimeSpan ts = DateTime.Now - now;
			Logger.Instance?.Log(LogLevel.Info, "Durée sauvegarde : " + ts.TotalMilliseconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
			return returnValue;
		}

		public bool CheckProjectIntegrityOnAction(KReaAction action, bool isAddingAction, Func<string, bool> confirmCascadeActionDesactivable, out String errorMessage)
		{
			errorMessage = string.Empty;

			if (isAddingAction)
			{
				switch (action.TypeAction)
				{
					case KReaAction.EnumActions.SurchargeCaquot:
					case KReaAction.EnumActions.PousseeReduite:
					case KReaAction.EnumActions.PressionMaximale:
						// rien à faire
						break;
					case KReaAction.EnumActions.ExcavationEau:
						// rien à faire
						break;
					case KReaAction.EnumActions.GradientHydraulique:
						// rien à faire
						break;
					case KReaAction.EnumActions.ModificationFacteurBetaD:
						// rien à faire
						break;
					case KReaAction.EnumActions.AncrageLiaison:
						// Anchors and slabs added on wall 1 are also added, as the same object, to
						// wall 2 at the selected phase.
						DonneesProjet2.Phasage.Phases[SelectedPhaseIndex].Actions.Add(action);
						break;
					case KReaAction.EnumActions.Dalle:
						DonneesProjet2.Phasage.Phases[SelectedPhaseIndex].Actions.Add(action);
						break;
					case KReaAction.EnumActions.PoseBlindage:
						// Shoring can only be added when the initial phase already holds a
						// reduced-thrust action.
						if (!action.ParentPhase.ParentPhasage.Phases[0].ExisteAction(KReaAction.EnumActions.PousseeReduite))
						{
							errorMessage = "MainForm.AddPoseBlindageActionMissPousseeReduite";
						}
						break;
				}
			}
			else
			{

				// When deactivating actions target this action, the user is asked to confirm; on
				// consent those deactivating actions are removed and the call succeeds, otherwise
				// it fails.
				if (action is ActionDesactivable && ((ActionDesactivable)action).TypeActivation == KReaAction.EnumActiverDesactiver.Desactiver &&
					action.ParentPhase.ParentPhasage.CheckIfActionIsDesactiveOrModify(action))
				{
					var actionDesactivable = action.ParentPhase.ParentPhasage.Phases.SelectMany(itemPhase => itemPhase.Actions).OfType<ActionDesactivable>()
						.Where(n => n.ActionCible?.TypeAction == action.TypeAction && n.ActionCible?.NumeroAction == action.NumeroAction).ToArray();

					List<int> conflictingPhases = actionDesactivable.Select(item => item.ParentPhase.NumeroPhase)
						.ToList();
					string conflictingPhasesToString = string.Join(" ; ", conflictingPhases);
					string message = string.Format(Localizer["MainForm.RemoveActionDesactivableDesactivee", LocalizedGroup.Erreurs],
						conflictingPhasesToString);

					if (confirmCascadeActionDesactivable.Invoke(message))
					{
						foreach (ActionDesactivable actionToRemove in actionDesactivable)
						{
							actionToRemove.ParentPhase.Actions.Remove(actionToRemove);
						}

						return true;
					}

					return false;
				}

				if (string.IsNullOrEmpty(errorMessage))
				{
					switch (action.TypeAction)
					{
						case KReaAction.EnumActions.SurchargeCaquot:
							// rien à faire
							break;
						case KReaAction.EnumActions.ExcavationEau:
							// rien à faire
							break;
						case KReaAction.EnumActions.Dalle:
							DonneesProjet2.Phasage.Phases[SelectedPhaseIndex].Actions.Remove(action);
							break;
						case KReaAction.EnumActions.AncrageLiaison:
							DonneesProjet2.Phasage.Phases[SelectedPhaseIndex].Actions.Remove(action);
							break;
						case KReaAction.EnumActions.PousseeReduite:
							// Reduced thrust cannot be removed while any phase still holds
							// shoring.
							if (action.ParentPhase.ParentPhasage.ExisteAction(KReaAction.EnumActions.PoseBlindage))
							{
								errorMessage = "MainForm.RemovePousseeReduiteWithPoseBlindage";
							}
							break;
					}
				}
			}

			return string.IsNullOrEmpty(errorMessage);
		}

		public void UpdateProjectForIntegrity()
		{
			DonneesProjet1.Phasage.UpdateActionsAutomatiques();
			if (ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
			{
				DonneesProjet2.Phasage.UpdateActionsAutomatiques();
			}
		}
		public void RemoveActionsDoublonsBetweenEcran1Ecran2()
		{
			if (DonneesProjet2 == null)
			{
				return;
			}

			int indexAction = -1;
			foreach (Phase phase in DonneesProjet1.Phasage.Phases)
			{
				foreach (KReaAction kReaAction in phase.Actions)
				{
					// Wall 2 phases are indexed by wall 1 phase numbers, so both walls must have
					// the same phase count.
					indexAction = DonneesProjet2.Phasage.Phases[phase.NumeroPhase].GetActionIndexByGUID(kReaAction.Identifiant);
					// On remplace l'action de l'écran 2 par celle de l'écran 1 pour pas qu'elle prenne le pas sur l'action de l'écran 1 lors des calculs
					if (indexAction != -1)
					{
						// The wall 2 copy is replaced by the wall 1 object so both walls share a
						// single instance.
						DonneesProjet2.Phasage.Phases[phase.NumeroPhase].Actions[indexAction] = kReaAction;
					}
				}
			}
		}
		#endregion

		public void Transpose(double refValue)
		{
			DonneesProjet1.Transpose(refValue);

			if (ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
			{
				// Anchors and slabs are shared with wall 2, so wall 1's instances are transposed
				// here and expected to be skipped when wall 2 is transposed.
				foreach (var action in DonneesProjet1.Phasage.GetAllActionsOfType(KReaAction.EnumActions.AncrageLiaison))
				{
					action.Transpose(refValue);
				}

                foreach (var action in DonneesProjet1.Phasage.GetAllActionsOfType(KReaAction.EnumActions.Dalle))
                {
                    action.Transpose(refValue);
                }

                DonneesProjet2.Transpose(refValue);
			}

			// Transposing switches between depths and levels, so calling it twice returns to the
			// first system.
			ProjectOptions.TypeProjetCotesProfondeurs =
				ProjectOptions.TypeProjetCotesProfondeurs == ProjectOptions.EnumTypeProjetCotesProfondeurs.Profondeurs
				? ProjectOptions.EnumTypeProjetCotesProfondeurs.Cotes
				: ProjectOptions.EnumTypeProjetCotesProfondeurs.Profondeurs;

			IsModified = true;
		}

		public static bool Point1EstEnDessousDePoint2(Data Point1, Data Point2)
		{
			// Depths grow downward and levels grow upward, so "below" means a larger depth value
			// but a smaller level value. These helpers read ActiveProject, which must be set.
			return (ActiveProject.ProjectOptions.TypeProjetCotesProfondeurs
				== ProjectOptions.EnumTypeProjetCotesProfondeurs.Profondeurs
					&& Point1.Value > Point2.Value)
					|| (ActiveProject.ProjectOptions.TypeProjetCotesProfondeurs
						== ProjectOptions.EnumTypeProjetCotesProfondeurs.Cotes
							&& Point1.Value < Point2.Value);
		}

		public static bool Point1EstAuDessusDePoint2(Data Point1, Data Point2)
		{
			return (ActiveProject.ProjectOptions.TypeProjetCotesProfondeurs
				== ProjectOptions.EnumTypeProjetCotesProfondeurs.Profondeurs
					&& Point1.Value < Point2.Value)
					|| (ActiveProject.ProjectOptions.TypeProjetCotesProfondeurs
						== ProjectOptions.EnumTypeProjetCotesProfondeurs.Cotes
							&& Point1.Value > Point2.Value);
		}

		public static bool Point1EstEnDessousOuMemeNiveauQuePoint2(Data Point1, Data Point2)
		{
			return (ActiveProject.ProjectOptions.TypeProjetCotesProfondeurs
				== ProjectOptions.EnumTypeProjetCotesProfondeurs.Profondeurs
					&& Point1.Value >= Point2.Value)
					|| (ActiveProject.ProjectOptions.TypeProjetCotesProfondeurs
						== ProjectOptions.EnumTypeProjetCotesProfondeurs.Cotes
							&& Point1.Value <= Point2.Value);
		}

		public static bool Point1EstAuDessusOuMemeNiveauQuePoint2(Data Point1, Data Point2)
		{
			return (ActiveProject.ProjectOptions.TypeProjetCotesProfondeurs
				== ProjectOptions.EnumTypeProjetCotesProfondeurs.Profondeurs
					&& Point1.Value <= Point2.Value)
					|| (ActiveProject.ProjectOptions.TypeProjetCotesProfondeurs
						== ProjectOptions.EnumTypeProjetCotesProfondeurs.Cotes
							&& Point1.Value >= Point2.Value);
		}

		public enum EnumEcran
		{
			Ecran1,
			Ecran2
		}
		public bool SpecialPelviRenConvergenceMessage { get; set; }



		private class DesignerLocalizer : ILocalizer
		{
			/// <summary>
			/// Default localizer returns the key itself, so messages show their codes until a real
			/// localizer is assigned.
			/// </summary>
			public string this[string code, LocalizedGroup group] => code;
		}
	}
}
