namespace Nop.Plugin.Payments.GestPay.GestPayService {
    // Data contracts of the Encrypt request, with only the members the processor sets.

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ecomm.sella.it/")]
    public partial class EcommGestpayPaymentDetails {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CustomerDetail CustomerDetail { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BillingAddress BillingAddress { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ShippingAddress ShippingAddress { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ecomm.sella.it/")]
    public partial class CustomerDetail {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string FirstName { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Lastname { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string PrimaryEmail { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ecomm.sella.it/")]
    public partial class BillingAddress {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string FirstName { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Lastname { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string StreetName { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Streetname2 { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string City { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ZipCode { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string State { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string CountryCode { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ecomm.sella.it/")]
    public partial class ShippingAddress {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string FirstName { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Lastname { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string StreetName { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Streetname2 { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string City { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ZipCode { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string State { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string CountryCode { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ecomm.sella.it/")]
    public partial class ThreeDSEncryptTransDetails {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EncryptThreeDsContainer threeDsContainer { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ecomm.sella.it/")]
    public partial class EncryptThreeDsContainer {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BuyerDetails buyerDetails { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ecomm.sella.it/")]
    public partial class BuyerDetails {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ThreeDSBillingAddress billingAddress { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ThreeDSShippingAddress shippingAddress { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public CardHolder cardHolder { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ecomm.sella.it/")]
    public partial class ThreeDSBillingAddress {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string city { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string country { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string postCode { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string state { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ecomm.sella.it/")]
    public partial class ThreeDSShippingAddress {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string city { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string country { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string postCode { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string state { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ecomm.sella.it/")]
    public partial class CardHolder {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string name { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string email { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ecomm.sella.it/")]
    public partial class ShippingDetails {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ecomm.sella.it/")]
    public partial class PaymentTypeDetail {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ecomm.sella.it/")]
    public partial class RedCustomerInfo {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ecomm.sella.it/")]
    public partial class RedShippingInfo {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ecomm.sella.it/")]
    public partial class RedBillingInfo {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ecomm.sella.it/")]
    public partial class RedCustomerData {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ecomm.sella.it/")]
    public partial class RedItems {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ecomm.sella.it/")]
    public partial class ConselCustomerInfo {
    }
}
