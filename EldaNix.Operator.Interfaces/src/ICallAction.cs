using System;

/*
 * Declaration and properties of the EventSink.IncomingCallNotify event.
 */
namespace EldaNix.Operator.Interfaces
{
	using EldaNix.Operator.Interfaces.Enums;

	/// <summary>
	/// Grants access to the incoming call-actions.
	/// </summary>
	public interface ICallAction
	{
		/// <summary>
		/// Gets or sets the selected/default action to perform for the call (the client uses this as the default selection)
		/// </summary>
		CallAction Action
		{
			get;
			set;
		}

		/// <summary>
		/// Flag indicating that the client uses the fourt-option Reserve to indicate that the operator 
		/// wants to manage the transfer/termiation
		/// </summary>
		bool CallIsReserved
		{
			// When set, the operator handles the transfer or termination instead of the
			// preselected Action.
			get;
			set;
		}

		/// <summary>
		/// String to display in a dialog, to allow the user to enter a new phone number to use if the 
		/// Action is "Redirect_to"
		/// </summary>
		string TransferDestination
		{
			// Only relevant when Action means a redirect. Otherwise it can be ignored.
			get;
			set;
		}
	}
}
