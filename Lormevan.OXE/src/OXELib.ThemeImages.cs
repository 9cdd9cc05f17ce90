/*
 * Builds a per-theme table of images on demand: for a theme name not yet in imageCache, it creates
 * an inner map from dotted keys to images and fills it from one of three theme resource classes.
 * The name "Rainbow" loads Rainbow images, "Light" loads Light images, and every other name,
 * listed or not, loads Dark images. A name already present in imageCache is left untouched, so the
 * table for each name is built at most once. Each branch registers the same 74 keys in the same
 * order, grouped under the prefixes CallWindow, Toast and StatusBar, so a lookup by key works for
 * whichever theme was registered.
 */
using System.Collections.Generic;
using System.Drawing;
using Lormevan.OXE.Graphics;
using Lormevan.OXE.Graphics.Themes;
namespace Lormevan.OXE
{
    public partial class OXELib
    {
        /// <summary>
        /// Add the theme to dictionary if necessary
        /// </summary>
        private void RegisterThemeImages(string p_szName)
        {
            // This guard does the work only once per name and keeps the outer Add below from
            // running twice for the same key: calling with "Light" twice builds the Light table on
            // the first call and does nothing on the second.
            if (!imageCache.ContainsKey(p_szName))
            {
                // The empty inner map is stored before any image is added, and the switch then
                // fills it in place through imageCache[p_szName]. If reading an image member
                // throws part way through, the partly filled map stays in imageCache, and a later
                // call with the same name skips it because the key already exists.
                imageCache.Add(p_szName, new Dictionary<string, Image>());

                // A C# switch on a string compares ordinally and is case-sensitive, so a name such
                // as "light" or "Rainbow " with a trailing space matches no labelled case and ends
                // in default, which loads the Dark images.
                switch (p_szName)
                {
                    // Only the exact name "Rainbow" selects this section; the similar name
                    // "RainbowDark" is listed further down and receives Dark images.
                    case "Rainbow":
                        // In every branch the keys are what must match, while the member names
                        // differ between theme classes: this key reads Rainbow.External64Icon
                        // here, Light.External64 and Dark.External64 below. A new image needs its
                        // key added to all three branches, or that key will be absent from the
                        // tables of the themes whose branch lacks it.
                        imageCache[p_szName].Add("CallWindow.External", Rainbow.External64Icon);
                        imageCache[p_szName].Add("CallWindow.ExternalOtcs", Rainbow.Otcs64Icon);
                        imageCache[p_szName].Add("CallWindow.Internal", Rainbow.Internal64Icon);
                        // CallWindow.Information here and Toast.Info further down both read
                        // Rainbow.Info64Icon, so the two keys show the same picture in this theme;
                        // the Light and Dark branches pair their own Info64 members in the same
                        // way.
                        imageCache[p_szName].Add("CallWindow.Information", Rainbow.Info64Icon);
                        imageCache[p_szName].Add("CallWindow.NoCnx", Rainbow.NoConnection128Icon);
                        imageCache[p_szName].Add("CallWindow.Timeout", Rainbow.TimeOut128Icon);
                        // The twenty Shape keys form a grid of five shapes (Circle, Square,
                        // Triangle, Left, Right) by four colours (Blue, Green, Red, Yellow), each
                        // key written as shape then colour, for example
                        // CallWindow.Shape.TriangleRed; Left and Right take rounded-arrow images.
                        imageCache[p_szName].Add("CallWindow.Shape.CircleBlue", Rainbow.BlueCircle48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.CircleGreen", Rainbow.GreenCircle48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.CircleRed", Rainbow.RedCircle48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.CircleYellow", Rainbow.YellowCircle48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.SquareBlue", Rainbow.BlueSquare48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.SquareGreen", Rainbow.GreenSquare48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.SquareRed", Rainbow.RedSquare48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.SquareYellow", Rainbow.YellowSquare48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.TriangleBlue", Rainbow.BlueTriangle48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.TriangleGreen", Rainbow.GreenTriangle48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.TriangleRed", Rainbow.RedTriangle48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.TriangleYellow", Rainbow.YellowTriangle48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.LeftBlue", Rainbow.RoundedArrowLeftBlue48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.LeftGreen", Rainbow.RoundedArrowLeftGreen48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.LeftRed", Rainbow.RoundedArrowLeftRed48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.LeftYellow", Rainbow.RoundedArrowLeftYellow48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.RightBlue", Rainbow.RoundedArrowRightBlue48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.RightGreen", Rainbow.RoundedArrowRightGreen48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.RightRed", Rainbow.RoundedArrowRightRed48Icon);
                        imageCache[p_szName].Add("CallWindow.Shape.RightYellow", Rainbow.RoundedArrowRightYellow48Icon);
                        // The nine State keys (OffHook, OnHook, Conversation, Warning, Initial,
                        // Ring, Chain, Search, Pause) name a state rather than a picture: Warning
                        // maps to an exclamation image, Initial to three dots and Ring to a flash
                        // image, in all three themes.
                        imageCache[p_szName].Add("CallWindow.State.OffHook", Rainbow.OffHook48Icon);
                        imageCache[p_szName].Add("CallWindow.State.OnHook", Rainbow.OnHook48Icon);
                        imageCache[p_szName].Add("CallWindow.State.Conversation", Rainbow.Conversation48Icon);
                        imageCache[p_szName].Add("CallWindow.State.Warning", Rainbow.Exclamation48Icon);
                        imageCache[p_szName].Add("CallWindow.State.Initial", Rainbow.ThreeDots48Icon);
                        imageCache[p_szName].Add("CallWindow.State.Ring", Rainbow.Flash48Icon);
                        imageCache[p_szName].Add("CallWindow.State.Chain", Rainbow.Chain48Icon);
                        imageCache[p_szName].Add("CallWindow.State.Search", Rainbow.Search48Icon);
                        imageCache[p_szName].Add("CallWindow.State.Pause", Rainbow.Paused48Icon);
                        // Only two Toast keys exist, Info and Answer; Info reuses the same member
                        // as CallWindow.Information.
                        imageCache[p_szName].Add("Toast.Info", Rainbow.Info64Icon);
                        imageCache[p_szName].Add("Toast.Answer", Rainbow.ToastAnswer48Icon);
                        // Many StatusBar keys come as a base key plus a variant with a suffix such
                        // as Active, Disabled, Mute or Muted, for example AutoAnswer and
                        // AutoAnswerDisabled, so each pair switches image by changing only the
                        // suffix; the order of the two lines within a pair varies and has no
                        // effect on the map.
                        imageCache[p_szName].Add("StatusBar.AbcaConnected", Rainbow.AbcAConnected22Icon);
                        imageCache[p_szName].Add("StatusBar.AbcaDisconnected", Rainbow.AbcADisconnected22Icon);
                        imageCache[p_szName].Add("StatusBar.AutoAnswerDisabled", Rainbow.AutoAnswerDisabled22Icon);
                        imageCache[p_szName].Add("StatusBar.AutoAnswer", Rainbow.AutoAnswer22Icon);
                        imageCache[p_szName].Add("StatusBar.AutoTransferDisabled", Rainbow.AutoTransferDisabled22Icon);
                        imageCache[p_szName].Add("StatusBar.AutoTransfer", Rainbow.AutoTransfer22Icon);
                        imageCache[p_szName].Add("StatusBar.GuideModeActive", Rainbow.GuideModeActive22Icon);
                        imageCache[p_szName].Add("StatusBar.GuideMode", Rainbow.GuideMode22Icon);
                        imageCache[p_szName].Add("StatusBar.HeadPhonesDisabled", Rainbow.HeadphonesDisabled22Icon);
                        imageCache[p_szName].Add("StatusBar.HeadPhones", Rainbow.Headphones22Icon);
                        // The key keeps its upper-case spelling KeyboardBRAVOTEC while the member
                        // is KeyboardBravotec22Icon; every branch uses the same key spelling, and
                        // any lookup must use it exactly as written.
                        imageCache[p_szName].Add("StatusBar.KeyboardBRAVOTEC", Rainbow.KeyboardBravotec22Icon);
                        imageCache[p_szName].Add("StatusBar.KeyboardStd", Rainbow.KeyboardStandard22Icon);
                        imageCache[p_szName].Add("StatusBar.MessageActive", Rainbow.MessageActive22Icon);
                        imageCache[p_szName].Add("StatusBar.Message", Rainbow.Message22Icon);
                        imageCache[p_szName].Add("StatusBar.MicMute", Rainbow.MicrophoneMute22Icon);
                        imageCache[p_szName].Add("StatusBar.Mic", Rainbow.Microphone22Icon);
                        imageCache[p_szName].Add("StatusBar.ModeDay", Rainbow.ModeDay22Icon);
                        // ModeFwd1 and ModeFwd2 read members ending in Icon22 rather than 22Icon
                        // like their neighbours; the Light branch uses ModeForwardOne22 and
                        // ModeForwardTwo22 and the Dark branch ModeForward1_22 and ModeForward2_22
                        // for the same two keys.
                        imageCache[p_szName].Add("StatusBar.ModeFwd1", Rainbow.ModeFwd1Icon22);
                        imageCache[p_szName].Add("StatusBar.ModeFwd2", Rainbow.ModeFwd2Icon22);
                        imageCache[p_szName].Add("StatusBar.ModeNight", Rainbow.ModeNight22Icon);
                        imageCache[p_szName].Add("StatusBar.ServiceModeActive", Rainbow.ServiceModeActive22Icon);
                        imageCache[p_szName].Add("StatusBar.ServiceMode", Rainbow.ServiceMode22Icon);
                        imageCache[p_szName].Add("StatusBar.SpeakerMuted", Rainbow.SpeakerMuted22Icon);
                        imageCache[p_szName].Add("StatusBar.Speaker", Rainbow.Speaker22Icon);
                        imageCache[p_szName].Add("StatusBar.Pause", Rainbow.Pause22Icon);
                        imageCache[p_szName].Add("StatusBar.Play", Rainbow.Play22Icon);
                        imageCache[p_szName].Add("StatusBar.Stop", Rainbow.Stop22Icon);
                        // Volume1 to Volume6 form a numbered series of six keys beside VolumeDown
                        // and VolumeUp; a level outside 1 to 6 has no key in any theme's table.
                        imageCache[p_szName].Add("StatusBar.Volume1", Rainbow.Volume1Icon22);
                        imageCache[p_szName].Add("StatusBar.Volume2", Rainbow.Volume2Icon22);
                        imageCache[p_szName].Add("StatusBar.Volume3", Rainbow.Volume3Icon22);
                        imageCache[p_szName].Add("StatusBar.Volume4", Rainbow.Volume4Icon22);
                        imageCache[p_szName].Add("StatusBar.Volume5", Rainbow.Volume5Icon22);
                        imageCache[p_szName].Add("StatusBar.Volume6", Rainbow.Volume6Icon22);
                        imageCache[p_szName].Add("StatusBar.VolumeDown", Rainbow.VolumeDown22Icon);
                        imageCache[p_szName].Add("StatusBar.VolumeUp", Rainbow.VolumeUp22Icon);
                        imageCache[p_szName].Add("StatusBar.TrunkReservationActive", Rainbow.TrunkReservationActive22Icon);
                        imageCache[p_szName].Add("StatusBar.TrunkReservation", Rainbow.TrunkReservation22Icon);
                        // C# requires each non-empty case section to end with a jump such as
                        // break, so the Rainbow section cannot run on into the Light images below.
                        break;
                    // Only the exact name "Light" selects this section; it adds the same 74 keys
                    // in the same order as the Rainbow section, read from the Light class.
                    case "Light":
                        imageCache[p_szName].Add("CallWindow.External", Light.External64);
                        imageCache[p_szName].Add("CallWindow.ExternalOtcs", Light.Otcs64);
                        imageCache[p_szName].Add("CallWindow.Internal", Light.Internal64);
                        imageCache[p_szName].Add("CallWindow.Information", Light.Info64);
                        imageCache[p_szName].Add("CallWindow.NoCnx", Light.NoConnection128);
                        imageCache[p_szName].Add("CallWindow.Timeout", Light.TimeOut128);
                        imageCache[p_szName].Add("CallWindow.Shape.CircleBlue", Light.CircleBlue48);
                        imageCache[p_szName].Add("CallWindow.Shape.CircleGreen", Light.CircleGreen48);
                        imageCache[p_szName].Add("CallWindow.Shape.CircleRed", Light.CircleRed48);
                        imageCache[p_szName].Add("CallWindow.Shape.CircleYellow", Light.CircleYellow48);
                        imageCache[p_szName].Add("CallWindow.Shape.SquareBlue", Light.SquareBlue48);
                        imageCache[p_szName].Add("CallWindow.Shape.SquareGreen", Light.SquareGreen48);
                        imageCache[p_szName].Add("CallWindow.Shape.SquareRed", Light.SquareRed48);
                        imageCache[p_szName].Add("CallWindow.Shape.SquareYellow", Light.SquareYellow48);
                        imageCache[p_szName].Add("CallWindow.Shape.TriangleBlue", Light.TriangleBlue48);
                        imageCache[p_szName].Add("CallWindow.Shape.TriangleGreen", Light.TriangleGreen48);
                        imageCache[p_szName].Add("CallWindow.Shape.TriangleRed", Light.TriangleRed48);
                        imageCache[p_szName].Add("CallWindow.Shape.TriangleYellow", Light.TriangleYellow48);
                        imageCache[p_szName].Add("CallWindow.Shape.LeftBlue", Light.RoundedArrowLeftBlue48);
                        imageCache[p_szName].Add("CallWindow.Shape.LeftGreen", Light.RoundedArrowLeftGreen48);
                        imageCache[p_szName].Add("CallWindow.Shape.LeftRed", Light.RoundedArrowLeftRed48);
                        imageCache[p_szName].Add("CallWindow.Shape.LeftYellow", Light.RoundedArrowLeftYellow48);
                        imageCache[p_szName].Add("CallWindow.Shape.RightBlue", Light.RoundedArrowRightBlue48);
                        imageCache[p_szName].Add("CallWindow.Shape.RightGreen", Light.RoundedArrowRightGreen48);
                        imageCache[p_szName].Add("CallWindow.Shape.RightRed", Light.RoundedArrowRightRed48);
                        imageCache[p_szName].Add("CallWindow.Shape.RightYellow", Light.RoundedArrowRightYellow48);
                        imageCache[p_szName].Add("CallWindow.State.OffHook", Light.OffHook48);
                        imageCache[p_szName].Add("CallWindow.State.OnHook", Light.OnHook48);
                        imageCache[p_szName].Add("CallWindow.State.Conversation", Light.Conversation48);
                        imageCache[p_szName].Add("CallWindow.State.Warning", Light.Exclamation48);
                        imageCache[p_szName].Add("CallWindow.State.Initial", Light.ThreeDots48);
                        imageCache[p_szName].Add("CallWindow.State.Ring", Light.Flash48);
                        imageCache[p_szName].Add("CallWindow.State.Chain", Light.Chain48);
                        imageCache[p_szName].Add("CallWindow.State.Search", Light.Search48);
                        // The State.Pause key reads Light.Paus48 here, while Rainbow reads
                        // Paused48Icon and Dark reads Pause48; only the key has to agree across
                        // branches.
                        imageCache[p_szName].Add("CallWindow.State.Pause", Light.Paus48);
                        // Toast.Info reads Light.Info64, the same member used for
                        // CallWindow.Information earlier in this section.
                        imageCache[p_szName].Add("Toast.Info", Light.Info64);
                        imageCache[p_szName].Add("Toast.Answer", Light.ToastAnswer48);
                        imageCache[p_szName].Add("StatusBar.AbcaConnected", Light.AbcAConnected22);
                        imageCache[p_szName].Add("StatusBar.AbcaDisconnected", Light.AbcADisconnected22);
                        imageCache[p_szName].Add("StatusBar.AutoAnswerDisabled", Light.AutoAnswerDisabled22);
                        imageCache[p_szName].Add("StatusBar.AutoAnswer", Light.AutoAnswer22);
                        imageCache[p_szName].Add("StatusBar.AutoTransferDisabled", Light.AutoTransferDisabled22);
                        imageCache[p_szName].Add("StatusBar.AutoTransfer", Light.AutoTransfer22);
                        imageCache[p_szName].Add("StatusBar.GuideModeActive", Light.GuideModeActive22);
                        imageCache[p_szName].Add("StatusBar.GuideMode", Light.GuideMode22);
                        imageCache[p_szName].Add("StatusBar.HeadPhonesDisabled", Light.HeadphonesDisabled22);
                        imageCache[p_szName].Add("StatusBar.HeadPhones", Light.Headphones22);
                        imageCache[p_szName].Add("StatusBar.KeyboardBRAVOTEC", Light.KeyboardBravotec22);
                        imageCache[p_szName].Add("StatusBar.KeyboardStd", Light.KeyboardStandard22);
                        imageCache[p_szName].Add("StatusBar.MessageActive", Light.MessageActive22);
                        imageCache[p_szName].Add("StatusBar.Message", Light.Message22);
                        imageCache[p_szName].Add("StatusBar.MicMute", Light.MicrophoneMute22);
                        imageCache[p_szName].Add("StatusBar.Mic", Light.Microphone22);
                        imageCache[p_szName].Add("StatusBar.ModeDay", Light.ModeDay22);
                        imageCache[p_szName].Add("StatusBar.ModeFwd1", Light.ModeForwardOne22);
                        imageCache[p_szName].Add("StatusBar.ModeFwd2", Light.ModeForwardTwo22);
                        imageCache[p_szName].Add("StatusBar.ModeNight", Light.ModeNight22);
                        imageCache[p_szName].Add("StatusBar.ServiceModeActive", Light.ServiceModeActive22);
                        imageCache[p_szName].Add("StatusBar.ServiceMode", Light.ServiceMode22);
                        imageCache[p_szName].Add("StatusBar.SpeakerMuted", Light.SpeakerMuted22);
                        imageCache[p_szName].Add("StatusBar.Speaker", Light.Speaker22);
                        imageCache[p_szName].Add("StatusBar.Pause", Light.Pause22);
                        imageCache[p_szName].Add("StatusBar.Play", Light.Play22);
                        imageCache[p_szName].Add("StatusBar.Stop", Light.Stop22);
                        // The Light class names its levels in words, VolumeLevelOne22 to
                        // VolumeLevelSix22, yet they are stored under the same numeric keys
                        // Volume1 to Volume6 as in the other themes.
                        imageCache[p_szName].Add("StatusBar.Volume1", Light.VolumeLevelOne22);
                        imageCache[p_szName].Add("StatusBar.Volume2", Light.VolumeLevelTwo22);
                        imageCache[p_szName].Add("StatusBar.Volume3", Light.VolumeLevelThree22);
                        imageCache[p_szName].Add("StatusBar.Volume4", Light.VolumeLevelFour22);
                        imageCache[p_szName].Add("StatusBar.Volume5", Light.VolumeLevelFive22);
                        imageCache[p_szName].Add("StatusBar.Volume6", Light.VolumeLevelSix22);
                        imageCache[p_szName].Add("StatusBar.VolumeDown", Light.VolumeDown22);
                        imageCache[p_szName].Add("StatusBar.VolumeUp", Light.VolumeUp22);
                        imageCache[p_szName].Add("StatusBar.TrunkReservationActive", Light.TrunkReservationActive22);
                        imageCache[p_szName].Add("StatusBar.TrunkReservation", Light.TrunkReservation22);
                        break;
                    // RainbowDark, HighContrast and Dark share the default section, and default
                    // also catches every other name, so these three labels list known names
                    // without changing which names reach this code. Each distinct name still gets
                    // its own inner map: calling with "Dark" and then "HighContrast" builds two
                    // separate tables holding the same Dark images.
                    case "RainbowDark":
                    case "HighContrast":
                    case "Dark":
                    // Any name not matched above, including an empty string, lands here, so every
                    // registered name ends up with a complete table of 74 keys rather than an
                    // empty one.
                    default:
                        // This section fills the table from the Dark class with the same keys and
                        // order as the Rainbow and Light sections.
                        imageCache[p_szName].Add("CallWindow.External", Dark.External64);
                        imageCache[p_szName].Add("CallWindow.ExternalOtcs", Dark.Otcs64);
                        imageCache[p_szName].Add("CallWindow.Internal", Dark.Internal64);
                        imageCache[p_szName].Add("CallWindow.Information", Dark.Info64);
                        imageCache[p_szName].Add("CallWindow.NoCnx", Dark.NoConnection128);
                        imageCache[p_szName].Add("CallWindow.Timeout", Dark.TimeOut128);
                        imageCache[p_szName].Add("CallWindow.Shape.CircleBlue", Dark.CircleBlue48);
                        imageCache[p_szName].Add("CallWindow.Shape.CircleGreen", Dark.CircleGreen48);
                        imageCache[p_szName].Add("CallWindow.Shape.CircleRed", Dark.CircleRed48);
                        imageCache[p_szName].Add("CallWindow.Shape.CircleYellow", Dark.CircleYellow48);
                        // The Square keys read Dark members named Square45Blue48 and so on, unlike
                        // the SquareBlue48 form in Light and the BlueSquare48Icon form in Rainbow;
                        // the keys stay the same in all three.
                        imageCache[p_szName].Add("CallWindow.Shape.SquareBlue", Dark.Square45Blue48);
                        imageCache[p_szName].Add("CallWindow.Shape.SquareGreen", Dark.Square45Green48);
                        imageCache[p_szName].Add("CallWindow.Shape.SquareRed", Dark.Square45Red48);
                        imageCache[p_szName].Add("CallWindow.Shape.SquareYellow", Dark.Square45Yellow48);
                        imageCache[p_szName].Add("CallWindow.Shape.TriangleBlue", Dark.TriangleBlue48);
                        imageCache[p_szName].Add("CallWindow.Shape.TriangleGreen", Dark.TriangleGreen48);
                        imageCache[p_szName].Add("CallWindow.Shape.TriangleRed", Dark.TriangleRed48);
                        imageCache[p_szName].Add("CallWindow.Shape.TriangleYellow", Dark.TriangleYellow48);
                        imageCache[p_szName].Add("CallWindow.Shape.LeftBlue", Dark.RoundedArrowLeftBlue48);
                        imageCache[p_szName].Add("CallWindow.Shape.LeftGreen", Dark.RoundedArrowLeftGreen48);
                        imageCache[p_szName].Add("CallWindow.Shape.LeftRed", Dark.RoundedArrowLeftRed48);
                        imageCache[p_szName].Add("CallWindow.Shape.LeftYellow", Dark.RoundedArrowLeftYellow48);
                        imageCache[p_szName].Add("CallWindow.Shape.RightBlue", Dark.RoundedArrowRightBlue48);
                        imageCache[p_szName].Add("CallWindow.Shape.RightGreen", Dark.RoundedArrowRightGreen48);
                        imageCache[p_szName].Add("CallWindow.Shape.RightRed", Dark.RoundedArrowRightRed48);
                        imageCache[p_szName].Add("CallWindow.Shape.RightYellow", Dark.RoundedArrowRightYellow48);
                        imageCache[p_szName].Add("CallWindow.State.OffHook", Dark.OffHook48);
                        imageCache[p_szName].Add("CallWindow.State.OnHook", Dark.OnHook48);
                        imageCache[p_szName].Add("CallWindow.State.Conversation", Dark.Conversation48);
                        imageCache[p_szName].Add("CallWindow.State.Warning", Dark.Exclamation48);
                        imageCache[p_szName].Add("CallWindow.State.Initial", Dark.ThreeDots48);
                        imageCache[p_szName].Add("CallWindow.State.Ring", Dark.Flash48);
                        imageCache[p_szName].Add("CallWindow.State.Chain", Dark.Chain48);
                        imageCache[p_szName].Add("CallWindow.State.Search", Dark.Search48);
                        imageCache[p_szName].Add("CallWindow.State.Pause", Dark.Pause48);
                        // As in the other sections, Toast.Info reads Dark.Info64, the same member
                        // stored under CallWindow.Information.
                        imageCache[p_szName].Add("Toast.Info", Dark.Info64);
                        imageCache[p_szName].Add("Toast.Answer", Dark.ToastAnswer48);
                        imageCache[p_szName].Add("StatusBar.AbcaConnected", Dark.AbcAConnected22);
                        imageCache[p_szName].Add("StatusBar.AbcaDisconnected", Dark.AbcADisconnected22);
                        imageCache[p_szName].Add("StatusBar.AutoAnswerDisabled", Dark.AutoAnswerDisabled22);
                        imageCache[p_szName].Add("StatusBar.AutoAnswer", Dark.AutoAnswer22);
                        imageCache[p_szName].Add("StatusBar.AutoTransferDisabled", Dark.AutoTransferDisabled22);
                        imageCache[p_szName].Add("StatusBar.AutoTransfer", Dark.AutoTransfer22);
                        imageCache[p_szName].Add("StatusBar.GuideModeActive", Dark.GuideModeActive22);
                        imageCache[p_szName].Add("StatusBar.GuideMode", Dark.GuideMode22);
                        // The Dark members are HeadPhonesDisabled22 and HeadPhones22, and further
                        // down MicroPhoneMute22 and MicroPhone22, with a capital P that the Light
                        // members lack; the keys StatusBar.HeadPhones and StatusBar.Mic are
                        // spelled the same in every section.
                        imageCache[p_szName].Add("StatusBar.HeadPhonesDisabled", Dark.HeadPhonesDisabled22);
                        imageCache[p_szName].Add("StatusBar.HeadPhones", Dark.HeadPhones22);
                        imageCache[p_szName].Add("StatusBar.KeyboardBRAVOTEC", Dark.KeyboardBravotec22);
                        imageCache[p_szName].Add("StatusBar.KeyboardStd", Dark.KeyboardStandard22);
                        imageCache[p_szName].Add("StatusBar.MessageActive", Dark.MessageActive22);
                        imageCache[p_szName].Add("StatusBar.Message", Dark.Message22);
                        imageCache[p_szName].Add("StatusBar.MicMute", Dark.MicroPhoneMute22);
                        imageCache[p_szName].Add("StatusBar.Mic", Dark.MicroPhone22);
                        imageCache[p_szName].Add("StatusBar.ModeDay", Dark.ModeDay22);
                        imageCache[p_szName].Add("StatusBar.ModeFwd1", Dark.ModeForward1_22);
                        imageCache[p_szName].Add("StatusBar.ModeFwd2", Dark.ModeForward2_22);
                        imageCache[p_szName].Add("StatusBar.ModeNight", Dark.ModeNight22);
                        imageCache[p_szName].Add("StatusBar.ServiceModeActive", Dark.ServiceModeActive22);
                        imageCache[p_szName].Add("StatusBar.ServiceMode", Dark.ServiceMode22);
                        imageCache[p_szName].Add("StatusBar.SpeakerMuted", Dark.SpeakerMuted22);
                        imageCache[p_szName].Add("StatusBar.Speaker", Dark.Speaker22);
                        imageCache[p_szName].Add("StatusBar.Pause", Dark.Pause22);
                        imageCache[p_szName].Add("StatusBar.Play", Dark.Play22);
                        imageCache[p_szName].Add("StatusBar.Stop", Dark.Stop22);
                        // Dark names its volume levels Volume1_22 to Volume6_22, with an
                        // underscore before the trailing number, and maps them to the same Volume1
                        // to Volume6 keys.
                        imageCache[p_szName].Add("StatusBar.Volume1", Dark.Volume1_22);
                        imageCache[p_szName].Add("StatusBar.Volume2", Dark.Volume2_22);
                        imageCache[p_szName].Add("StatusBar.Volume3", Dark.Volume3_22);
                        imageCache[p_szName].Add("StatusBar.Volume4", Dark.Volume4_22);
                        imageCache[p_szName].Add("StatusBar.Volume5", Dark.Volume5_22);
                        imageCache[p_szName].Add("StatusBar.Volume6", Dark.Volume6_22);
                        imageCache[p_szName].Add("StatusBar.VolumeDown", Dark.VolumeDown22);
                        imageCache[p_szName].Add("StatusBar.VolumeUp", Dark.VolumeUp22);
                        imageCache[p_szName].Add("StatusBar.TrunkReservationActive", Dark.TrunkReservationActive22);
                        imageCache[p_szName].Add("StatusBar.TrunkReservation", Dark.TrunkReservation22);
                        // The method returns nothing; its only effect is the new entry it adds to
                        // imageCache, which holds the filled map under the name that was passed
                        // in.
                        break;
                }
            }
        }
    }
}
