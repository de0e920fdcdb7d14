// Stand-in for the platform's server application services (components by moniker, local strings, server date),
// written for this project.
namespace Welririx.Core
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Welririx.Core.Business;
    using Welririx.Core.Data;

    public static class ServerApplication
    {
        private static LocalStrings s_strings;

        /// <summary>The local strings of the module, read from App_Data/LocalStrings.txt.</summary>
        public static LocalStrings Strings
        {
            get { return s_strings ?? (s_strings = new LocalStrings(Path.Combine(Database.DataFolder, "LocalStrings.txt"))); }
        }

        /// <summary>The system configuration; Config.CultureInfo holds the current culture's date patterns.</summary>
        public static SystemConfiguration SysConfig { get { return SystemConfiguration.Current; } }
        public static ConfigContext ConfigContext { get; } = new ConfigContext();

        /// <summary>The server's date and time.</summary>
        public static DateTime GetDateNow()
        {
            return DateTime.Now;
        }

        /// <summary>Creates a component by the full name of its class, or of an interface it implements.</summary>
        public static object NewComponent(string moniker, object user)
        {
            Type t = FindType(moniker);
            if (t == null) return null;
            if (t.IsInterface) t = ImplementationOf(t);
            if (t == null) return null;
            object component = Activator.CreateInstance(t);
            BusinessComponent bc = component as BusinessComponent;
            if (bc != null) bc.CurrentUser = user;
            return component;
        }

        public static object NewComponent(string moniker)
        {
            return NewComponent(moniker, null);
        }

        public static T NewComponent<T>() where T : class
        {
            return NewComponent(typeof(T).FullName, null) as T;
        }

        /// <summary>The type of that full name in the loaded assemblies, or null.</summary>
        public static Type FindType(string fullName)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic) continue;
                Type t = asm.GetType(fullName, false);
                if (t != null) return t;
            }
            return null;
        }

        private static readonly Dictionary<Type, Type> s_implementations = new Dictionary<Type, Type>();

        /// <summary>The concrete class of an interface I&lt;Name&gt;: &lt;Name&gt; in the interface's namespace.</summary>
        public static Type ImplementationOf(Type iface)
        {
            lock (s_implementations)
            {
                Type t;
                if (!s_implementations.TryGetValue(iface, out t))
                {
                    t = FindType(iface.Namespace + "." + iface.Name.Substring(1));
                    if (t == null || !iface.IsAssignableFrom(t))
                        t = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                            .SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                            .FirstOrDefault(c => c.IsClass && !c.IsAbstract && iface.IsAssignableFrom(c));
                    s_implementations[iface] = t;
                }
                return t;
            }
        }
    }

    /// <summary>
    /// Local strings by id. Each line of the file is "Id=text" or "OwnerClass.Id=text"; the owner's own
    /// line wins over the plain one.
    /// </summary>
    public class LocalStrings
    {
        private readonly Dictionary<string, string> m_texts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public LocalStrings(string file)
        {
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (eq <= 0 || line.StartsWith("#")) continue;
                m_texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }

        public Result LoadLocalString(ref string text, object owner, string id)
        {
            string found;
            if ((owner != null && m_texts.TryGetValue(owner.GetType().Name + "." + id, out found)) || m_texts.TryGetValue(id, out found))
            {
                text = found;
                return Result.Success;
            }
            text = id;
            return new Result(this, 1, ResultSeverity.Warning, "No local string " + id);
        }

        /// <summary>The look-up of the plain id, for callers that name no owner.</summary>
        public Result LoadLocalString(ref string text, string id)
        {
            return LoadLocalString(ref text, null, id);
        }

        /// <summary>The same look-up for callers that pass the text as out; the owner is an applet.</summary>
        public Result LoadLocalString(out string text, Welririx.UI.Web.Applet owner, string id)
        {
            text = null;
            return LoadLocalString(ref text, (object)owner, id);
        }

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
