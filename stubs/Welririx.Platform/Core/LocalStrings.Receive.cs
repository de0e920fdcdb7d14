// Stand-in for more of the platform's local strings (Welririx.Core): the forms with arguments; written for this project.
namespace Welririx.Core
{
    public partial class LocalStrings
    {
        /// <summary>The text, its {0}, {1}, ... filled with the arguments (the id when there is no such string).</summary>
        public string LoadLocalString(string id, params object[] args)
        {
            string text = id;
            LoadLocalString(ref text, null, id);
            return args.Length > 0 ? string.Format(text, args) : text;
        }

        public Result LoadLocalString(out string text, Welririx.UI.Web.Applet owner, string id, params string[] args)
        {
            Result result = LoadLocalString(out text, owner, id);
            text = string.Format(text, args);
            return result;
        }
    }
}
