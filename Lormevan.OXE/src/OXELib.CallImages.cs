/*
 * Turns call-handling messages and device types into call-window images, each looked up through
 * FindImage with the caller's style. GetDeviceImage chooses an external or internal icon by device
 * type, and only the external icon depends on the ccEnabled flag. GetChainCallImage gives an icon
 * only for chained calls. GetCallImage handles failed events by their cause. For other messages it
 * combines a shape from ClassifyCallShape with a colour from GetStatusColor. Null from these
 * methods means no image is shown.
 */
using Lormevan.OXE.Culture;
using DevComponents.DotNetBar;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Extensions;
using EldaNix.Operator.UnifiedDirectory;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace Lormevan.OXE
{
    public partial class OXELib : IPresenceProvider, IEldaNixBase, ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
    {
        /// <summary>
        /// Groups device types into three outcomes. Trunk, network and public-line types get an
        /// external image. The "not defined" types prefer the caller's defaultImage. Every other
        /// value, listed or not, gets the internal image.
        /// </summary>
        private Image GetDeviceImage(Abca.Abca.T_DT_DEV_TYPE deviceType, Image defaultImage, string style)
        {
            // Copied once so that both arms of the external branch test the same value.
            bool officeCoded = ccEnabled;

            switch (deviceType)
            {
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_ANALOG_TRUNK:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_ISDN_T0_TRUNK:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_ISDN_T2_TRUNK:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_TRUNK_GROUP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_PCM_CHN:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_EXT_PUB_PULSE:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_EXT_PUB_DTMF:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_EXT_PUB_ISDN:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NETWORK:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_PCMM1:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_PCMM2:
                    // Example: E_DT_ISDN_T2_TRUNK with ccEnabled true resolves
                    // "CallWindow.ExternalOtcs" and with it false resolves "CallWindow.External".
                    return officeCoded ? FindImage("CallWindow.ExternalOtcs", style) : FindImage("CallWindow.External", style);

                case Abca.Abca.T_DT_DEV_TYPE.E_DT_HUNT_GRP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_ACD_GRP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_PICKUP_GRP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_V24_DEV:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_ANALOGUE:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_ANALOGUE_LED:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VVLE:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VLE:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_LE_1:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_LE_2:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR1_1:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR1_2:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR2_1:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR2_2:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VVLE_3G:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VVLE_3G_TSC:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VVLE_3G_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VLE_3G:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VLE_3G_TSC:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VLE_3G_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_LE_3G:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_LE_3G_TSC:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_LE_3G_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR2_3G:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR2_3G_TSC:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR2_3G_IP:

                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_HE:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_SBC_1:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_SBC_2:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_SBC_4:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_FBC:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_MODEM:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_VT100:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_FAX_G3:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_FAX_G4:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_ISDN:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_OPUS_S901:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_OPUS_S902:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_OPUS_S903:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_OPUS_S904:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_OPUS_S905:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_OPUS_4001:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_TELIC_T160:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_TELIC_T161:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_TELIC_T168:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_TELIC_T169:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR2_2_OPER:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_TELIC_TNA:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_DECT:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_PI_ACDV2:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_PAC:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_CLICK_PHONE:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_REMOTE_EXTENSION:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_A_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_B_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_C_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_D_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_A:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_B:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_C:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_D:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_MIPT_300:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_SIP_EXTENSION:
                    // This list returns the same image as the default arm, so adding or removing a
                    // type here changes nothing unless the default arm changes.
                    return FindImage("CallWindow.Internal", style);

                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOT_DEFINED:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOT_DEFINED_1:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOT_DEFINED_2:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOT_DEFINED_3:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOT_DEFINED_4:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOT_DEFINED_5:
                    // A null defaultImage falls back to the internal image, so this branch returns
                    // null only if FindImage does.
                    return defaultImage ?? FindImage("CallWindow.Internal", style);
                default:
                    return FindImage("CallWindow.Internal", style);
            }
        }

        /// <summary>
        /// Returns null for every call characteristic except E_CCH_TR_CHAINED_CALL. The listed
        /// cases only break, which has the same effect as an unlisted value, so callers must accept
        /// null.
        /// </summary>
        private Image GetChainCallImage(Abca.Abca.T_CC_CHAR callChar, string style)
        {
            // Stays null unless the chained case assigns it.
            Image t = null;

            switch (callChar)
            {
                case Abca.Abca.T_CC_CHAR.E_CCH_NOT_DEFINED:
                case Abca.Abca.T_CC_CHAR.E_CCH_EX_ENQUIRY:
                case Abca.Abca.T_CC_CHAR.E_CCH_EX_FORWARDED:
                case Abca.Abca.T_CC_CHAR.E_CCH_EX_FORWD_TO_OPER:
                case Abca.Abca.T_CC_CHAR.E_CCH_EX_NO_PRIVILAGE:
                case Abca.Abca.T_CC_CHAR.E_CCH_EX_PRIVATE_EXT:
                case Abca.Abca.T_CC_CHAR.E_CCH_TR_PARKED_CALL:
                case Abca.Abca.T_CC_CHAR.E_CCH_TR_PICK_FR_HOLD:
                case Abca.Abca.T_CC_CHAR.E_CCH_TR_RINGBACK_CALL:
                case Abca.Abca.T_CC_CHAR.E_CCH_TR_TRANSF_NO_INTRO:
                case Abca.Abca.T_CC_CHAR.E_CCH_TR_TRANSF_W_INTRO: break;
                case Abca.Abca.T_CC_CHAR.E_CCH_TR_CHAINED_CALL:
                    t = FindImage("CallWindow.State.Chain", style); break;
            }

            return t;
        }

        /// <summary>
        /// Picks the image family for a non-failed message, and the order of the checks decides
        /// precedence. A hold event wins over any redirection data. First-redirection data wins
        /// over last-redirection data. Only then does the message id decide.
        /// </summary>
        private ConnectionState ClassifyCallShape(ref Abca.Abca.AbcaCallHandlingMessage message, string style)
        {
            // Checked first so that a held call shows the square family even when it carries
            // redirection names or numbers.
            if (message.MessageId == Abca.Abca.TABCA_MESSAGES.M_CALL_ONHOLD_EVT)
                return ConnectionState.Hold;

            // Either the name or the number is enough. Example: FirstRedirNumber set and
            // LastRedirName also set gives IsRedircted, because this test runs first.
            if(!string.IsNullOrEmpty(message.FirstRedirName) || !string.IsNullOrEmpty(message.FirstRedirNumber))
                return ConnectionState.IsRedircted;
            if(!string.IsNullOrEmpty(message.LastRedirName) || !string.IsNullOrEmpty(message.LastRedirNumber))
                return ConnectionState.IsLastRedirected;
            
            switch (message.MessageId)
            {                
                // A reservation whose device status is E_DS_EXCUSE is treated as last-redirected
                // even without redirection fields. GetStatusColor maps that status to
                // IsWaitingCall, so GetCallImage resolves "CallWindow.Shape.RightYellow".
                case Abca.Abca.TABCA_MESSAGES.M_CALL_RESERV_EVT:    return message.DeviceStatus == Abca.Abca.T_DS_STATUS.E_DS_EXCUSE ? ConnectionState.IsLastRedirected : ConnectionState.IsNormal;
                case Abca.Abca.TABCA_MESSAGES.M_CALL_FAILED_EVT:    return ConnectionState.IsFailed;
                case Abca.Abca.TABCA_MESSAGES.M_CALL_DELIVD_EVT:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_RECVD_EVT:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_ESTAB_EVT:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_CLEARED_EVT:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_RETRIEV_EVT:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_TRANSFER_EVT:
                case (Abca.Abca.TABCA_MESSAGES)84:
                case (Abca.Abca.TABCA_MESSAGES)85:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_RECORD_EVT:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_CAMP_ON_EVT:  return ConnectionState.IsNormal;

                // Any message id not listed falls here. GetCallImage turns IsCleared into a null
                // image, so such events remove the indicator.
                default: return ConnectionState.IsCleared;
            }
        }

        /// <summary>
        /// Maps a message to a presence colour. An intrusion call condition overrides the device
        /// status and gives the waiting colour. Otherwise the device status decides, and unlisted
        /// statuses count as busy.
        /// </summary>
        private PresenceMode GetStatusColor(ref Abca.Abca.AbcaCallHandlingMessage message)
        {
            if (message.CallCondition == Abca.Abca.T_CC_CONDIT.E_CC_INTRUSION)
                return PresenceMode.IsWaitingCall;

            // The arms below produce only IsBusy, IsTotalBusy, IsWaitingCall and IsFree.
            switch (message.DeviceStatus)
            {
                case Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_NO_CONV:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_INT:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_EXT:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_CONN_OPER:
                case Abca.Abca.T_DS_STATUS.E_DS_TG_PART_FREE:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_OPERATOR:
                case Abca.Abca.T_DS_STATUS.E_DS_SG_PART_FREE:
                case Abca.Abca.T_DS_STATUS.E_DS_ML_PART_FREE:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_CONV:
                    return PresenceMode.IsBusy;

                // Fully busy trunk, group and set states share IsTotalBusy, and with it the red
                // images, with the do-not-disturb and out-of-service states below.
                case Abca.Abca.T_DS_STATUS.E_DS_TG_TOT_BUSY:
                case Abca.Abca.T_DS_STATUS.E_DS_SG_TOT_BUSY:
                case Abca.Abca.T_DS_STATUS.E_DS_ML_TOT_BUSY:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_TOT_INT:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_TOT_EXT:
                    return PresenceMode.IsTotalBusy;


                // Do-not-disturb states are shown the same way as a fully busy device.
                case Abca.Abca.T_DS_STATUS.E_DS_SS_CONV_DND:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_RING_DND:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_DND:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_DND:
                    return PresenceMode.IsTotalBusy;

                // Out-of-service, unobtainable and unplugged sets also map to the red total-busy
                // colour.
                case Abca.Abca.T_DS_STATUS.E_DS_SS_HW_OOS:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_SW_OOS:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_UNOBT:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_UNPLUGGED:
                    return PresenceMode.IsTotalBusy;

                case Abca.Abca.T_DS_STATUS.E_DS_PI_NOTRF:
                    return PresenceMode.IsTotalBusy;

                // Ringing, excuse, DECT and waiting states give the yellow images.
                case Abca.Abca.T_DS_STATUS.E_DS_SS_EXT_RING:
                case Abca.Abca.T_DS_STATUS.E_DS_EXCUSE:
                case Abca.Abca.T_DS_STATUS.E_DS_DECT_RECH:
                case Abca.Abca.T_DS_STATUS.E_DS_ATTENTE:
                    return PresenceMode.IsWaitingCall;

                // Only these idle or free states give the green images.
                case Abca.Abca.T_DS_STATUS.E_DS_SS_IDLE:
                case Abca.Abca.T_DS_STATUS.E_DS_TL_TRUNK_FREE:
                case Abca.Abca.T_DS_STATUS.E_DS_TG_FREE:
                case Abca.Abca.T_DS_STATUS.E_DS_SG_FREE:
                case Abca.Abca.T_DS_STATUS.E_DS_ML_FREE:
                    return PresenceMode.IsFree;

                // Any status not listed, including future enum values, is treated as ordinary busy
                // (blue).
                default:
                    return PresenceMode.IsBusy;
            }
        }

        /// <summary>
        /// Chooses the status image for a call message. Failed events are resolved from their cause
        /// alone. Every other message gets a shape from ClassifyCallShape and a colour from
        /// GetStatusColor, and the pair picks an image key of the form shape plus colour.
        /// </summary>
        private Image GetCallImage(ref Abca.Abca.AbcaCallHandlingMessage message, string style)
        {
            if (message.MessageId == Abca.Abca.TABCA_MESSAGES.M_CALL_FAILED_EVT)
            {
                // The range check works on the numeric value of Cause, inclusive at both ends.
                // Example: a failure with E_C_CH_CALL_REJECTED resolves
                // "CallWindow.Shape.CircleRed", while a cause outside the range and the two named
                // values resolves "CallWindow.Shape.TriangleRed".
                if (((int)message.Cause >= 24 && (int)message.Cause <= 26)
                    || message.Cause == Abca.Abca.T_C_CAUSE.E_C_CH_INACCESS_STN
                    || message.Cause == Abca.Abca.T_C_CAUSE.E_C_CH_CALL_REJECTED)
                    return FindImage("CallWindow.Shape.CircleRed", style);

                return FindImage("CallWindow.Shape.TriangleRed", style);
            }
            else
            {
                // The shape and colour are computed independently and then crossed. Example:
                // M_CALL_ESTAB_EVT with no redirection data and device status E_DS_SS_IDLE gives
                // IsNormal and IsFree, which resolves "CallWindow.Shape.CircleGreen".
                var shape = ClassifyCallShape(ref message, style);
                var status = GetStatusColor(ref message);

                switch (shape)
                {
                    // A cleared connection has no indicator, whatever the colour.
                    case ConnectionState.IsCleared:
                        return null;

                    // Normal calls use the circle family: blue for busy, green for free, red for
                    // total busy, yellow for waiting.
                    case ConnectionState.IsNormal:
                        switch (status)
                        {
                            case PresenceMode.IsOther: return null;
                            case PresenceMode.IsBusy: return FindImage("CallWindow.Shape.CircleBlue", style);
                            case PresenceMode.IsFree: return FindImage("CallWindow.Shape.CircleGreen", style);
                            case PresenceMode.IsTotalBusy: return FindImage("CallWindow.Shape.CircleRed", style);
                            case PresenceMode.IsWaitingCall: return FindImage("CallWindow.Shape.CircleYellow", style);
                        }
                        break;

                    // Held calls use the same colour rules on the square family.
                    case ConnectionState.Hold:
                        switch (status)
                        {
                            case PresenceMode.IsOther: return null;
                            case PresenceMode.IsBusy: return FindImage("CallWindow.Shape.SquareBlue", style);
                            case PresenceMode.IsFree: return FindImage("CallWindow.Shape.SquareGreen", style);
                            case PresenceMode.IsTotalBusy: return FindImage("CallWindow.Shape.SquareRed", style);
                            case PresenceMode.IsWaitingCall: return FindImage("CallWindow.Shape.SquareYellow", style);
                        }
                        break;

                    case ConnectionState.IsRedircted:
                    // Intrusion shares the "Left" images with first-redirection calls.
                    case ConnectionState.IsIntrusion:
                        switch (status)
                        {
                            case PresenceMode.IsOther: return null;
                            case PresenceMode.IsBusy: return FindImage("CallWindow.Shape.LeftBlue", style);
                            case PresenceMode.IsFree: return FindImage("CallWindow.Shape.LeftGreen", style);
                            case PresenceMode.IsTotalBusy: return FindImage("CallWindow.Shape.LeftRed", style);
                            case PresenceMode.IsWaitingCall: return FindImage("CallWindow.Shape.LeftYellow", style);
                        }
                        break;

                    // Last-redirected calls, including reservations with E_DS_EXCUSE, use the
                    // "Right" family.
                    case ConnectionState.IsLastRedirected:
                        switch (status)
                        {
                            case PresenceMode.IsOther: return null;
                            case PresenceMode.IsBusy: return FindImage("CallWindow.Shape.RightBlue", style);
                            case PresenceMode.IsFree: return FindImage("CallWindow.Shape.RightGreen", style);
                            case PresenceMode.IsTotalBusy: return FindImage("CallWindow.Shape.RightRed", style);
                            case PresenceMode.IsWaitingCall: return FindImage("CallWindow.Shape.RightYellow", style);
                        }
                        break;

                    // Total busy gives the red triangle. Busy, waiting and free all collapse to
                    // the yellow triangle.
                    case ConnectionState.IsFailed:
                        switch (status)
                        {
                            case PresenceMode.IsOther: return null;
                            case PresenceMode.IsTotalBusy: return FindImage("CallWindow.Shape.TriangleRed", style);
                            case PresenceMode.IsBusy:
                            case PresenceMode.IsWaitingCall:
                            case PresenceMode.IsFree: return FindImage("CallWindow.Shape.TriangleYellow", style);
                        }
                        break;
                }
                // Reached when a shape's inner switch has no arm for the status, or the shape is
                // not listed above, so the caller gets no image.
                return null;
            }
        }
    }
}
