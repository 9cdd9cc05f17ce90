/*
 * Hosts a SOAP endpoint over HTTP or HTTPS that receives user state change requests, queues them,
 * and passes them on one at a time through the OnNotification event. Start chooses the binding
 * from the url scheme, opens a ServiceHost around a NotificationServer, and routes that server's
 * request event into the queue. Each arrival is added under a lock and makes sure a 150 ms timer
 * is running. Each tick removes the oldest request, raises OnNotification with it, and restarts
 * the timer only while requests remain. Stop halts the timer, drops any queued requests and aborts
 * the host.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.Timers;
using EldaNix.Integration.ICS.OT.Api.Notifier;
using EldaNix.Integration.ICS.OT.Common;

namespace EldaNix.Integration.ICS.OT.Api
{
    public class NotificationServerHandler : INotificationServerHandler
    {
        #region Fields
        //********************************
        // fields
        //********************************

        List<UserStateModifiedRequest> _requestQueue;

        /// <summary>
        /// Guards _requestQueue between the service threads that add requests and the timer thread
        /// that removes them.
        /// </summary>
        object _itemLocker;

        readonly Timer _requestQueueTimer;

        /// <summary>
        /// Stays null until StartListener runs, which is why Stop checks it before aborting.
        /// </summary>
        ServiceHost _serviceHost;

        #endregion Fields

        #region Constructors
        public NotificationServerHandler()
        {
            _itemLocker = new object();
            _requestQueue = new List<UserStateModifiedRequest>();
            // Each tick restarts the timer only after its request is handled, so requests are
            // raised at least 150 ms apart. Three queued requests go out no sooner than about 150,
            // 300 and 450 ms.
            _requestQueueTimer = new Timer(150);
            _requestQueueTimer.Elapsed += OnRequestQueueTimerElapsed;
            IsStarted = false;
        }
        #endregion // Constructors

        #region Properties


        public bool IsStarted { get; set; }

        #endregion //Properties

        #region Events

        /// <summary>
        /// Raised on the timer's thread-pool thread while _itemLocker is held, so a slow handler
        /// holds up new arrivals until it returns.
        /// </summary>
        public event OpenTouchNotificationHandler OnNotification;

        public delegate void OpenTouchNotificationHandler(object sender, UserStateModifiedRequest e);

        #endregion

        #region MethodsPublic
        /// <summary>
        /// Reports failure through the return value and errorMessage rather than by throwing.
        /// </summary>
        public bool Start(string url, out string errorMessage)
        {
            return StartListener(url, out errorMessage);
        }

        public void Stop()
        {
            Trace.WriteLine("Shutting down OpenTouch Notification Server...");
            IsStarted = false;
            // The timer is stopped before the queue is cleared, so no further requests are
            // dispatched. Requests still queued are discarded, not raised.
            _requestQueueTimer.Stop();
            _requestQueue.Clear();

            try
            {
                if (_serviceHost != null)
                {
                    // Abort tears the host down at once without waiting for calls in progress. Any
                    // exception is only traced.
                    _serviceHost.Abort();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error shutting down OpenTouch Notification Server::" + ex.Message);
            }
        }

        bool StartListener(string url, out string errorMessage)
        {
            errorMessage = string.Empty;
            Trace.WriteLine("Starting OpenTouch Notification Server on " + url);

            try
            {
                // The scheme test is case-sensitive. Only a url that starts with lowercase "https"
                // gets the certificate-secured binding.
                BasicHttpBinding binding = CreateBinding(url.StartsWith("https"));
                EndpointAddress address = CreateAddress(url);
                NotificationServer server = new NotificationServer(binding, address);
                server.OnUserStateModifiedRequest += OnUserStateModified;
                // A plain ServiceHost: Mono's WebServiceHost puts its REST behaviour on every endpoint and then
                // refuses this SOAP binding (.NET's puts it only on web-encoded endpoints, so both serve alike).
                _serviceHost = new ServiceHost(server);
                _serviceHost.AddServiceEndpoint(typeof(INotificationServer), binding, new Uri(url));
                // Waits at most 5 seconds. A timeout or bind failure is caught below, and
                // IsStarted stays false.
                _serviceHost.Open(new TimeSpan(0, 0, 0, 5));
                System.Diagnostics.Trace.WriteLine("OpenTouch Notification Server started...");
                IsStarted = true;
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = "Failed to start OpenTouch Notification Server: " + ex.Message;
                return false;
            }
        }



        void OnUserStateModified(object sender, UserStateModifiedRequest e)
        {
            lock (_itemLocker)
            {
                _requestQueue.Add(e);
                // Each arrival makes sure the timer is running so that the queue is drained.
                _requestQueueTimer.Start();
            }
        }

        BasicHttpBinding CreateBinding(bool https)
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.SendTimeout = new TimeSpan(0, 0, 0, 10);
            binding.ReceiveTimeout = new TimeSpan(0, 0, 0, 10);
            binding.OpenTimeout = new TimeSpan(0, 0, 0, 10);
            binding.CloseTimeout = new TimeSpan(0, 0, 0, 10);

            if (https)
            {
                // Under HTTPS the client must present a certificate at both the transport level
                // and the message level.
                binding.Security.Mode = BasicHttpSecurityMode.TransportWithMessageCredential;
                binding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.Certificate;
                binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Certificate;
            }
            else
            {
                binding.Security.Mode = BasicHttpSecurityMode.None;
            }
            return binding;
        }

        WebHttpBinding CreateWebBinding(bool https)
        {
            WebHttpBinding binding = new WebHttpBinding();
            binding.SendTimeout = new TimeSpan(0, 0, 0, 10);
            binding.ReceiveTimeout = new TimeSpan(0, 0, 0, 10);
            binding.OpenTimeout = new TimeSpan(0, 0, 0, 10);
            binding.CloseTimeout = new TimeSpan(0, 0, 0, 10);
            binding.Security.Mode = https ? WebHttpSecurityMode.Transport : WebHttpSecurityMode.None;
            return binding;
        }

        EndpointAddress CreateAddress(string url)
        {
            // A null or empty url is replaced by a default address on this machine's name at port
            // 33080.
            if (string.IsNullOrEmpty(url))
                url = $"http://{Environment.MachineName}:33080/";

            return new EndpointAddress(url);
        }

        void OnRequestQueueTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping first keeps AutoReset from firing a second tick every 150 ms while this one
            // is still handling its request.
            _requestQueueTimer.Stop();
            lock (_itemLocker)
            {
                UserStateModifiedRequest request = _requestQueue[0];
                _requestQueue.RemoveAt(0);
                HandleRequest(request);
                // Once the queue is empty the timer stays idle until OnUserStateModified starts it
                // again.
                if (_requestQueue.Count > 0)
                    _requestQueueTimer.Start();
            }
        }
        #endregion

        #region MethodsPrivate

        void HandleRequest(UserStateModifiedRequest request)
        {
            // With no subscriber the request has already been removed from the queue, so it is
            // dropped silently.
            if (OnNotification != null)
                OnNotification.Invoke(this, request);
        }
        #endregion // MethodsPrivate

    }
}
