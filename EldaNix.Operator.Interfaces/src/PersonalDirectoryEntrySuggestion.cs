/*
 * Holds a first name, last name and phone number suggested for a personal directory entry; the
 * default constructor sets all three to empty strings.
 */
namespace EldaNix.Operator.Interfaces
{
   public class PersonalDirectoryEntrySuggestion
   {
      public PersonalDirectoryEntrySuggestion()
          : this("", "", "")
      {
      }

      public PersonalDirectoryEntrySuggestion(string first, string last, string phone)
      {
         Firstname = first;
         Lastname = last;
         PhoneNumber = phone;
      }

      public string Firstname { get; set; }
      public string Lastname { get; set; }
      public string PhoneNumber { get; set; }
   }
}
