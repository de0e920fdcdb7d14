// Stand-in for more of the platform's applet base (Welririx.UI.Web): page validation mode, dirty and window flags,
// the save rule, and other forms of the control-value and message box calls; written for this project.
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

        /// <summary>The navigation bar's Save.</summary>
        public virtual Result DefaultSaveRule() { return Result.Success; }

        public T GetControlValContaining<T>(string part)
        {
            object value = GetControlValueContaining(part);
            return value == null ? default(T) : (T)Converter.ChangeType(value, typeof(T));
        }

        /// <summary>A message box with a caption and a size; the stand-in shows the caption before the text.</summary>
        public Result OpenMessageBox(string text, CmdShowMessageBox.MessageBoxType type, string caption, string helpTopic, int width, int height,
            bool resizable, EventDelegate callback, CmdShowMessageBox.MessageBoxButton buttons)
        {
            return OpenMessageBox(caption, type, text, helpTopic, callback, buttons);
        }
    }
}
