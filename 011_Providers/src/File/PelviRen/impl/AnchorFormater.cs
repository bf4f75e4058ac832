/*
 * Builds the one-line localized label for an anchor's computed results and tells callers whether
 * force, moment or both appear on the synthesis. GetFormater maps the anchor action type to one of
 * four nested IAnchorResultFormater implementations. Each one combines the action's localized type
 * name and number with localized captions and the value-and-unit text of the result's Effort,
 * Moment or both. The formatters hold no state, so a new instance per call is enough.
 */
using System;
using KReaBusinessLibrary;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.Localization;
using KReaBusinessLibrary.Resultats;



namespace Providers.File.PelviRen.impl
{
	static class AnchorFormater
	{
		/// <summary>
		/// Tirant, Buton and AppuiSurfacique share the axial-force formatter, and AncrageLiaison
		/// and Dalle get both force and moment. Any other value, including a newly added enum
		/// member, throws ArgumentOutOfRangeException, so a new anchor type needs its own case
		/// here.
		/// </summary>
		public static IAnchorResultFormater GetFormater( KReaAction.EnumActions actionType )
		{
			switch ( actionType )
			{
				case KReaAction.EnumActions.Tirant :
				case KReaAction.EnumActions.Buton :
				case KReaAction.EnumActions.AppuiSurfacique :
					return new ForceAnchorFormater();
				case KReaAction.EnumActions.Encastrement :
					return new MomentAnchorFormater();
				case KReaAction.EnumActions.Lierne :
					return new OrthoradialAnchorFormater();
				case KReaAction.EnumActions.AncrageLiaison :
				case KReaAction.EnumActions.Dalle :
					return new ForceAndMomentAnchorFormater();
           
				default:
					throw new ArgumentOutOfRangeException( "actionType" , actionType , null );
			}
      
		}

		/// <summary>
		/// Reads results.Effort like the axial formatter, but captions it with the
		/// orthoradial-force key instead.
		/// </summary>
		public class OrthoradialAnchorFormater : IAnchorResultFormater
		{
			public string GetDisplayString( KReaAction action , ResultatsEffortsAncrage results )
			{
				// The type name key is built from TypeAction, so a Lierne action looks up
				// "EnumComboActionsAncragesEcran.Lierne". The label ends with a trailing space.
				return string.Format
						(
							"{0} n°{1} | {2} {3} " ,
							Project.Localizer[ String.Format( "EnumComboActionsAncragesEcran.{0}" , action.TypeAction ) , LocalizedGroup.Enumerations ] ,
							action.NumeroAction ,
							Project.Localizer[ "KreaPrintResultsTab.EffortOrthoradial" , LocalizedGroup.Controls ] ,
							results.Effort.DisplayValueAndUnit
						) ;
			}

			public bool ShowMomentOnSynthesis { get { return false ; } }
			public bool ShowForceOnSynthesis { get { return true ; } }
		}

		/// <summary>
		/// Only the moment is shown, and results.Effort is never read.
		/// </summary>
		public class MomentAnchorFormater : IAnchorResultFormater
		{
			public string GetDisplayString( KReaAction action , ResultatsEffortsAncrage results )
			{
				return string.Format
						(
							"{0} n°{1} | {2} {3} " ,
							Project.Localizer[ String.Format( "EnumComboActionsAncragesEcran.{0}" , action.TypeAction ) , LocalizedGroup.Enumerations ] ,
							action.NumeroAction ,
							Project.Localizer[ "KreaPrintResultsTab.MomentRappel" , LocalizedGroup.Controls ] ,
							results.Moment.DisplayValueAndUnit
						) ;
			}

			public bool ShowMomentOnSynthesis { get { return true ; } }
			public bool ShowForceOnSynthesis { get { return false ; } }
		}
		
		public class ForceAnchorFormater : IAnchorResultFormater
		{
			public string GetDisplayString( KReaAction action , ResultatsEffortsAncrage results )
			{
				return string.Format
						(
							"{0} n°{1} | {2} {3} " ,
							Project.Localizer[ String.Format( "EnumComboActionsAncragesEcran.{0}" , action.TypeAction ) , LocalizedGroup.Enumerations ] ,
							action.NumeroAction ,
							Project.Localizer[ "KreaPrintResultsTab.EffortAxial" , LocalizedGroup.Controls ] ,
							results.Effort.DisplayValueAndUnit
						) ;
			}

			public bool ShowMomentOnSynthesis { get { return false ; } }
			public bool ShowForceOnSynthesis { get { return true ; } }
		}

		public class ForceAndMomentAnchorFormater : IAnchorResultFormater
		{
			public string GetDisplayString( KReaAction action , ResultatsEffortsAncrage results )
			{
				// Six placeholders give the force caption and value, then " - ", then the moment
				// caption and value. Unlike the single-value labels, this one has no trailing
				// space.
				return string.Format
						(
							"{0} n°{1} | {2} {3} - {4} {5}" ,
							Project.Localizer[ String.Format( "EnumComboActionsAncragesEcran.{0}" , action.TypeAction ) , LocalizedGroup.Enumerations ] ,
							action.NumeroAction ,
							Project.Localizer[ "KreaPrintResultsTab.EffortAxial" , LocalizedGroup.Controls ] ,
							results.Effort.DisplayValueAndUnit , 
							Project.Localizer[ "KreaPrintResultsTab.MomentRappel" , LocalizedGroup.Controls ] ,
							results.Moment.DisplayValueAndUnit
						) ;
			}

			public bool ShowMomentOnSynthesis { get { return true ; } }
			public bool ShowForceOnSynthesis { get { return true ; } }
		}
	}
}
