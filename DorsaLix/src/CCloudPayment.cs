/*
 * Holds a customer's payment setup, stored in MongoDB and sent through DataContract serialization.
 * It covers owner ids, billing contact, payment info, invoice ids, tax rate, currency, payment
 * mode, per-product prices and one-off transactions. Each property setter stores its value and
 * then raises PropertyChanged with a name. CheckPrices fills the price list with a default entry
 * for each of seven products that lacks one, leaving existing entries untouched. Code that needs
 * all seven products priced must call CheckPrices first, since nothing else in this class adds
 * those entries.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using System.ComponentModel;
using RaldaNo;
using System.Collections.ObjectModel;

namespace DorsaLix
{
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.CLOUD_ORDER)]
    [DataContract]
    public class CCloudPayment : INotifyPropertyChanged
    {
        private string _guid;
        private string _companyGuid;
        private string _containerGuid;
        private string _serverCloudGuid;

        private CPaymentContact _contactBilling;
        private CPaymentInfo _paymentInfo;

        /// <summary>
        /// Invoices holds int ids, the same type as CCloudInvoice.ID, rather than invoice objects.
        /// </summary>
        private List<int> _invoices;


        private DateTime _subsciptionDate;
 
        /// <summary>
        /// TVA defaults to 0.2, used as a fraction of the price.
        /// </summary>
        private double _tva = 0.2;

        private string _paymentWay;
        /// <summary>
        /// PaymentType defaults to "CORE", Currency to "EUR" and CanEdit to true. These defaults
        /// hold for objects built with new or by the BSON driver; DataContractSerializer skips
        /// field initializers, so values missing from its input end up null or false.
        /// </summary>
        private string _paymentType = "CORE";
        private string _currency = "EUR";
        private bool _canEdit = true;
        
        private List<CPaymentPrice> _productsPrices;
        /// <summary>
        /// ObservableCollection raises its own CollectionChanged on adds and removals, which this
        /// class's PropertyChanged does not report.
        /// </summary>
        private ObservableCollection<CPonctualTransaction> _ponctualTransactions;

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid
        {
            get { return _guid; }
            // Every setter assigns first and then raises, so handlers read the new value; the
            // event fires even when the value did not change.
            set { _guid = value; RaisePropertyChanged("Guid"); }
        }

       [DataMember]
        public string CompanyGuid {
            get { return _companyGuid; }
            set { _companyGuid = value; RaisePropertyChanged("CompanyGuid"); }
        }

       [DataMember]
        public string ContainerGuid
        {
            get { return _containerGuid; }
            set { _containerGuid = value; RaisePropertyChanged("ContainerGuid"); }
        }

       [DataMember]
        public string ServerCloudGuid
        {
            get { return _serverCloudGuid; }
            set { _serverCloudGuid = value; RaisePropertyChanged("ServerCloudGuid"); }
        }

       [DataMember]
        public CPaymentContact ContactBilling
        {
            get { return _contactBilling; }
            set { _contactBilling = value; RaisePropertyChanged("ContactBilling"); }
        }

       [DataMember]
        public CPaymentInfo PaymentInfo
        {
            get { return _paymentInfo; }
            set { _paymentInfo = value; RaisePropertyChanged("PaymentInfo"); }
        }

      [DataMember]
       public List<int> Invoices
       {
           get { return _invoices; }
           set { _invoices = value; RaisePropertyChanged("Invoices"); }
       }

      [DataMember]
        public DateTime SubsciptionDate
        {
            get { return _subsciptionDate; }
            set { _subsciptionDate = value; RaisePropertyChanged("SubsciptionDate"); }
        }

      [DataMember]
        public double TVA
        {
            get { return _tva; }
            set { _tva = value; RaisePropertyChanged("TVA"); }
        }

      [DataMember]
        public string Currency
        {
            get { return _currency; }
            set { _currency = value; RaisePropertyChanged("Currency"); }
        }

       [DataMember]
        public string PaymentWay
        {
            get { return _paymentWay; }
            set { _paymentWay = value; RaisePropertyChanged("PaymentWay"); }
        }

   
      [DataMember]
        public string PaymentType
        {
            get { return _paymentType; }
            set { _paymentType = value; RaisePropertyChanged("PaymentType"); }
        }

      [DataMember]
        public bool CanEdit
        {
            get { return _canEdit; }
            set { _canEdit = value; RaisePropertyChanged("CanEdit"); }
        }


       [DataMember]
       public List<CPaymentPrice> ProductsPrices
       {
           get { return _productsPrices; }
           set { _productsPrices = value; RaisePropertyChanged("Prices"); }
       }

       [DataMember]
       public ObservableCollection<CPonctualTransaction> PonctualTransactions
       {
           // The getter creates an empty collection on first read, so it never returns null, but
           // that creation raises no PropertyChanged. After the property is set to null, the next
           // read replaces it with a fresh empty collection.
           get {
                if(_ponctualTransactions == null)
                {
                    _ponctualTransactions = new ObservableCollection<CPonctualTransaction>();
                }

               return _ponctualTransactions;
           }
           set { _ponctualTransactions = value; RaisePropertyChanged("PonctualTransactions"); }
       }

       /// <summary>
       /// Ensures the price list exists and has an entry for each of seven products, adding
       /// defaults only where one is missing. It writes to the field rather than through the
       /// property, so it raises no PropertyChanged.
       /// </summary>
       public void CheckPrices()
       {
           if (_productsPrices == null)
           {
               _productsPrices = new List<CPaymentPrice>();
           }

           // Each check counts matching entries and adds one only when the count is zero. An entry
           // already present keeps its own price, and duplicates already in the list are left as
           // they are. For example, a list holding only TWS_PRO gets six new entries, with
           // RealPrice 2, 1, 49, 1, 5 and 29.
           if (_productsPrices.Count(u => u.Product == EProducts.TWS_PRO) == 0)
           {
               _productsPrices.Add(
                   new CPaymentPrice{Product = EProducts.TWS_PRO, Designation = "TWS Pro",  RealPrice = 5 }
                   );
           }

           if (_productsPrices.Count(u => u.Product == EProducts.TWS_PRO_PLUS) == 0)
           {
               _productsPrices.Add(
                   new CPaymentPrice { Product = EProducts.TWS_PRO_PLUS, Designation = "TWS Pro+", RealPrice = 2 }
                   );
           }

           if (_productsPrices.Count(u => u.Product == EProducts.DORRAREX) == 0)
           {
               _productsPrices.Add(
                   new CPaymentPrice { Product = EProducts.DORRAREX, Designation = "Option TWS Softphone", RealPrice = 1 }
                   );
           }


           if (_productsPrices.Count(u => u.Product == EProducts.ADDON_SMART_ATTENDANT) == 0)
           {
               _productsPrices.Add(
                   new CPaymentPrice { Product = EProducts.ADDON_SMART_ATTENDANT, Designation = "TWS Smart Attendant", RealPrice = 49 }
                   );
           }

           if (_productsPrices.Count(u => u.Product == EProducts.ADDON_USER_ACITON_MONITORING) == 0)
           {
               _productsPrices.Add(
                   new CPaymentPrice { Product = EProducts.ADDON_USER_ACITON_MONITORING, Designation = "TWS User Monitoring", RealPrice = 1 }
                   );
           }

           if (_productsPrices.Count(u => u.Product == EProducts.TWS_FOR_S4B) == 0)
           {
               _productsPrices.Add(
                   new CPaymentPrice { Product = EProducts.TWS_FOR_S4B, Designation = "TWS for Skype for Business", RealPrice = 5 }
                   );
           }

           if (_productsPrices.Count(u => u.Product == EProducts.ADDON_API_KEY) == 0)
           {
               _productsPrices.Add(
                   new CPaymentPrice { Product = EProducts.ADDON_API_KEY, Designation = "TWS Api Key", RealPrice = 29 }
                   );
           }
       }

        /// <summary>
        /// Raises PropertyChanged with the given name when at least one handler is subscribed; with
        /// no handler attached it does nothing.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The event is neither a DataMember nor a mapped property or field, so subscriptions are
        /// not saved and are absent after a load.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
