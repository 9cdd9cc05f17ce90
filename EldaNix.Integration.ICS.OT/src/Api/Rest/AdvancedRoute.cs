/*
 * Data type that holds a single description text for an advanced route.
 */
namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class AdvancedRoute
    {
        public string description { get; set; }
    }
}
