namespace Lormevan.OXE.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Lormevan.OXE.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap Access
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Access", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Add_16x161
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Add_16x161", resourceCulture); }
        }

        internal static System.Drawing.Bitmap BLF_16_Remove
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("BLF_16_Remove", resourceCulture); }
        }

        internal static System.Drawing.Bitmap BLF_16_Right_Blue
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("BLF_16_Right_Blue", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Cancel
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Cancel", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Contact
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Contact", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Edit_16x16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Edit_16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap NoAccess
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("NoAccess", resourceCulture); }
        }

        internal static System.Drawing.Bitmap OTC_22
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("OTC_22", resourceCulture); }
        }

        internal static System.Drawing.Bitmap OTC_32
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("OTC_32", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Operator_Play
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Operator_Play", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Operator_Record
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Operator_Record", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Operator_Stop
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Operator_Stop", resourceCulture); }
        }

        internal static System.Drawing.Bitmap PasswordRequested
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("PasswordRequested", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Remove_16x161
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Remove_16x161", resourceCulture); }
        }

        internal static System.IO.UnmanagedMemoryStream BabyPiano
        {
            get { return ResourceManager.GetStream("BabyPiano", resourceCulture); }
        }

        internal static System.IO.UnmanagedMemoryStream Classic
        {
            get { return ResourceManager.GetStream("Classic", resourceCulture); }
        }

        internal static System.IO.UnmanagedMemoryStream ColdRiver
        {
            get { return ResourceManager.GetStream("ColdRiver", resourceCulture); }
        }

        internal static System.IO.UnmanagedMemoryStream Disco
        {
            get { return ResourceManager.GetStream("Disco", resourceCulture); }
        }

        internal static System.IO.UnmanagedMemoryStream DooingDooing
        {
            get { return ResourceManager.GetStream("DooingDooing", resourceCulture); }
        }

        internal static System.IO.UnmanagedMemoryStream Jazzy
        {
            get { return ResourceManager.GetStream("Jazzy", resourceCulture); }
        }

        internal static System.IO.UnmanagedMemoryStream MoonLight
        {
            get { return ResourceManager.GetStream("MoonLight", resourceCulture); }
        }

        internal static System.IO.UnmanagedMemoryStream Nature
        {
            get { return ResourceManager.GetStream("Nature", resourceCulture); }
        }

        internal static System.IO.UnmanagedMemoryStream Orchid
        {
            get { return ResourceManager.GetStream("Orchid", resourceCulture); }
        }

        internal static System.IO.UnmanagedMemoryStream Party
        {
            get { return ResourceManager.GetStream("Party", resourceCulture); }
        }

        internal static System.IO.UnmanagedMemoryStream StreetDance
        {
            get { return ResourceManager.GetStream("StreetDance", resourceCulture); }
        }

        internal static System.IO.UnmanagedMemoryStream Submarine
        {
            get { return ResourceManager.GetStream("Submarine", resourceCulture); }
        }

        internal static System.IO.UnmanagedMemoryStream Sunrise
        {
            get { return ResourceManager.GetStream("Sunrise", resourceCulture); }
        }

        internal static System.IO.UnmanagedMemoryStream Transatlantic
        {
            get { return ResourceManager.GetStream("Transatlantic", resourceCulture); }
        }

        internal static System.IO.UnmanagedMemoryStream Xylofun
        {
            get { return ResourceManager.GetStream("Xylofun", resourceCulture); }
        }

        internal static System.IO.UnmanagedMemoryStream Zen
        {
            get { return ResourceManager.GetStream("Zen", resourceCulture); }
        }
    }
}
