using System.IO;

namespace EldaNix.Operator.PersonalDirectory.Storage
{
    /// <summary>
    /// The store file and its hash companion as streams.
    /// </summary>
    public interface IStreamProvider
    {
        string Key { get; set; }

        Stream OpenFileStream(bool writeAccess = true);

        Stream SaveFileStream();

        Stream HashStream();

        void Close();
    }
}
