using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Operator.UnifiedDirectory.LDAP.Graphics;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.UnifiedDirectory.LDAP.Dialogs
{
    /// <summary>
    /// A form for choosing the base DN: the server's naming contexts and, node by node, the organisation tree
    /// below them (entries of the configured object class left out).
    /// </summary>
    public class LdapSettingsDnSetupDialog : Form
    {
        #region Private Members

        /// <summary>
        /// Image of the server node; the RDN types below follow it in the image list.
        /// </summary>
        private const int ImageRoot = 0;

        /// <summary>
        /// RDN attribute types with an image of their own, in image list order after the root.
        /// </summary>
        private static readonly string[] RdnTypes = { "dc", "ou", "o", "c", "l", "st", "cn" };

        /// <summary>
        /// Tree nodes by DN (lower case, without spaces, as the entry wrapper names them).
        /// </summary>
        private readonly Dictionary<string, TreeNode> _nodes = new Dictionary<string, TreeNode>();

        private LdapSettings _settings;
        private LdapHelper _ldapHelper;

        private TreeView treeDn;
        private ImageList imagesDn;
        private Label lblBaseDn;
        private TextBox textBaseDn;
        private Button buttonConnect;
        private Button buttonCancel;
        private Button buttonOk;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="settingsResources">The resources holding the dialog texts.</param>
        public LdapSettingsDnSetupDialog(ref ComponentResourceManager settingsResources)
        {
            InitializeComponent();
            Text = settingsResources.GetString("SetBaseDnDlg.Text");
            lblBaseDn.Text = settingsResources.GetString("BaseDNLabel.Text");
            buttonConnect.Text = settingsResources.GetString("ButtonConnect.Text");
            buttonCancel.Text = settingsResources.GetString("ButtonCancel.Text");
            buttonOk.Text = settingsResources.GetString("ButtonOK.Text");
            var activeProfile = ColorProfile.ActiveProfile;
            ColorProfile.ApplyProfile(this, ref activeProfile);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Sets the settings holding the server to browse and the current base DN.
        /// </summary>
        public LdapSettings Settings
        {
            set { _settings = value; }
        }

        /// <summary>
        /// Gets the chosen distinguished name.
        /// </summary>
        public string DistinguishedName => textBaseDn.Text.Trim();

        #endregion

        #region Public Methods

        /// <summary>
        /// Shows the current base DN and, once the dialog has its window, connects to the server to fetch its naming
        /// contexts (the tree is filled on the window's thread, so it paints).
        /// </summary>
        public void Init()
        {
            textBaseDn.Text = _settings.LdapBaseDn;
            _ldapHelper = new LdapHelper(_settings, LdapUserSettings.CreateDefaultSettings());
            _ldapHelper.OnBoundToServer += (sender, e) => _ldapHelper.FetchLdapBase(true);
            _ldapHelper.OnLdapGetNamingContextsComplete += OnNamingContexts;
            // Children come as partial results and with the completed search.
            _ldapHelper.OnLdapSearchPartialResults += OnOrganisationEntries;
            _ldapHelper.OnLdapSearchOrganisationComplete += OnOrganisationEntries;
            Load += (sender, e) => Connect();
        }

        #endregion

        #region Private Methods

        private void Connect()
        {
            treeDn.Nodes.Clear();
            _nodes.Clear();
            _ldapHelper.BindToServerAsync(true);
        }

        private void RunOnUi(Action action)
        {
            if (InvokeRequired) BeginInvoke(action);
            else action();
        }

        private void OnNamingContexts(object sender, string[] namingContexts)
        {
            RunOnUi(() =>
            {
                var root = new TreeNode(LdapPlugin.GetPrimaryHost(_settings.LdapServer), ImageRoot, ImageRoot);
                treeDn.Nodes.Add(root);
                foreach (var dn in namingContexts) root.Nodes.Add(CreateNode(dn, dn));
                root.Expand();
            });
        }

        private void OnOrganisationEntries(object sender, List<SearchResultEntryWrapper> entries)
        {
            if (entries == null) return;
            RunOnUi(() =>
            {
                foreach (var entry in entries)
                {
                    // The parent is the DN less its first RDN (DNs with escaped commas are not supported).
                    var comma = entry.Name.IndexOf(',');
                    if (comma < 0 || !_nodes.TryGetValue(entry.Name.Substring(comma + 1), out var parent) || _nodes.ContainsKey(entry.Name)) continue;
                    parent.Nodes.Add(CreateNode(entry.DistinguishedName, entry.FriendlyName));
                }
            });
        }

        private TreeNode CreateNode(string dn, string text)
        {
            var image = Array.IndexOf(RdnTypes, dn.Split('=')[0].Trim().ToLowerInvariant()) + 1;
            if (image == 0) image = RdnTypes.Length;
            var node = new TreeNode(text, image, image) { Tag = dn };
            // A node without a tag stands in for the children until the node is expanded.
            node.Nodes.Add(new TreeNode());
            _nodes[dn.ToLower().Trim().Replace(" ", string.Empty)] = node;
            return node;
        }

        private void treeDn_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (!(e.Node.Tag is string dn) || e.Node.Nodes.Count != 1 || e.Node.Nodes[0].Tag != null) return;
            e.Node.Nodes.Clear();
            _ldapHelper.BeginGetEntriesForOrganisationTree(dn, _settings.TimeLimit, _settings.SizeLimit);
        }

        private void treeDn_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Tag is string dn) textBaseDn.Text = dn;
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            Connect();
        }

        private void InitializeComponent()
        {
            treeDn = new TreeView();
            imagesDn = new ImageList();
            lblBaseDn = new Label();
            textBaseDn = new TextBox();
            buttonConnect = new Button();
            buttonCancel = new Button();
            buttonOk = new Button();
            SuspendLayout();
            //
            // imagesDn
            //
            imagesDn.ColorDepth = ColorDepth.Depth32Bit;
            imagesDn.ImageSize = new Size(16, 16);
            imagesDn.Images.AddRange(new Image[] { Images.Root_16x16, Images.dc_16x16, Images.ou_16x16, Images.o_16x16, Images.c_16x16, Images.l_16x16, Images.st_16x16, Images.cn_16x16 });
            //
            // treeDn
            //
            treeDn.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            treeDn.HideSelection = false;
            treeDn.ImageList = imagesDn;
            treeDn.Location = new Point(12, 12);
            treeDn.Name = "treeDn";
            treeDn.Size = new Size(460, 300);
            treeDn.TabIndex = 0;
            treeDn.BeforeExpand += treeDn_BeforeExpand;
            treeDn.AfterSelect += treeDn_AfterSelect;
            //
            // lblBaseDn
            //
            lblBaseDn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblBaseDn.AutoSize = true;
            lblBaseDn.Location = new Point(12, 325);
            lblBaseDn.Name = "lblBaseDn";
            lblBaseDn.Text = "Base DN";
            //
            // textBaseDn
            //
            textBaseDn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBaseDn.Location = new Point(90, 322);
            textBaseDn.Name = "textBaseDn";
            textBaseDn.Size = new Size(382, 20);
            textBaseDn.TabIndex = 1;
            //
            // buttonConnect
            //
            buttonConnect.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonConnect.FlatStyle = FlatStyle.Flat;
            buttonConnect.Location = new Point(12, 355);
            buttonConnect.Name = "buttonConnect";
            buttonConnect.Size = new Size(90, 23);
            buttonConnect.TabIndex = 2;
            buttonConnect.Text = "Connect";
            buttonConnect.Click += buttonConnect_Click;
            //
            // buttonCancel
            //
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.FlatStyle = FlatStyle.Flat;
            buttonCancel.Location = new Point(326, 355);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(71, 23);
            buttonCancel.TabIndex = 4;
            buttonCancel.Text = "Cancel";
            //
            // buttonOk
            //
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.FlatStyle = FlatStyle.Flat;
            buttonOk.Location = new Point(401, 355);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(71, 23);
            buttonOk.TabIndex = 3;
            buttonOk.Text = "OK";
            //
            // LdapSettingsDnSetupDialog
            //
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ClientSize = new Size(484, 390);
            Controls.Add(treeDn);
            Controls.Add(lblBaseDn);
            Controls.Add(textBaseDn);
            Controls.Add(buttonConnect);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOk);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MinimizeBox = false;
            MaximizeBox = false;
            Name = "LdapSettingsDnSetupDialog";
            ShowInTaskbar = false;
            Text = "Base DN";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
