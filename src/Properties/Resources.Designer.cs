namespace NameThisTool.Properties {
    using System;


    /// <summary>
    ///   A strongly-typed resource class for the program's pictures; each is a blank placeholder
    ///   of the size of the picture box that shows it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("NameThisTool.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap jalnolixbackground {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("jalnolixbackground")));
            }
        }

        internal static global::System.Drawing.Bitmap NoInstrumentSmall_132x132 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("NoInstrumentSmall_132x132")));
            }
        }

        internal static global::System.Drawing.Bitmap UnknownInstrumentSmall_132x132 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("UnknownInstrumentSmall_132x132")));
            }
        }

        internal static global::System.Drawing.Bitmap PCA2FinalSmall_132x132 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("PCA2FinalSmall_132x132")));
            }
        }

        internal static global::System.Drawing.Bitmap PCA2FinalSmall_8bit_132x132 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("PCA2FinalSmall_8bit_132x132")));
            }
        }

        internal static global::System.Drawing.Bitmap PCA3Small_132x132 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("PCA3Small_132x132")));
            }
        }

        internal static global::System.Drawing.Bitmap MidanoInsightSmall_132x132 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("MidanoInsightSmall_132x132")));
            }
        }

        internal static global::System.Drawing.Bitmap INTECH_132x132 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("INTECH_132x132")));
            }
        }

        internal static global::System.Drawing.Bitmap INSIGHTPlus_132x132 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("INSIGHTPlus_132x132")));
            }
        }

        internal static global::System.Drawing.Bitmap Monoxor_132x132 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Monoxor_132x132")));
            }
        }
    }
}
