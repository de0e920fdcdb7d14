// Stand-in for the platform's sign-in, written for this project: the user is the employee that Web.config names,
// with the rights that the UserRight table gives that employee.
namespace Welririx.Core.Security
{
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using Welririx.Core.Data;
    using Welririx.Resources;

    public class User
    {
        private readonly HashSet<int> m_rights = new HashSet<int>();

        public User(string employeeId)
        {
            Employee = new Employee { CurrentUser = this };
            Employee.EmployeeID = employeeId;
            Employee.LoadByKey();
            foreach (DataRow row in Database.Query("SELECT RightID FROM UserRight WHERE EmployeeID = @p0", employeeId).Rows)
                m_rights.Add(Converter.CastToInt(row["RightID"]));
        }

        /// <summary>The user of this web application: the employee id in the appSetting "EmployeeID".</summary>
        public static User FromConfig()
        {
            return new User(ConfigurationManager.AppSettings["EmployeeID"] ?? NullDefault.StringDefault);
        }

        public IEmployee Employee { get; private set; }

        public bool HasAccess(int right)
        {
            return m_rights.Contains(right);
        }
    }
}

namespace Welririx.Core.AccessControl
{
    /// <summary>The right ids are plain numbers; this namespace holds only their type.</summary>
    public struct AccessRight
    {
        public int ID;
    }
}
