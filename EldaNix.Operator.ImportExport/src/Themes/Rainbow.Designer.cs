namespace EldaNix.Operator.ImportExport.Themes
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Images of the Rainbow theme, read from Rainbow.resx beside this file.
    /// </summary>
    internal class Rainbow
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager => _resourceManager ?? (_resourceManager = new ResourceManager("EldaNix.Operator.ImportExport.Themes.Rainbow", typeof(Rainbow).Assembly));

        internal static Bitmap Cancel_22x22 => (Bitmap)ResourceManager.GetObject("Cancel_22x22");
        internal static Bitmap Check_22x22 => (Bitmap)ResourceManager.GetObject("Check_22x22");
        internal static Bitmap DND_22x22 => (Bitmap)ResourceManager.GetObject("DND_22x22");
        internal static Bitmap Forward_22x22 => (Bitmap)ResourceManager.GetObject("Forward_22x22");
        internal static Bitmap Idle_22x22 => (Bitmap)ResourceManager.GetObject("Idle_22x22");
        internal static Bitmap Refresh_22x22 => (Bitmap)ResourceManager.GetObject("Refresh_22x22");
        internal static Bitmap download_20x20 => (Bitmap)ResourceManager.GetObject("download_20x20");
        internal static Bitmap edit_save_22 => (Bitmap)ResourceManager.GetObject("edit_save_22");
    }
}
