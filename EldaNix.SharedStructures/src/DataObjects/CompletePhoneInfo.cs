/*
 * Extends PhoneInfo with node, number-translator ID, name-update and start/end action data, and
 * builds a full record from a database row through FromDataRow. The constructor passes a null
 * translator to PhoneInfo, so every instance starts with a new NumberTranslator and keeps the
 * translator ID separately in its own field. FromDataRow starts from the parameterless instance
 * and overwrites it column by column, so columns it treats as nullable fall back to -1 or 0.
 */
using System;
using System.Data;

using EldaNix.Common;
using EldaNix.SharedStructures.Utilities;
using EldaNix.Types.Enums;

namespace EldaNix.SharedStructures.DataObjects
{
	[Serializable]
	public class CompletePhoneInfo : PhoneInfo
	{
		#region Constructors

		/// <summary>
		/// Chains with -1 for the ID, primary user, translator ID and node index, and with 0 for
		/// phone type, name update and both actions.
		/// </summary>
		public CompletePhoneInfo() :
			this( -1, "", 0, "", false, -1, -1, false, false, false, false, 0, -1,
			0, "", 0, "" )
		{
		}

		public CompletePhoneInfo( long id, string phoneNumber, PhoneTypes phoneType, 
			string description, bool controllable, long primaryUserID, long numberTranslatorID, 
			bool isPrivate, bool followProfile, bool isProfile, bool usePublicNumber,
			NameUpdate nameUpdate, int nodeIndex, ActionTypes startAction,
			string startDestination, ActionTypes endAction, string endDestination) :
			base( id, phoneNumber, phoneType, description, controllable, primaryUserID, null, isPrivate, followProfile, isProfile, usePublicNumber )
		{
			_nameUpdate = nameUpdate;
			_nodeIndex = nodeIndex;
			_numberTranslatorID = numberTranslatorID;
			_startAction = startAction;
			_startDestination = startDestination;
			_endAction = endAction;
			_endDestination = endDestination;
		}

		#endregion


		#region Methods

		/// <summary>
		/// Every column read here must exist in the row's table, or the indexer throws; the one
		/// alternative is ID, which may be named PhoneID instead. Boolean columns go through
		/// Convert.ToBoolean, which throws on DBNull, so they must hold values. Enum columns are
		/// parsed by name or number with Enum.Parse, which throws on unknown text.
		/// </summary>
		public static CompletePhoneInfo FromDataRow( DataRow row )
		{
			CompletePhoneInfo info	= new CompletePhoneInfo();

			// Prefers an ID column and otherwise reads PhoneID, so rows that name the key either
			// way both load.
			info.ID						= Convert.ToInt64( row.Table.Columns.Contains( "ID" ) ? row[ "ID" ] : row[ "PhoneID" ] );	
			info.Description			= Convert.ToString( row[ "Description" ] );
			info.PhoneNumber			= Convert.ToString( row[ "PhoneNumber" ] );
			info.PhoneType				= (PhoneTypes) Enum.Parse( typeof( PhoneTypes ), Convert.ToString( row[ "PhoneType" ] ) );
			info.NodeIndex				= row[ "NodeIndex" ] != System.DBNull.Value ? Convert.ToInt32( row[ "NodeIndex" ] ) : -1;

			// When NumberTranslatorID is DBNull, the translator created by the constructor is kept
			// as it is and NumberTranslatorID stays -1.
			if( row[ "NumberTranslatorID" ] != System.DBNull.Value )
			{
				// Replaces the constructor's translator with a new one; only its ID is set from
				// this row.
				info.NumberTranslator		= new NumberTranslator();
				info.NumberTranslator.ID	= row[ "NumberTranslatorID" ] != System.DBNull.Value ? Convert.ToInt64( row[ "NumberTranslatorID" ] ) : -1;

				info.NumberTranslatorID		= row[ "NumberTranslatorID" ] != System.DBNull.Value ? Convert.ToInt64( row[ "NumberTranslatorID" ] ) : -1;
			}

			info.UsePublicNumber		= Convert.ToBoolean( row["UsePublicNumber"] );
			info.IsControllable			= Convert.ToBoolean( row["IsControllable"] );
			info.IsPrivate				= Convert.ToBoolean( row["IsPrivate"] );
			info.FollowProfile			= Convert.ToBoolean( row["FollowProfile"] );
			info.IsProfile				= Convert.ToBoolean( row["IsProfile"] );
			info.NameUpdate				= (NameUpdate) Enum.Parse( typeof( NameUpdate ), Convert.ToString( row[ "NameUpdate" ] ) );
			// A DBNull action becomes 0, the same value the parameterless constructor uses.
			info.StartAction			= row[ "StartAction" ] != System.DBNull.Value ? (ActionTypes) Enum.Parse( typeof( ActionTypes ), Convert.ToString( row[ "StartAction" ] ) ) : 0;
			info.EndAction				= row[ "EndAction" ] != System.DBNull.Value ? (ActionTypes) Enum.Parse( typeof( ActionTypes ), Convert.ToString( row[ "EndAction" ] ) ) : 0;
			// Convert.ToString turns DBNull into an empty string, so a missing destination loads
			// as empty rather than null.
			info.StartDestination		= Convert.ToString( row[ "StartDestination" ] );
			info.EndDestination			= Convert.ToString( row[ "EndDestination" ] );
			info.PrimaryUserID			= row[ "PrimaryUserID" ] != System.DBNull.Value ? Convert.ToInt64( row[ "PrimaryUserID" ] ) : -1;

			return info;
		}

		#endregion


		#region Properties

		public long NumberTranslatorID
		{
			get { return _numberTranslatorID; }
			set	{ _numberTranslatorID = value; }
		}

		public string NumberTranslatorDescription
		{
			get { return _numberTranslatorDescription; }
			set	{ _numberTranslatorDescription = value; }
		}

		public string NodeName
		{
			get { return _nodeName; }
			set	{ _nodeName = value; }
		}

		public int NodeIndex
		{
			get { return _nodeIndex; }
			set	{ _nodeIndex = value; }
		}

		public ActionTypes StartAction
		{
			get { return _startAction; }
			set	{ _startAction = value; }
		}

		public string StartDestination
		{
			get { return _startDestination; }
			set	{ _startDestination = value; }
		}

		public ActionTypes EndAction
		{
			get { return _endAction; }
			set	{ _endAction = value; }
		}

		public string EndDestination
		{
			get { return _endDestination; }
			set	{ _endDestination = value; }
		}

		public NameUpdate NameUpdate
		{
			get { return _nameUpdate; }
			set	{ _nameUpdate = value; }
		}

		#endregion


		private long _numberTranslatorID;
		private string _numberTranslatorDescription;
		private string _nodeName;
		private int _nodeIndex;
		private ActionTypes _startAction;
		private string _startDestination;
		private ActionTypes _endAction;
		private string _endDestination;
		private NameUpdate _nameUpdate;
	}
}
