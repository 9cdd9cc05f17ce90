/*
 * Event data that carries one offer, as given to the constructor, to event handlers.
 */
using System;
using EldaNix.Operator.ImportExport.Common.Interfaces;

namespace EldaNix.Operator.ImportExport.Common.Events
{
    public class OfferEventArgs : EventArgs
    {
        public IOffer Offer { get; }

        public OfferEventArgs(IOffer offer)
        {
            this.Offer = offer;
        }
    }
}
