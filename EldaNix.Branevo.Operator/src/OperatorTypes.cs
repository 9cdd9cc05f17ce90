using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;

namespace EldaNix.Branevo.Operator
{
    /// <summary>Start-up stages MainForm goes through.</summary>
    public enum OperatorInternalState
    {
        Startup,
        HandlersLoaded
    }

    public enum UiState
    {
        Initialized
    }

    /// <summary>Version labels of the program.</summary>
    public enum VersionTags
    {
        Release
    }

    /// <summary>A message shown in the notification strip, with the component that showed it.</summary>
    public class MessageNotificationCallback
    {
        public IEldaNixBase Sender;
        public string Message;
    }

    /// <summary>Runs an action on the thread of the program's first window.</summary>
    public static class SystemWindowHandler
    {
        public static void InvokeDispatcher(Action action)
        {
            var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsHandleCreated && !f.IsDisposed);
            if (form != null && form.InvokeRequired)
                form.BeginInvoke(action);
            else
                action();
        }
    }

    public static class InputValidator
    {
        private static readonly Regex PhoneNumber = new Regex(@"^\+?[0-9 ()\-./]*[0-9][0-9 ()\-./]*$");

        /// <summary>Digits, optionally led by '+', with spaces, brackets, dashes, dots or slashes between.</summary>
        public static bool IsValidPhoneNumber(string text)
        {
            return !string.IsNullOrEmpty(text) && PhoneNumber.IsMatch(text.Trim());
        }
    }

    internal static class ResourceExtensions
    {
        /// <summary>
        /// The image embedded in this assembly whose manifest name ends with the name followed by
        /// an image extension, e.g. "SearchBar.Add" finds "...SearchBar.Add.png"; null if none.
        /// </summary>
        public static Image GetEmbeddedResource(this string name)
        {
            var assembly = Assembly.GetExecutingAssembly();
            var resource = assembly.GetManifestResourceNames().FirstOrDefault(r =>
                new[] { ".png", ".gif", ".bmp", ".ico" }.Any(ext => r.EndsWith("." + name + ext, StringComparison.OrdinalIgnoreCase)));
            if (resource == null)
                return null;
            using (Stream stream = assembly.GetManifestResourceStream(resource))
            using (var image = Image.FromStream(stream))
                return new Bitmap(image);
        }
    }
}
