/*
 * Holds a version as four unsigned parts: Major, Minor, Build and Revision.
 */
using System;

namespace EldaNix.Types.Structs
{
    [Serializable()]
    public struct VersionInfo
    {
        public UInt32 Major;
        public UInt32 Minor;
        public UInt32 Build;
        public UInt32 Revision;
    }
}
