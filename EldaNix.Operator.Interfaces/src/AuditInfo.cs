/*
 * Describes one audit record and renders it as a pipe-separated line whose columns match the
 * localized header from ToHeader. The static helpers always encrypt with AES, while decryption
 * tries AES first and falls back to DES with a fixed class key, so text written by either scheme
 * can be read back.
 */
using EldaNix.Cryptography;
using EldaNix.Operator.Interfaces.Enums;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace EldaNix.Operator.Interfaces
{
   public class AuditInfo
   {
      public AuditType Type { get; set; }
      public string Info { get; set; }
      public string Details { get; set; }
      public string Context { get; set; }
      public DateTime TimeStamp { get; set; }
      public string User { get; set; }
      public string OxeDevice { get; set; }
      public bool IsSystemScope { get; set; }

      /// <summary>
      /// Defaults are AuditType.None, empty text fields, the process's user name and the local time
      /// of construction, so a record built early keeps that moment; IsSystemScope stays false.
      /// </summary>
      public AuditInfo()
      {
         Type = AuditType.None;
         Info = string.Empty;
         Context = string.Empty;
         Details = string.Empty;

         User = Environment.UserName;
         TimeStamp = DateTime.Now;
         OxeDevice = string.Empty;
      }

      public override string ToString()
      {
         return string.Format("{0} | {1}:{2} | {3} | {4} | {5} | {6}",
             TimeStamp.ToString("yyyy-MM-dd HH:mm:ss"),
             User,
             OxeDevice,
             Type,
             Context,
             Info,
             Details);
      }

      /// <summary>
      /// Shares the format string with ToString so the columns line up. A key missing from
      /// auditResources gives null, which string.Format prints as an empty column.
      /// </summary>
      public string ToHeader(ComponentResourceManager auditResources)
      {
         return string.Format("{0} | {1}:{2} | {3} | {4} | {5} | {6}",
             auditResources.GetString("Header.TimeStamp"),
             auditResources.GetString("Header.User"),
             auditResources.GetString("Header.OxeDevice"),
             auditResources.GetString("Header.Type"),
             auditResources.GetString("Header.Context"),
             auditResources.GetString("Header.Info"),
             auditResources.GetString("Header.Details"));
      }

      private static string Key = "<DESKEY>";
      public static string Encrypt(string data)
      {
         return Crypto.AesEncrypt(data);
      }

      public static string Decrypt(string data)
      {
         // A null or empty AES result triggers the DES retry under Key.
         string result = Crypto.AesDecrypt(data);
         if (!string.IsNullOrEmpty(result))
            return result;

         return Crypto.DESDecrypt(data, Key);
      }

      public static async Task<string> DecryptAsync(string data)
      {
         // Decrypt runs synchronously on the calling thread, and the task is already complete when
         // it is returned.
         return await Task.FromResult(Decrypt(data));
      }
   }
}
