/*
 * Names the voicemail system by steps of one hundred.
 */
namespace EldaNix.Types.Enums
{
    public enum VoicemailTypes 
    {
        PregoTone = 100,
        VIP2000 = 200,
        Icepeak = 300,
        Flexi = 400
    }
}
