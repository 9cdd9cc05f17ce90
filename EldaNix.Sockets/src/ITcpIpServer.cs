using System;
using System.Net;
// ReSharper disable UnusedMemberInSuper.Global

namespace EldaNix.Sockets
{
    /// <summary>
    /// Provides a standard asynchronous different client server interface
    /// </summary>
    public interface ITcpIpServer
    {
        /// <summary>
        /// Event that is raised when the server receives data from a client
        /// </summary>
        event EventHandler<IpServerDataEventArgs> OnDataReceived;
        /// <summary>
        /// Event that is raised when a client disconnects
        /// </summary>
        event EventHandler<IpServerErrorEventArgs> OnDisconnected;
        /// <summary>
        /// Event that is raised when a client connects
        /// </summary>
        event EventHandler<IpServerErrorEventArgs> OnConnected;
        /// <summary>
        /// Event that is raised when an exception occurs
        /// </summary>
        event EventHandler<IpServerSocketExceptionArgs> OnException;
        /// <summary>
        /// Event that is raised when a certain event occurs (such as attempted re-connect)
        /// </summary>
        event EventHandler<IpServerSocketMessageArgs> OnMessage;
        
        /// <summary>
        /// Gets whether the server is started
        /// </summary>
        bool IsStarted { get; }
        /// <summary>
        /// Gets the number of connected clients
        /// </summary>
        int ClientCount { get; }
        /// <summary>
        /// Gets/Sets the size of the receive buffer, note that the 
        /// server will not receive any more data than this
        /// </summary>
        /// <remarks>The default size is 8,192 bytes</remarks>
        int RcvBufferSize { get; set; }
        
        /// <summary>
        /// Gets/Sets the maximum allowable connections
        /// </summary>
        int MaxConnections { get; set; }
        /// <summary>
        /// Sends data to the socket client at the specified index
        /// </summary>
        /// <param name="index">The index or connection id of the remote client</param>
        /// <param name="bytes">The data to send to the client</param>
        /// <returns>The number of bytes sent</returns>
        int Send(int index, byte[] bytes);
        /// <summary>
        /// Disconnects a socket client at the specified index
        /// </summary>
        /// <param name="index">The index or connection id of the remote client</param>
        void Disconnect(int index);
        
        /// <summary>
        /// Starts the server on the local end point.  The IpServerSocketExceptionArgs will be 
        /// thrown if the socket is unable to be setup and started.  If the server is already started
        /// the IpServerSocketExceptionArgs will also be thrown
        /// </summary>
        /// <returns>True of the server was started</returns>
        bool Start();
        /// <summary>
        /// Atarts the server on the local end point.  The IpServerSocketExceptionArgs will be 
        /// thrown if the socket is unable to be setup and started.  If the server is already started
        /// the IpServerSocketExceptionArgs will also be thrown
        /// </summary>
        /// <param name="peer">The specific IP address of the NIC to bind to, can be IPAddress.Any to accept data on any NIC</param>
        /// <returns>True of the server was started</returns>
        /// <remarks>See also the constructor than takes an <see cref="IPEndPoint"/> as a parameter</remarks>
        bool Start(IPEndPoint peer);
        
        /// <summary>
        /// Disconnects all connected clients and stops accepting any new connections.
        /// </summary>
        void Stop();
    }
}
