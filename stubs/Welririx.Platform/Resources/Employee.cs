// Stand-in for the Resources product's employee component, written for this project from the callers in src/.
namespace Welririx.Resources
{
    using Welririx.Core;
    using Welririx.Core.Business;

    public interface IEmployee
    {
        string EmployeeID { get; set; }
        string Name { get; }
        IContact Contact { get; }
        Result LoadByKey();
        Result CopyFrom(object other);
        Result Clear();
    }

    public interface IContact
    {
        IIdentity Identity { get; }
    }

    public interface IIdentity
    {
        string FirstName { get; set; }
        string LastName { get; set; }
    }

    [Table("Employee", "EmployeeID")]
    public class Employee : BusinessComponent, IEmployee, IContact, IIdentity
    {
        [Column] public string EmployeeID { get; set; }
        [Column] public string FirstName { get; set; }
        [Column] public string LastName { get; set; }

        public string Name { get { return (FirstName + " " + LastName).Trim(); } }
        public IContact Contact { get { return this; } }
        public IIdentity Identity { get { return this; } }

        public override string ToString()
        {
            return EmployeeID;
        }
    }
}
