/*
 * Loads personal directory entries from a text file supplied by an IStreamProvider. Read opens the
 * stream, decodes it with the system default encoding and passes the whole text to ParseStore.
 * ParseStore turns each row of three "~"-separated columns into a PersonalDirectoryEntry, with
 * searchables for the phone, both names and a display name. A missing stream, any exception, or a
 * file with no usable row all yield null instead of a list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.UnifiedDirectory;

namespace EldaNix.Operator.PersonalDirectory.Storage
{
  public class A4059IPStoreReader : IPersonalDirectoryReader
  {
    private readonly IStreamProvider _stream;

    public A4059IPStoreReader(IStreamProvider stream)
    {
      _stream = stream;
    }

    public List<IUnifiedDirectoryResultItem> Read()
    {
      StreamReader reader = null;

      try
      {
        var stream = _stream.OpenFileStream(false);
        if (stream != null)
        {
          reader = new StreamReader(stream, Encoding.Default);
          var content = reader.ReadToEnd();
          return ParseStore(content);
        }
        return null;
      }
      catch
      {
        return null;
      }
      finally
      {
        // The reader and the provider are closed even after an exception, and each call to Read
        // opens its own stream.
        reader?.Close();
        _stream?.Close();
      }
    }

    public int GetHash() => 0;

    private List<IUnifiedDirectoryResultItem> ParseStore(string content)
    {
      var items = new List<IUnifiedDirectoryResultItem>();

      try
      {
        // Each newline character is split on separately and empty entries are dropped, so both
        // "\r\n" and "\n" line endings work without producing blank rows.
        var rows = content.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

        foreach (var row in rows)
        {
          var columns = row.Split("~".ToCharArray());
          // Rows that do not have exactly three columns are skipped, and so are rows where any
          // trimmed column is empty.
          if (columns.Length == 3)
          {
            var phone = columns[0].Trim();
            var firstName = columns[1].Trim();
            var lastName = columns[2].Trim();

            if (string.IsNullOrEmpty(phone) || string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(lastName))
            {
              continue;
            }

            // A phone longer than eight characters is typed Home, a shorter one Cellphone:
            // "12345678" is Cellphone and "123456789" is Home. The display name joins the second
            // and third columns with a space.
            var item = new PersonalDirectoryEntry
            {
              PhoneNumber = new UnifiedDirectoryPhone { Number = phone, Type = phone.Length > 8 ? PhoneType.Home : PhoneType.Cellphone },
              Searchables = new List<ISearchable>
              {
                new Searchable
                {
                  SearchType = WellKnownSearchType.OperatorDirectorySearchPhoneNumber,
                  Result = new SearchableResult { Data = phone }
                },
                new Searchable
                {
                  SearchType = WellKnownSearchType.OperatorDirectorySearchLastName,
                  Result = new SearchableResult { Data = firstName }
                },
                new Searchable
                {
                  SearchType = WellKnownSearchType.OperatorDirectorySearchFirstName,
                  Result = new SearchableResult { Data = lastName }
                },
                new Searchable
                {
                  SearchType = WellKnownSearchType.PrimaryDisplayName,
                  Result = new SearchableResult { Data = $"{firstName} {lastName}" }
                }
              }
            };

            items.Add(item);
          }
        }

        // An empty parse returns null, the same value a read failure gives.
        return items.Count > 0 ? items : null;
      }
      catch
      {
        return null;
      }
    }
  }
}
