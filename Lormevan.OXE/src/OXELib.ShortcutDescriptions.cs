/*
 * Gives each of the user's keyboard shortcuts a localized description, and can reset the shortcut
 * list to a minimal default. UpdateShortcutDescriptions walks userSettings.KeyboardShortCuts,
 * matches each entry's CallbackID against a fixed set of identifier strings, and overwrites that
 * entry's Description with text looked up in defaultResources. The twelve function-key cases also
 * read fButtonToolBar, so a key whose toolbar button has its own caption is described as the key
 * name plus that caption. ResetShortcuts works on the same list: it clears it and, only when
 * bravotecKeyboard is set, adds a single Return-key entry whose ID is one the description switch
 * recognizes, so a later description pass labels it.
 */
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;
using System.Windows.Forms;

namespace Lormevan.OXE
{
    public partial class OXELib : IOperatorFeature, ICallhandler, IPresenceProvider, ISearchableDirectory
    {
        /// <summary>
        /// Rewrites descriptions in place and never adds, removes or reorders entries. An entry
        /// whose CallbackID matches no case keeps the Description it already had. If several
        /// entries share an ID, each of them gets the same text. The function-key descriptions
        /// depend on the toolbar's current captions, so they are only as fresh as the toolbar was
        /// when this ran.
        /// </summary>
        private void UpdateShortcutDescriptions()
        {
            // Count is read again on every pass, but the body only assigns Description, so the
            // bound stays fixed during the loop. An empty list skips the loop entirely.
            for ( int i = 0; i < this.userSettings.KeyboardShortCuts.Count; i++ )
            {
                // The switch reads the ID from this local, while each case writes back through the
                // list indexer at the same position i.
                ShortcutAction shortcutAction = this.userSettings.KeyboardShortCuts[ i ];

                // A C# string switch compares exact, case-sensitive ordinal values, so an ID that
                // differs only in letter case matches nothing. A null CallbackID falls through
                // every case, and since there is no default branch the entry is left unchanged.
                switch ( shortcutAction.CallbackID )
                {
                    // Each plain case maps one callback ID to one resource key, and the looked-up
                    // text replaces whatever Description the entry held before.
                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21000":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.ClearInputID");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aaa":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.MakeAnswerTransferCall");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aaj":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.IntrudeCall");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21baa":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.CallByName");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21caa":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.Redial");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aab":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.ClearCall");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aac":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.AlternateCall");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aad":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.CancelCall");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aae":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.AssociateCall");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aal":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.VoicemailCall");
                        break;
                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aam":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.AnswerCampedCall");
                        break;
                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aan":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.AlternateCall");
                        break;
                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aaf":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.CallBackCall");
                        break;
                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aag":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.RecordCall");
                        break;
                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aah":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.BwdOverrideCall");
                        break;
                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aai":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.FwdOverrideCall");
                        break;
                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aak":
                        this.userSettings.KeyboardShortCuts[
                            i ].Description = this.defaultResources.GetString( "OXE.RingExtension" );
                        break;
                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21abb":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.SwapToQueues");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21abc":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.SwapToRecent");
                        break;

                    // The PhoneKB_* cases take their text straight from resources, unlike the
                    // function-key cases further down, which also consult the toolbar.
                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs1":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.PhoneKB_S1");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs2":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.PhoneKB_S2");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs3":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.PhoneKB_S3");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs4":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.PhoneKB_S4");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs5":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.PhoneKB_S5");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs6":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.PhoneKB_S6");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zsl":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.PhoneKB_SLeft");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zsr":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.PhoneKB_SRight");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf1":
                        // Function-key pattern, worked for F1. If fButtonToolBar is non-null, has
                        // at least one item, and Items[0].Text is "Transfer", the Description
                        // becomes the OXE.Key.F1 text, then " - ", then "Transfer". If the toolbar
                        // is null or empty, or the caption is exactly "F1", only the OXE.Key.F1
                        // text is used. The && chain short-circuits, so the null check guards
                        // Items and the Count check guards the index. The comparison is
                        // case-sensitive, so a caption of "f1" still counts as a custom caption.
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.fButtonToolBar != null && this.fButtonToolBar.Items.Count > 0 && this.fButtonToolBar.Items[ 0 ].Text != "F1" ? string.Format( "{0} - {1}", this.defaultResources.GetString( "OXE.Key.F1" ), this.fButtonToolBar.Items[ 0 ].Text ) : this.defaultResources.GetString( "OXE.Key.F1" );
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf2":
                        // Same pattern as F1. Key Fn reads toolbar item n-1 and needs Count > n-1,
                        // so F2 uses Items[1] and needs at least two items.
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.fButtonToolBar != null && this.fButtonToolBar.Items.Count > 1 && this.fButtonToolBar.Items[ 1 ].Text != "F2" ? string.Format( "{0} - {1}", this.defaultResources.GetString( "OXE.Key.F2" ), this.fButtonToolBar.Items[ 1 ].Text ) : this.defaultResources.GetString( "OXE.Key.F2" );
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf3":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.fButtonToolBar != null && this.fButtonToolBar.Items.Count > 2 && this.fButtonToolBar.Items[ 2 ].Text != "F3" ? string.Format( "{0} - {1}", this.defaultResources.GetString( "OXE.Key.F3" ), this.fButtonToolBar.Items[ 2 ].Text ) : this.defaultResources.GetString( "OXE.Key.F3" );
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf4":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.fButtonToolBar != null && this.fButtonToolBar.Items.Count > 3 && this.fButtonToolBar.Items[ 3 ].Text != "F4" ? string.Format( "{0} - {1}", this.defaultResources.GetString( "OXE.Key.F4" ), this.fButtonToolBar.Items[ 3 ].Text ) : this.defaultResources.GetString( "OXE.Key.F4" );
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf5":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.fButtonToolBar != null && this.fButtonToolBar.Items.Count > 4 && this.fButtonToolBar.Items[ 4 ].Text != "F5" ? string.Format( "{0} - {1}", this.defaultResources.GetString( "OXE.Key.F5" ), this.fButtonToolBar.Items[ 4 ].Text ) : this.defaultResources.GetString( "OXE.Key.F5" );
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf6":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.fButtonToolBar != null && this.fButtonToolBar.Items.Count > 5 && this.fButtonToolBar.Items[ 5 ].Text != "F6" ? string.Format( "{0} - {1}", this.defaultResources.GetString( "OXE.Key.F6" ), this.fButtonToolBar.Items[ 5 ].Text ) : this.defaultResources.GetString( "OXE.Key.F6" );
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf7":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.fButtonToolBar != null && this.fButtonToolBar.Items.Count > 6 && this.fButtonToolBar.Items[ 6 ].Text != "F7" ? string.Format( "{0} - {1}", this.defaultResources.GetString( "OXE.Key.F7" ), this.fButtonToolBar.Items[ 6 ].Text ) : this.defaultResources.GetString( "OXE.Key.F7" );
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf8":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.fButtonToolBar != null && this.fButtonToolBar.Items.Count > 7 && this.fButtonToolBar.Items[ 7 ].Text != "F8" ? string.Format( "{0} - {1}", this.defaultResources.GetString( "OXE.Key.F8" ), this.fButtonToolBar.Items[ 7 ].Text ) : this.defaultResources.GetString( "OXE.Key.F8" );
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf9":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.fButtonToolBar != null && this.fButtonToolBar.Items.Count > 8 && this.fButtonToolBar.Items[ 8 ].Text != "F9" ? string.Format( "{0} - {1}", this.defaultResources.GetString( "OXE.Key.F9" ), this.fButtonToolBar.Items[ 8 ].Text ) : this.defaultResources.GetString( "OXE.Key.F9" );
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zfa":
                        // F10 reads Items[9] and is compared against the literal "F10". A toolbar
                        // with exactly nine items therefore falls back to the plain key name here.
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.fButtonToolBar != null && this.fButtonToolBar.Items.Count > 9 && this.fButtonToolBar.Items[ 9 ].Text != "F10" ? string.Format( "{0} - {1}", this.defaultResources.GetString( "OXE.Key.F10" ), this.fButtonToolBar.Items[ 9 ].Text ) : this.defaultResources.GetString( "OXE.Key.F10" );
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zfb":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.fButtonToolBar != null && this.fButtonToolBar.Items.Count > 10 && this.fButtonToolBar.Items[ 10 ].Text != "F11" ? string.Format( "{0} - {1}", this.defaultResources.GetString( "OXE.Key.F11" ), this.fButtonToolBar.Items[ 10 ].Text ) : this.defaultResources.GetString( "OXE.Key.F11" );
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zfc":
                        // F12 is the last function-key case. It reads Items[11], so the custom
                        // caption is used only when the toolbar has at least twelve items.
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.fButtonToolBar != null && this.fButtonToolBar.Items.Count > 11 && this.fButtonToolBar.Items[ 11 ].Text != "F12" ? string.Format( "{0} - {1}", this.defaultResources.GetString( "OXE.Key.F12" ), this.fButtonToolBar.Items[ 11 ].Text ) : this.defaultResources.GetString( "OXE.Key.F12" );
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zha":
                        // ResetShortcuts binds the Return key to this same ID. Running this method
                        // after a reset therefore gives that entry the OXE.TelHash text.
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.TelHash");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa22aaa":
                        // The IDs from here on form a second group with their own resource keys.
                        // They are resolved the same way as the plain cases above, with no toolbar
                        // lookup.
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.Mute");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa22aab":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.VolumeUp");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa22aac":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.VolumeDown");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa22aad":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.GuideMode");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa22aae":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.ServiceMode");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa22aaf":
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("OXE.DirectoryLookup");
                        break;

                    case "a0d7dd18-1d82-4760-b81e-cc0a2fa22aag":
                        // This is the only case whose resource key lies outside the OXE. prefix.
                        // It uses the same defaultResources lookup, so the key must exist in that
                        // resource set for a description to come back.
                        this.userSettings.KeyboardShortCuts[ i ].Description = this.defaultResources.GetString("Abca.T_KF_KEY_FUNCT.E_KF_HANDS_FREE");
                        break;
                }
            }
        }

        /// <summary>
        /// Empties the shortcut list. When bravotecKeyboard is set, the list then holds exactly one
        /// entry: the Return key bound to the callback that the description switch labels
        /// OXE.TelHash.
        /// </summary>
        private void ResetShortcuts() 
        {
            // Clearing happens before the flag check, so every existing binding is dropped in both
            // branches. Without the flag, the method leaves the list empty.
            this.userSettings.KeyboardShortCuts.Clear();

            if ( !this.bravotecKeyboard )
            {
                return;
            }

            // The entry is built with fixed constructor arguments, including two empty strings. To
            // get a localized label for it, call UpdateShortcutDescriptions afterwards, which
            // matches this ID in its switch.
            this.userSettings.KeyboardShortCuts.Add( new ShortcutAction( Keys.Return, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zha", true, string.Empty, string.Empty, false ) );
        }
    }
}
