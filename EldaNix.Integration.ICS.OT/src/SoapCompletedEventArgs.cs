namespace EldaNix.Integration.ICS.OT
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Completion of an asynchronous SOAP call. Result throws the call's error, or
    /// InvalidOperationException when it was cancelled, so check Error and Cancelled first.
    /// </summary>
    public abstract class SoapCompletedEventArgs<TResult> : AsyncCompletedEventArgs
    {
        private readonly object[] _results;

        protected SoapCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            _results = results;
        }

        public TResult Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (TResult)_results[0];
            }
        }
    }
}
