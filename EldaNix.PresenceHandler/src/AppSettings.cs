/*
 * Holds application-wide settings: multicast address, port, TTL and on/off switch, grid and
 * alignment options, tab layout, detached window geometry, tab background images and custom
 * colors. The constructor supplies defaults, and ToString gives a one-line dump of the scalar
 * settings for logging.
 */
namespace EldaNix.PresenceHandler
{
 using System.Collections.Generic;
 using System.Drawing;
 using System.Windows.Forms;
 using EldaNix.Presence.Base.Model;


 public class AppSettings
 {
   /// <summary>
   /// Sets defaults with multicast off. The DetachedWindow group is not assigned, so it keeps the
   /// type defaults: false, an empty point and size, and FormWindowState.Normal.
   /// </summary>
   public AppSettings()
   {
		MCastEnabled         = false;
    MCastAddress         = "224.55.55.55";
    MCastPort            = 55555;
    MCastTTL             = 10;
    GridSize             = 20;
    AutoAlignItems       = true;
    TabAlignment         = BLFControlData.TabAlignments.Left;
    // Both lists start empty rather than null, so callers can add to them straight away.
    TabBackgroundImages  = new List<TabBackgroundImageInfo>();
    CustomColors         = new List<int>();
    SingleLineTabs       = false;
   }

   public string MCastAddress              { get; set; }
   public int MCastPort                    { get; set; }
   public int MCastTTL                     { get; set; }
   public bool MCastEnabled                { get; set; }
   public int GridSize                     { get; set; }
   public bool AutoAlignItems              { get; set; }
   public bool SingleLineTabs              { get; set; }
   public bool DetachedWindow              { get; set; }
   public Point DetachedWindowLocation     { get; set; }
   public FormWindowState DetachedWindowState { get; set; }
   public Size DetachedWindowSize          { get; set; }
   public BLFControlData.TabAlignments TabAlignment       { get; set; }
   public List<TabBackgroundImageInfo> TabBackgroundImages { get; set; }
   public List<int> CustomColors           { get; set; }

   public override string ToString()
   {
     // Twelve placeholders map in order to twelve arguments. TabBackgroundImages and CustomColors
     // are not printed.
     return string.Format("AppSettings::MCEnabled:{0}, MCHost:{1}, MCPort:{2}, MCTTL:{3}, GridSize:{4}, AutAlignItems:{5}, TabAlign:{6}, DWnd:{7}, DWndL:{8}, DWndState:{9}, DWndSize:{10}, SingleLineTabs:{11}",
       MCastEnabled, MCastAddress, MCastPort, MCastTTL, GridSize, AutoAlignItems, TabAlignment, DetachedWindow, DetachedWindowLocation, DetachedWindowState, DetachedWindowSize, SingleLineTabs);
   }
 }

}
