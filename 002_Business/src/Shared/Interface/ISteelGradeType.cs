using System;
using System.Collections.Generic;
using Common.Enums;

namespace Business.Shared.Interface
{
	/// <summary>
	/// Allows to define the translations and order of the different Steel Grade Type.
	/// </summary>
	public interface ISteelGradeType
	{
		/// <summary>
		/// Returns an independent copy, translations included.
		/// </summary>
		ISteelGradeType CopyFrom();
		Int32 Order { get; set; }
		SteelGradeTypeEnum Type { get; set; }
		/// <summary>
		/// Display names of the grade type, keyed by language.
		/// </summary>
		IDictionary<String, String> Translations { get; set; }
	}
}
