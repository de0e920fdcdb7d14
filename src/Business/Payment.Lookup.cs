namespace Welririx.Billing
{
    using System;
    using System.Linq;
    using Welririx.Core.Business;

    public partial class Payment
    {
        private string m_pendType;

        /// <summary>The stored pending state: the first letter of its name, N when there is none.</summary>
        [Column("PendType")]
        public string PendTypeCode
        {
            get { return string.IsNullOrEmpty(m_pendType) ? "N" : m_pendType; }
            set { m_pendType = value; }
        }

        /// <summary>The pending state whose name starts with the stored letter (the first such one).</summary>
        public PaymentPendingState PendType
        {
            get { return Enum.GetValues(typeof(PaymentPendingState)).Cast<PaymentPendingState>().FirstOrDefault(s => s.ToString()[0] == PendTypeCode[0]); }
            set { PendTypeCode = value.ToString().Substring(0, 1); }
        }

        [Column] public decimal DonationAmount { get; set; }
        [Column] public string CheckNumber { get; set; }

        [Relation("SourceCode", "Code")] public IPaymentSource Source { get; set; }
        [Relation("BillTypeKey", "BillTypeKey")] public IBillType BillType { get; set; }
    }

    public partial class PaymentBatch
    {
        public string Number { get { return BatchNumber; } set { BatchNumber = value; } }
        private string m_postStatus;

        /// <summary>Y once the batch is posted; N (the default) before.</summary>
        [Column]
        public string PostStatus
        {
            get { return string.IsNullOrEmpty(m_postStatus) ? "N" : m_postStatus; }
            set { m_postStatus = value; }
        }

        [Column] public DateTime PostedDateTime { get; set; }

        [Relation("SourceCode", "Code")] public IPaymentSource Source { get; set; }
    }
}
