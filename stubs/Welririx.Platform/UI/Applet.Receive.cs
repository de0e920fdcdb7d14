// Stand-in for more of the platform's applet base (Welririx.UI.Web): page validation mode, dirty and window flags,
// the save rule, and the other forms of the control, message and local-string calls; written for this project.
namespace Welririx.UI.Web
{
    using Welririx.Core;
    using Welririx.UI.Web.Controls;

    /// <summary>When the page's controls are checked.</summary>
    public enum PageValidationMode { Default, None }

    public abstract partial class Applet
    {
        public PageValidationMode PageValidationMode { get; set; }
        /// <summary>False while the page holds changes not saved.</summary>
        public bool IsClean { get; set; }
        /// <summary>Set by a popup's close handler: what follows acts on the applet's own window.</summary>
        public bool PerformToWindow { get; set; }

        /// <summary>The navigation bar's Save.</summary>
        public virtual Result DefaultSaveRule() { return Result.Success; }

        public object GetControlValContaining(string part) { return GetControlValueContaining(part); }

        public T GetControlValContaining<T>(string part)
        {
            object value = GetControlValueContaining(part);
            return value == null ? default(T) : (T)Converter.ChangeType(value, typeof(T));
        }

        /// <summary>Sets a control's attribute; the client-side name of the attribute is not needed here.</summary>
        public Result SetControlAttribute(string decoratedName, string attribute, string clientAttribute, object value)
        {
            return SetControlAttribute(decoratedName, attribute, value);
        }

        /// <summary>A message box with a caption and a size; the stand-in shows the text and the buttons.</summary>
        public Result OpenMessageBox(string text, CmdShowMessageBox.MessageBoxType type, string caption, string helpTopic, int width, int height,
            bool resizable, EventDelegate callback, CmdShowMessageBox.MessageBoxButton buttons)
        {
            return OpenMessageBox(text, type, callback, buttons);
        }

        /// <summary>The applet's local string, its {0}, {1}, ... filled with the arguments (the id when there is none).</summary>
        public string LoadLocalString(string id, params object[] args)
        {
            string text = id;
            ServerApplication.Strings.LoadLocalString(ref text, this, id);
            return args.Length > 0 ? string.Format(text, args) : text;
        }
    }
}
