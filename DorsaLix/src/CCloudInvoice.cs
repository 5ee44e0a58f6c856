/*
 * Models an invoice that is stored in MongoDB and passed through DataContract serialization. It
 * holds an integer id, an owner, payment and date fields, a billing contact, account data and line
 * details. It also exposes a computed total including tax.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RaldaNo;


namespace DorsaLix
{
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.CLOUD_ORDER)]
    [DataContract]
    public class CCloudInvoice
    {
        /// <summary>
        /// Culture starts as "fr-fr" and Paid as true when the constructor runs.
        /// DataContractSerializer creates objects without running field initializers, so these
        /// defaults do not apply to data it reads.
        /// </summary>
        private string _culture = "fr-fr";
        private bool _paid = true;

        [BsonId(IdGenerator = typeof(CIntIdGenerator<CCloudInvoice>))]
            [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string InvoiceNumber { get; set; }

        [DataMember]
        public string OwnerGuid { get; set; }

        [DataMember]
        public bool Paid
        {
            get { return _paid; }
            set { _paid = value; }
        }

        /// <summary>
        /// PaidDate, SamplingDate and StartDate are DateTime.MinValue until assigned.
        /// </summary>
        [DataMember]
        public DateTime PaidDate { get; set; }

        [DataMember]
        public DateTime SamplingDate { get; set; }

        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public CPaymentContact ContactBilling { get; set; }
       
        [DataMember]
        public CPaymentInfo AccountInformation { get; set; }
        
        [DataMember]
        public string PrintedInvoiceId { get; set; }

        [DataMember]
        public string PrintedInvoiceFilename { get; set; }


        [DataMember]
        public double TotalPrice { get; set; }

        [DataMember]
        public double TVA { get; set; }

        [DataMember]
        [BsonExtraElements]
        public double TotalPriceTTC
        {
            // The gross total is TotalPrice plus TotalPrice times TVA, rounded to two decimals
            // with Math.Round's default round-half-to-even. TVA is therefore a fraction: for
            // example, 100 with 0.2 gives 100 + 20 = 120.
            get { return Math.Round(TotalPrice + (TotalPrice * TVA), 2); }
        }

        [DataMember]
        public List<CInvoiceDetail> Details { get; set; }

        [DataMember]
        public string Culture {
            get { return _culture; }
            set { _culture = value; }
        }

        [DataMember]
        public string Currency { get; set; }
    }
}
