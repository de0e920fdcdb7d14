/*
 * Number is another name for BatchNumber; reads and writes pass straight through.
 */
namespace Welririx.Billing
{
    public partial class PaymentBatch
    {
        public string Number { get { return BatchNumber; } set { BatchNumber = value; } }
    }
}
