// Stand-in for the platform's product configuration (Welririx.Core.ConfigurationNew), written for this project: a
// product family's settings come from App_Data/<Family>Config.xml, whose <Types Name="..."> lists hold <Type ID="shown"
// Value="stored"/> entries.
namespace Welririx.Core
{
    using System.Collections.Generic;
    using Welririx.Core.ConfigurationNew.Derived;

    public static partial class ServerApplication
    {
        private static readonly ConfigContext s_config = new ConfigContext();

        public static ConfigContext ConfigContext { get { return s_config; } }
    }

    public class ConfigContext
    {
        private readonly Dictionary<string, object> m_configs = new Dictionary<string, object>();

        /// <summary>The configuration of a product family ("Billing" gives a BillingConfig), read once.</summary>
        public object GetConfig(string p_sProductFamily)
        {
            lock (m_configs)
            {
                object config;
                if (!m_configs.TryGetValue(p_sProductFamily, out config))
                {
                    var items = ConfigItems.Load(System.IO.Path.Combine(Data.Database.DataFolder, p_sProductFamily + "Config.xml"));
                    config = p_sProductFamily == "Billing" ? new ConfigurationNew.Derived.Billing.BillingConfig(items) : (object)new ProductConfig { Items = items };
                    m_configs[p_sProductFamily] = config;
                }
                return config;
            }
        }
    }
}

namespace Welririx.Core.ConfigurationNew.Derived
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
        public string Name { get; set; }
        public List<TypeConfigElement> Types { get; set; }
    }

    public class ConfigItems
    {
        private readonly Dictionary<string, TypesConfigElement> m_types = new Dictionary<string, TypesConfigElement>();

        public static ConfigItems Load(string file)
        {
            var items = new ConfigItems();
            if (!System.IO.File.Exists(file)) return items;
            foreach (XElement t in XDocument.Load(file).Root.Elements("Types"))
            {
                var element = new TypesConfigElement
                {
                    Name = (string)t.Attribute("Name"),
                    Types = t.Elements("Type").Select(x => new TypeConfigElement { ID = (string)x.Attribute("ID"), Value = (string)x.Attribute("Value") }).ToList()
                };
                items.m_types[element.Name] = element;
            }
            return items;
        }

        /// <summary>The list of that name, or null.</summary>
        public TypesConfigElement GetTypesElement(string p_sName)
        {
            TypesConfigElement t;
            return m_types.TryGetValue(p_sName, out t) ? t : null;
        }
    }

    public class ProductConfig
    {
        public ConfigItems Items { get; set; }
    }
}

namespace Welririx.Core.ConfigurationNew.Derived.Billing
{
    /// <summary>The billing product's configuration (App_Data/BillingConfig.xml).</summary>
    public class BillingConfig
    {
        public BillingConfig(ConfigItems items) { Config = new ProductConfig { Items = items }; }

        public ProductConfig Config { get; private set; }
    }
}
