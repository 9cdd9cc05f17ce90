/*
 * Plain data holders for the operator's features and plugins. FeatureControl is a control tagged
 * with the kind of feature it shows. Each feature set pairs one specific handler with the shared
 * base handler and the feature interface. PluginBase holds the state flags for one plugin, plus
 * computed properties that derive its status and kind from those flags and from the plugin's
 * Feature value. No code here loads or changes these objects.
 */
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.Interfaces;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Branevo.Operator
{
    //////////////////////////////////////////////////////////////////////////////////////////
    #region Access to Operator features controls
    public class FeatureControl : Control
    {
        /// <summary>
        /// Stays NoFeature until the owner assigns a feature type.
        /// </summary>
        public LoadedFeatures FeatureType = LoadedFeatures.NoFeature;
    }
    #endregion

    //////////////////////////////////////////////////////////////////////////////////////////
    #region Feature Set Definitions

    /// <summary>
    /// Holds a shared set od Features
    /// </summary>
    public abstract class FeatureSetBase
    {
        /// <summary>
        /// Either argument may be null; the parameterless constructors of subclasses pass null for
        /// all of them.
        /// </summary>
        public FeatureSetBase(IEldaNixBase baseHandler, IOperatorFeature featureSet)
        {
            this.BaseHandler = baseHandler;
            this.OperatorFeatureSet = featureSet;
        }
        public IEldaNixBase BaseHandler = null;
        public IOperatorFeature OperatorFeatureSet = null;
        // A set is only kept once its handler has initialized, so it starts enabled and active.
        public bool Enabled = true;
        public bool IsActive = true;
    }

    public class CallhandlingSet : FeatureSetBase
    {
        /// <summary>
        /// Chains to the full constructor with nulls, so all three handler references start empty.
        /// </summary>
        public CallhandlingSet()
            : this(null, null, null)
        {

        }

        public ICallhandler CallHandler = null;

        public CallhandlingSet(ICallhandler callHandler, IEldaNixBase baseHandler, IOperatorFeature featureSet)
            : base(baseHandler, featureSet)
        {
            this.CallHandler = callHandler;
        }
    }

    public class TellusPAMSet : FeatureSetBase
    {
        /// <summary>
        /// Same pattern as CallhandlingSet, but holds an ITellusPAM handler.
        /// </summary>
        public TellusPAMSet()
            : this(null, null, null)
        {

        }

        public ITellusPAM PamHandler = null;

        public TellusPAMSet(ITellusPAM pamHandler, IEldaNixBase baseHandler, IOperatorFeature featureSet)
            : base(baseHandler, featureSet)
        {
            this.PamHandler = pamHandler;
        }
    }

    #endregion

    //////////////////////////////////////////////////////////////////////////////////////////
    #region Internal data used to controll features
    public class PluginBase
    {
        public PluginBase(IEldaNixBase baseHandler, IEldaNixPluginBase plugin)
        {
            this.BaseHandler = baseHandler;
            this.Plugin = plugin;
        }
        public IEldaNixBase BaseHandler = null;
        public IEldaNixPluginBase Plugin = null;
        public bool Disabled = false;
        public bool UnInstalled = false;
        /// <summary>
        /// Internal, so only code in this assembly can set it.
        /// </summary>
        internal bool waitingForLicense = false;
        public bool IsLoaded = false;
        public bool HasFormRunning = false;
        public bool IsSettingsOnViewDisabled = true;

        /// <summary>
        /// A loaded plugin that is disabled or uninstalled is still Running but not Active.
        /// </summary>
        public bool Active => IsLoaded && !Disabled && !UnInstalled;
        public bool Running => IsLoaded;
        /// <summary>
        /// Matches on either the ITellusPAM interface or a PAM feature value. This and the other
        /// kind checks are false when Plugin is null, because the lifted comparison with null is
        /// false.
        /// </summary>
        public bool IsPAM => Plugin is ITellusPAM || Plugin?.Feature == LoadedFeatures.PAM;
        public bool IsStatusControl => Plugin?.Feature == LoadedFeatures.StatusControl;
        public bool IsSidebarPlugin => Plugin?.Feature == LoadedFeatures.SidebarControl;
        public bool IsSecondarySearch => Plugin?.Feature == LoadedFeatures.SecondaryDirectory;
        public bool IsChatPlugin => Plugin?.Feature == LoadedFeatures.ChatBox;
        public bool IsSearchAdapter => Plugin?.Feature == LoadedFeatures.SearchAdapter;
        /// <summary>
        /// A new PluginMetadata is built on every read; its EntryPoint is null when Plugin is null.
        /// </summary>
        public PluginMetadata Metadata => new PluginMetadata(Plugin);
    }

    /// <summary>What is known of a plugin's assembly: its entry point is the plugin type's full name.</summary>
    public class PluginMetadata
    {
        public PluginMetadata(IEldaNixPluginBase plugin)
        {
            EntryPoint = plugin?.GetType().FullName;
        }
        public string EntryPoint { get; }
    }
    #endregion
}
