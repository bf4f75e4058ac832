namespace Business.Durability {
    using System.Collections.Generic;

    /// <summary>   Beta standard.    </summary>
    public class BetaStandard {
        /// <summary>   Gets or sets the language.   </summary>
        ///
        /// <value> The language.   </value>
        public string Language { get; set; }

        /// <summary>   Gets or sets the file- from- base.   </summary>
        ///
        /// <value> The file- from- base.   </value>
        public string FileFromBase { get; set; }

        /// <summary>    Gets country picture file.  </summary>
        /// <value> The country picture file.   </value>
        public string CountryPictureFile => FileFromBase + "_picture";

        /// <summary>   Gets or sets the names.  </summary>
        ///
        /// <value> The names.   </value>
        public IDictionary<string, string> Names { get; set; } = new Dictionary<string, string>();

        /// <summary>   Gets or sets a value indicating whether this is an official translation. </summary>
        ///
        /// <value> True if official translation or false if not. </value>
        public bool OfficialTranslation { get; set; }

        /// <summary>   Name of the English file. </summary>
        ///
        /// <value> The file name. </value>
        public string EnglishFile { get; set; }
    }
}
