/*
 * Serializable description of a node: identity, index, type and state, host, settings text, four
 * dialling prefixes and two integer display options. FromDataRow fills it from a database row by
 * writing the protected fields directly; the parameterless constructor leaves numbers at 0 and
 * strings null until then. Strings go through DataHelper.SafeGetValueFromRow, while the five
 * integer columns are read with the row indexer and Convert.ToInt32.
 */
using System;
using System.Data;
using EldaNix.Common;
using EldaNix.SharedStructures.Utilities;

namespace EldaNix.SharedStructures.DataObjects
{
	[Serializable]
	public class NodeInfo
	{
		#region Members

		/// <summary>
		/// Fields are protected, so subclasses and FromDataRow can set them without going through
		/// the properties.
		/// </summary>
		protected long		_iD;
		protected int		_nodeIndex;
		protected int		_nodeType;
		protected int		_nodeState;
		protected string	_nodeName;
		protected string	_host;
		protected string	_settings;

		protected string	_pfxActivate;
		protected string	_pfxDeactivate;
		protected string	_pfxTrunkSeizure;
		protected string	_pfxInternational;
		protected int		_nameUpdate;
		protected int		_displayName;

		#endregion


		#region Constructors

		public NodeInfo()
		{
		}

		#endregion


		#region Methods

		/// <summary>
		/// The row must contain DisplayName, NameUpdate, NodeIndex, NodeState and NodeType with
		/// non-null values, since the indexer throws on a missing column and Convert.ToInt32 throws
		/// on DBNull.
		/// </summary>
		public static NodeInfo FromDataRow( DataRow row )
		{
			NodeInfo	ninfo	= new NodeInfo();
			// Falls back to the NodeID column when ID yields an empty string, so both column names
			// are accepted. If both are empty, Convert.ToInt64 throws a FormatException.
			string		sID		= DataHelper.SafeGetValueFromRow( row, "ID" );
			if( sID.Length <= 0 )
				sID = DataHelper.SafeGetValueFromRow( row, "NodeID" );

			ninfo._iD				= Convert.ToInt64( sID );
			ninfo._displayName		= Convert.ToInt32( row[ "DisplayName" ] );
			ninfo._host				= DataHelper.SafeGetValueFromRow( row, "Host" );
			ninfo._nameUpdate		= Convert.ToInt32( row[ "NameUpdate" ] );
			ninfo._nodeIndex		= Convert.ToInt32( row[ "NodeIndex" ] );
			ninfo._nodeName			= DataHelper.SafeGetValueFromRow( row, "NodeName" );
			ninfo._nodeState		= Convert.ToInt32( row[ "NodeState" ] );
			ninfo._nodeType			= Convert.ToInt32( row[ "NodeType" ] );
			ninfo._pfxActivate		= DataHelper.SafeGetValueFromRow( row, "PfxActivate" );
			ninfo._pfxDeactivate	= DataHelper.SafeGetValueFromRow( row, "PfxDeactivate" );
			ninfo._pfxInternational	= DataHelper.SafeGetValueFromRow( row, "PfxInternational" );
			ninfo._pfxTrunkSeizure	= DataHelper.SafeGetValueFromRow( row, "PfxTrunkSeizure" );
			ninfo._settings			= DataHelper.SafeGetValueFromRow( row, "Settings" );

			return ninfo;
		}

		#endregion


		#region Properties

		public long ID
		{
			get { return _iD; }
			set { _iD = value; }
		}

		public int NodeIndex
		{
			get { return _nodeIndex; }
			set { _nodeIndex = value; }
		}

		public int NodeType
		{
			get { return _nodeType; }
			set { _nodeType = value; }
		}

		public int NodeState
		{
			get { return _nodeState; }
			set { _nodeState = value; }
		}

		public string NodeName
		{
			get { return _nodeName; }
			set { _nodeName = value; }
		}

		public string Host
		{
			get { return _host; }
			set { _host = value; }
		}

		public string Settings
		{
			get { return _settings; }
			set { _settings = value; }
		}

		public string PfxActivate
		{
			get { return _pfxActivate; }
			set { _pfxActivate = value; }
		}

		public string PfxDeactivate
		{
			get { return _pfxDeactivate; }
			set { _pfxDeactivate = value; }
		}

		public string PfxTrunkSeizure
		{
			get { return _pfxTrunkSeizure; }
			set { _pfxTrunkSeizure = value; }
		}

		public string PfxInternational
		{
			get { return _pfxInternational; }
			set { _pfxInternational = value; }
		}

		public int NameUpdate
		{
			get { return _nameUpdate; }
			set { _nameUpdate = value; }
		}

		public int DisplayName
		{
			get { return _displayName; }
			set { _displayName = value; }
		}

		#endregion
	}
}
