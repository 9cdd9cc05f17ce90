namespace EldaNix.Windows.Forms {
    
    
    /// <summary>
    ///   A strongly-typed resource class holding the images of the call controls.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class CallControls {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("EldaNix.Windows.Forms.CallControls", typeof(CallControls).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Bitmap back => (global::System.Drawing.Bitmap)ResourceManager.GetObject("back", resourceCulture);

        internal static global::System.Drawing.Bitmap busy => (global::System.Drawing.Bitmap)ResourceManager.GetObject("busy", resourceCulture);

        internal static global::System.Drawing.Bitmap cancel => (global::System.Drawing.Bitmap)ResourceManager.GetObject("cancel", resourceCulture);

        internal static global::System.Drawing.Bitmap cell_edit => (global::System.Drawing.Bitmap)ResourceManager.GetObject("cell_edit", resourceCulture);

        internal static global::System.Drawing.Bitmap clear_left => (global::System.Drawing.Bitmap)ResourceManager.GetObject("clear_left", resourceCulture);

        internal static global::System.Drawing.Bitmap Date_Navigator_Left => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Date_Navigator_Left", resourceCulture);

        internal static global::System.Drawing.Bitmap Date_Navigator_Right => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Date_Navigator_Right", resourceCulture);

        internal static global::System.Drawing.Bitmap edit => (global::System.Drawing.Bitmap)ResourceManager.GetObject("edit", resourceCulture);

        internal static global::System.Drawing.Bitmap edit_add => (global::System.Drawing.Bitmap)ResourceManager.GetObject("edit_add", resourceCulture);

        internal static global::System.Drawing.Bitmap edit_remove => (global::System.Drawing.Bitmap)ResourceManager.GetObject("edit_remove", resourceCulture);

        internal static global::System.Drawing.Bitmap edit_remove_small => (global::System.Drawing.Bitmap)ResourceManager.GetObject("edit_remove_small", resourceCulture);

        internal static global::System.Drawing.Bitmap forward => (global::System.Drawing.Bitmap)ResourceManager.GetObject("forward", resourceCulture);

        internal static global::System.Drawing.Bitmap greenled => (global::System.Drawing.Bitmap)ResourceManager.GetObject("greenled", resourceCulture);

        internal static global::System.Drawing.Bitmap idle => (global::System.Drawing.Bitmap)ResourceManager.GetObject("idle", resourceCulture);

        internal static global::System.Drawing.Bitmap Information_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Information_64", resourceCulture);

        internal static global::System.Drawing.Bitmap Information_Light_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Information_Light_64", resourceCulture);

        internal static global::System.Drawing.Bitmap mail_send => (global::System.Drawing.Bitmap)ResourceManager.GetObject("mail_send", resourceCulture);

        internal static global::System.Drawing.Bitmap msg_read => (global::System.Drawing.Bitmap)ResourceManager.GetObject("msg_read", resourceCulture);

        internal static global::System.Drawing.Bitmap msg_unread => (global::System.Drawing.Bitmap)ResourceManager.GetObject("msg_unread", resourceCulture);

        internal static global::System.Drawing.Bitmap Operator_object_icon_64_white => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Operator_object_icon_64_white", resourceCulture);

        internal static global::System.Drawing.Bitmap Pin_0 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Pin_0", resourceCulture);

        internal static global::System.Drawing.Bitmap Pin_1 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Pin_1", resourceCulture);

        internal static global::System.Drawing.Bitmap player_time => (global::System.Drawing.Bitmap)ResourceManager.GetObject("player_time", resourceCulture);

        internal static global::System.Drawing.Bitmap priority_high => (global::System.Drawing.Bitmap)ResourceManager.GetObject("priority_high", resourceCulture);

        internal static global::System.Drawing.Bitmap priority_low => (global::System.Drawing.Bitmap)ResourceManager.GetObject("priority_low", resourceCulture);

        internal static global::System.Drawing.Icon search => (global::System.Drawing.Icon)ResourceManager.GetObject("search", resourceCulture);

        internal static global::System.Drawing.Bitmap today => (global::System.Drawing.Bitmap)ResourceManager.GetObject("today", resourceCulture);

        internal static global::System.Drawing.Bitmap undefined_user_image => (global::System.Drawing.Bitmap)ResourceManager.GetObject("undefined_user_image", resourceCulture);

        internal static global::System.Drawing.Bitmap VIP_call_Red => (global::System.Drawing.Bitmap)ResourceManager.GetObject("VIP_call_Red", resourceCulture);
    }
}
