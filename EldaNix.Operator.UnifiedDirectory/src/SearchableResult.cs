using EldaNix.Operator.Interfaces;

namespace EldaNix.Operator.UnifiedDirectory
{
    public class SearchableResult : ISearchableResult
    {
        public string Data { get; set; } = string.Empty;

        public string Displayed { get; set; } = string.Empty;

        public object Tag { get; set; }

        /// <summary>
        /// Shallow copy: the clone shares the same Tag object with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
