namespace EldaNix.Integration.ICS.OT.IcsLocatorService
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Represents an interface event argument that provides information about an
    /// async completion of a getService operation.
    /// </summary>
    /// <remarks>Implemented by all event argument classes that are used to provide information about an async completion of a getServiceCompleted event.</remarks>
    public interface IgetServicesInfoCompletedEventArgs
    {
        #region Public Members

        /// <summary>
        /// Gets a value indicating whether the operation has been cancelled.
        /// </summary>
        /// <remarks>Has been cancelled.</remarks>
        bool Cancelled { get; }

        /// <summary>
        /// Gets the error.
        /// </summary>
        /// <remarks>The run-time error that occurred during asynchronous processing.</remarks>
        Exception Error { get; }

        /// <summary>
        ///     <para>Gets the state to which the asynchronous operation was set before the base class raised the event. </para>
        /// </summary>
        /// <returns>The Object passed as the userState parameter to the service method.</returns>
        object UserState { get; }
        #endregion
    }
}
