using System;
using KReaBusinessLibrary.Localization;
using System.IO;


namespace KReaBusinessLibrary.Assistants
{
	/// <summary>
	/// Classe représentant les différents assistants à l'export des données
	/// </summary>
	public class AssistantExport : Assistant
	{
		/// <summary>
		/// L'export sélectionné
		/// </summary>
		public EnumTypeExport SelectedExport { get; set; }

		/// <summary>
		/// Le fichier image sélectionné
		/// </summary>
		public string ImgFile { get; set; }

		/// <summary>
		/// Le fichier excel sélectionné
		/// </summary>
		public string ExcelFile { get; set; }

		/// <summary>
		/// Constructeur
		/// </summary>
		public AssistantExport()
		{
			SelectedExport = EnumTypeExport.ImgBuffer;
		}

		/// <summary>
		/// Copie de l'objet
		/// </summary>
		public void CopyFrom(AssistantExport source)
		{
			this.ExcelFile = source.ExcelFile;
			this.ImgFile = source.ImgFile;

			this.SelectedExport = source.SelectedExport;

			this.ErrorMessages.CopyFrom(source.ErrorMessages);
		}

		/// <summary>
		/// Renvoie le répertoire du chemin, ou null si le chemin contient des caractères interdits
		/// </summary>
		private static string GetNormalizedPath(string pathToNormalize)
		{
			try
			{
				// GetDirectoryName returns null for a null path, which the checks below treat the
				// same as an invalid path.
				return Path.GetDirectoryName(pathToNormalize);
			}
			catch (ArgumentException) // invalid character(s) in path
			{
				return null;
			}
		}

		/// <summary>
		/// Vérifie l'intégrité des données
		/// </summary>
		/// <returns></returns>
		public override bool CheckIntegrity()
		{
			ErrorMessages.Clear();

			string excelFileDir = GetNormalizedPath(this.ExcelFile);
			string imgFileDir = GetNormalizedPath(this.ImgFile);

			// Only the file for the selected export is checked; ImgBuffer requires neither a
			// directory nor a file.
			if ( SelectedExport == EnumTypeExport.ExcelFile )
			{
				if( ExcelFile == string.Empty || excelFileDir == null || !Directory.Exists(excelFileDir) )
				{
					ErrorMessages.Add(Project.Localizer["AssistantExport.Directory", LocalizedGroup.Erreurs]);
				}
			}

			if ( SelectedExport == EnumTypeExport.ImgFile )
			{
				if( imgFileDir == null || ImgFile == string.Empty || !Directory.Exists(imgFileDir) )
				{
					ErrorMessages.Add(Project.Localizer["AssistantExport.Directory", LocalizedGroup.Erreurs]);
				}
			}

			// Only the file name of the selected export is checked.
			if ( SelectedExport == EnumTypeExport.ExcelFile && 
				(this.ExcelFile == null || 
					(Path.GetExtension(ExcelFile).ToLowerInvariant() != ".xls" || Path.GetFileNameWithoutExtension(ExcelFile) == string.Empty)))
			{
				this.ErrorMessages.Add(Project.Localizer["AssistantExport.FileName", LocalizedGroup.Erreurs]);
			}
				else if ( SelectedExport == EnumTypeExport.ImgFile && 
					(this.ImgFile == null || 
						(Path.GetExtension(ImgFile).ToLowerInvariant() != ".png" || Path.GetFileNameWithoutExtension(ImgFile) == string.Empty)) )
			{
				this.ErrorMessages.Add(Project.Localizer["AssistantExport.FileName", LocalizedGroup.Erreurs]);
			}

			return !this.HasError;
		}
	}
}
