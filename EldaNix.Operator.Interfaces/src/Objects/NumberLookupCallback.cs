/*
 * Callback type that takes a NumberLookup as its only argument.
 */
using EldaNix.SharedStructures.DataObjects;

namespace EldaNix.Operator.Interfaces.Objects
{
    public delegate void NumberLookupCallback(NumberLookup callbackInfo);
}
