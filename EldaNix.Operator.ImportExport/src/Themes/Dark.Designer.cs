namespace EldaNix.Operator.ImportExport.Themes
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Images of the Dark theme, read from Dark.resx beside this file.
    /// </summary>
    internal class Dark
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager => _resourceManager ?? (_resourceManager = new ResourceManager("EldaNix.Operator.ImportExport.Themes.Dark", typeof(Dark).Assembly));

        internal static Bitmap Cancel_22x22 => (Bitmap)ResourceManager.GetObject("Cancel_22x22");
        internal static Bitmap CheckWhite_22x22 => (Bitmap)ResourceManager.GetObject("CheckWhite_22x22");
        internal static Bitmap DND_22x22 => (Bitmap)ResourceManager.GetObject("DND_22x22");
        internal static Bitmap Forward_22x22 => (Bitmap)ResourceManager.GetObject("Forward_22x22");
        internal static Bitmap Idle_22x22 => (Bitmap)ResourceManager.GetObject("Idle_22x22");
        internal static Bitmap RefreshWhite_22x22 => (Bitmap)ResourceManager.GetObject("RefreshWhite_22x22");
        internal static Bitmap download_20x20 => (Bitmap)ResourceManager.GetObject("download_20x20");
        internal static Bitmap edit_save_22 => (Bitmap)ResourceManager.GetObject("edit_save_22");
    }
}
