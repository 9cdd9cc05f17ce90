/*
 * Requests one day of calendar items for an identifier from a presence service over HTTP and
 * reports the outcome through the Completed event. RequestCalendarItemsAsync builds a JSON
 * request, posts it with WebClient, and returns before any reply arrives. The upload-completed
 * handler then turns the reply, a transport error or a parse failure into a CalendarItemsResponse
 * and raises Completed with it.
 */
using System;
using System.Diagnostics;
using System.Net;
using EldaNix.Presence.Base;
using System.Text;
using EldaNix.Presence.Base.EventData;
using EldaNix.Presence.Base.Interface;
using EldaNix.Presence.Base.Model;
using EldaNix.Extensions;

namespace EldaNix.Operator.UnifiedDirectoryExtension
{
    public class CalendarManager : ICalendarManagerAsync
    {
        /// <summary>
        /// Raised once per upload that is not cancelled, on success and on failure alike; nothing
        /// is raised when the host or identifier is empty.
        /// </summary>
        public event EventHandler<CalendarItemResponseArg> Completed;
        
        public void RequestCalendarItemsAsync(string identifier, DateTime startDate, string presenceServiceHost)
        {
            // With an empty host or identifier the method returns at once and Completed never
            // fires.
            if (!string.IsNullOrEmpty(presenceServiceHost) && !string.IsNullOrEmpty(identifier))
            {
                try
                {

                    // An IPv6 literal has to be wrapped in brackets before a port can follow it in
                    // the URL.
                    var isIpv6 = Uri.CheckHostName(presenceServiceHost).Equals(UriHostNameType.IPv6);

                    // The window runs from startDate to midnight after its date, so a start at
                    // 14:30 ends at 00:00 of the next day.
                    var request = new CalendarItemsRequest
                    {
                        StartTime = startDate,
                        EndTime = startDate.Date.AddDays(1),
                        Identifier = identifier
                    };

                    var content = Encoding.UTF8.GetBytes(request.ToJson());

                    var client = new WebClient();
                    client.Headers["Content-Type"] = "application/json";
                    // The handler is attached before UploadDataAsync starts, so a fast completion
                    // can't be missed.
                    client.UploadDataCompleted += (sender, args) =>
                    {
                        // A cancelled upload returns here without raising Completed, so
                        // subscribers get no callback in that case.
                        if (args.Cancelled)
                        {
                            return;
                        }

                        // A failed upload raises Completed with Success false and the error message.
                        if (args.Error != null)
                        {
                            var failed = new CalendarItemsResponse
                            {
                                CalendarItems = null,
                                Request = request,
                                Response = args.Error.Message,
                                Success = false
                            };

                            Completed?.Invoke(this, new CalendarItemResponseArg(null, failed));
                            return;
                        }
                        
                        // A reply that can't be decoded or parsed is reported as a failed response
                        // carrying the exception message, instead of escaping from the event
                        // handler.
                        try
                        {
                            var data = Encoding.UTF8.GetString(args.Result);
                            var response = data.FromJson<CalendarItemsResponse>();
                            Completed?.Invoke(this, new CalendarItemResponseArg(null, response));
                        }
                        catch(Exception e)
                        {
                            var response = new CalendarItemsResponse
                            {
                                CalendarItems = null,
                                Request = request,
                                Response = e.Message,
                                Success = false
                            };
                            
                            Completed?.Invoke(this, new CalendarItemResponseArg(null, response));
                        }

                    };
                    client.UploadDataAsync(new Uri(string.Format("http://{0}{1}{2}:55070", isIpv6 ? "[" : string.Empty, presenceServiceHost, isIpv6 ? "]" : string.Empty)), "POST", content, Guid.NewGuid());
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("CalendarManager::Response: {0}", ex.ToString());
                }
            }
        }
    }
}
