/*
 * Call-control commands numbered upward from None = 0, so Conference is 7 and TransferToAddress is
 * 17. A separate CallAction of call states lives in EventSink.Callhandling.
 */
namespace EldaNix.Operator.Interfaces.Enums
{
    public enum CallAction
    {
        None = 0,
        Answer,
        Alternate,
        Clear,
        BlindTransfer,
        SupervisedTransfer,
        Retrieve,
        Conference,
        Cancel,
        Transfer,
        Hold,
        HoldAndSwitch,
        Release,
        Dismiss,
        Close,
        EndTransfer,
        CompleteTransfer,
        TransferToAddress,
    }
}
