// Stand-in for the platform's configuration of a product family (ServerApplication.ConfigContext), written for this
// project: the Billing family's lists of types, read from App_Data/BillingConfig.xml
// (<Types Name="..."><Type ID="text shown" Value="code kept" /></Types>).
namespace Welririx.Core
{
    using System.IO;
    using Welririx.Core.ConfigurationNew.Derived.Billing;
    using Welririx.Core.Data;

    public class ConfigContext
    {
        /// <summary>The configuration of the family, or null when its file is not there.</summary>
        public object GetConfig(string p_sProductFamily)
        {
            string file = Path.Combine(Database.DataFolder, p_sProductFamily + "Config.xml");
            return p_sProductFamily == "Billing" && File.Exists(file) ? new BillingConfig(file) : null;
        }
    }
}

namespace Welririx.Core.ConfigurationNew.Derived.Billing
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    public class TypeConfigElement
    {
        public string ID { get; set; }
        public string Value { get; set; }
    }

    public class TypesConfigElement
    {
        public List<TypeConfigElement> Types { get; } = new List<TypeConfigElement>();
    }

    public class BillingConfig
    {
        private readonly XElement m_root;

        public BillingConfig(string p_sFile) { m_root = XElement.Load(p_sFile); }

        /// <summary>The platform reaches the lists as Config.Items; both are the configuration itself here.</summary>
        public BillingConfig Config { get { return this; } }
        public BillingConfig Items { get { return this; } }

        /// <summary>The list of that name, or null when the file has none.</summary>
        public TypesConfigElement GetTypesElement(string p_sName)
        {
            XElement node = m_root.Elements("Types").FirstOrDefault(e => (string)e.Attribute("Name") == p_sName);
            if (node == null) return null;
            var types = new TypesConfigElement();
            types.Types.AddRange(node.Elements("Type").Select(t => new TypeConfigElement { ID = (string)t.Attribute("ID"), Value = (string)t.Attribute("Value") }));
            return types;
        }
    }
}
