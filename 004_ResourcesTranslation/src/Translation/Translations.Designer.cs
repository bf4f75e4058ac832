namespace Resources.Translation {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Translations {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Translations() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.Translation.Translations", typeof(Translations).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ExportAsPng {
            get {
                return ResourceManager.GetString("ExportAsPng", resourceCulture);
            }
        }
        
        public static string ExportGraphicAsPng {
            get {
                return ResourceManager.GetString("ExportGraphicAsPng", resourceCulture);
            }
        }
        
        public static string SaveImageOfGraphic {
            get {
                return ResourceManager.GetString("SaveImageOfGraphic", resourceCulture);
            }
        }
        
        public static string TheImageHasBeenSavedAtLocation {
            get {
                return ResourceManager.GetString("TheImageHasBeenSavedAtLocation", resourceCulture);
            }
        }
    }
}
