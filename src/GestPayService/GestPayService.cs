namespace Nop.Plugin.Payments.GestPay.GestPayService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://ecomm.sella.it/", ConfigurationName="GestPay.WSCryptDecryptSoap")]
    public interface WSCryptDecryptSoap {
        
        // CODEGEN: Generating message contract since the wrapper name (EncryptRequest) of message Encrypt does not match the default value (Encrypt)
        [System.ServiceModel.OperationContractAttribute(Action="https://ecomm.sella.it/Encrypt", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<Nop.Plugin.Payments.GestPay.GestPayService.EncryptResponse> EncryptAsync(Nop.Plugin.Payments.GestPay.GestPayService.EncryptRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (DecryptRequest) of message Decrypt does not match the default value (Decrypt)
        [System.ServiceModel.OperationContractAttribute(Action="https://ecomm.sella.it/Decrypt", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<Nop.Plugin.Payments.GestPay.GestPayService.DecryptResponse> DecryptAsync(Nop.Plugin.Payments.GestPay.GestPayService.DecryptRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Encrypt", WrapperNamespace="https://ecomm.sella.it/", IsWrapped=true)]
    public partial class EncryptRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string shopLogin;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string uicCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string amount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string shopTransactionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=4)]
        public string shopTransactionId_2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=5)]
        public string subMerchantId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=6)]
        public string cardNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=7)]
        public string expiryMonth;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=8)]
        public string expiryYear;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=9)]
        public string buyerName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=10)]
        public string buyerEmail;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=11)]
        public string languageId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=12)]
        public string cvv;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=13)]
        public string cof;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=14)]
        public string customInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=15)]
        public string requestToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=16)]
        public string ppSellerProtection;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=17)]
        public string transKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=18)]
        public Nop.Plugin.Payments.GestPay.GestPayService.ShippingDetails shippingDetails;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=19)]
        [System.Xml.Serialization.XmlArrayItemAttribute("paymentType", IsNullable=false)]
        public string[] paymentTypes;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=20)]
        public Nop.Plugin.Payments.GestPay.GestPayService.PaymentTypeDetail paymentTypeDetail;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=21)]
        public string redFraudPrevention;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=22)]
        public Nop.Plugin.Payments.GestPay.GestPayService.RedCustomerInfo Red_CustomerInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=23)]
        public Nop.Plugin.Payments.GestPay.GestPayService.RedShippingInfo Red_ShippingInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=24)]
        public Nop.Plugin.Payments.GestPay.GestPayService.RedBillingInfo Red_BillingInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=25)]
        public Nop.Plugin.Payments.GestPay.GestPayService.RedCustomerData Red_CustomerData;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=26)]
        [System.Xml.Serialization.XmlArrayItemAttribute("UserCustomData", IsNullable=false)]
        public string[] Red_CustomInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=27)]
        public Nop.Plugin.Payments.GestPay.GestPayService.RedItems Red_Items;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=28)]
        public string Consel_MerchantPro;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=29)]
        public Nop.Plugin.Payments.GestPay.GestPayService.ConselCustomerInfo Consel_CustomerInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=30)]
        public string payPalBillingAgreementDescription;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=31)]
        public string amazonPayBillingAgreementDescription;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=32)]
        public string satisPayBillingAgreementDescription;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=33)]
        public Nop.Plugin.Payments.GestPay.GestPayService.EcommGestpayPaymentDetails OrderDetails;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=34)]
        public string apikey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=35)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Nop.Plugin.Payments.GestPay.GestPayService.ThreeDSEncryptTransDetails transDetails;
        
        public EncryptRequest() {
        }
        
        public EncryptRequest(string shopLogin, string uicCode, string amount, string shopTransactionId, string shopTransactionId_2, string subMerchantId, string cardNumber, string expiryMonth, string expiryYear, string buyerName, string buyerEmail, string languageId, string cvv, string cof, string customInfo, string requestToken, string ppSellerProtection, string transKey, Nop.Plugin.Payments.GestPay.GestPayService.ShippingDetails shippingDetails, string[] paymentTypes, Nop.Plugin.Payments.GestPay.GestPayService.PaymentTypeDetail paymentTypeDetail, string redFraudPrevention, Nop.Plugin.Payments.GestPay.GestPayService.RedCustomerInfo Red_CustomerInfo, Nop.Plugin.Payments.GestPay.GestPayService.RedShippingInfo Red_ShippingInfo, Nop.Plugin.Payments.GestPay.GestPayService.RedBillingInfo Red_BillingInfo, Nop.Plugin.Payments.GestPay.GestPayService.RedCustomerData Red_CustomerData, string[] Red_CustomInfo, Nop.Plugin.Payments.GestPay.GestPayService.RedItems Red_Items, string Consel_MerchantPro, Nop.Plugin.Payments.GestPay.GestPayService.ConselCustomerInfo Consel_CustomerInfo, string payPalBillingAgreementDescription, string amazonPayBillingAgreementDescription, string satisPayBillingAgreementDescription, Nop.Plugin.Payments.GestPay.GestPayService.EcommGestpayPaymentDetails OrderDetails, string apikey, Nop.Plugin.Payments.GestPay.GestPayService.ThreeDSEncryptTransDetails transDetails) {
            this.shopLogin = shopLogin;
            this.uicCode = uicCode;
            this.amount = amount;
            this.shopTransactionId = shopTransactionId;
            this.shopTransactionId_2 = shopTransactionId_2;
            this.subMerchantId = subMerchantId;
            this.cardNumber = cardNumber;
            this.expiryMonth = expiryMonth;
            this.expiryYear = expiryYear;
            this.buyerName = buyerName;
            this.buyerEmail = buyerEmail;
            this.languageId = languageId;
            this.cvv = cvv;
            this.cof = cof;
            this.customInfo = customInfo;
            this.requestToken = requestToken;
            this.ppSellerProtection = ppSellerProtection;
            this.transKey = transKey;
            this.shippingDetails = shippingDetails;
            this.paymentTypes = paymentTypes;
            this.paymentTypeDetail = paymentTypeDetail;
            this.redFraudPrevention = redFraudPrevention;
            this.Red_CustomerInfo = Red_CustomerInfo;
            this.Red_ShippingInfo = Red_ShippingInfo;
            this.Red_BillingInfo = Red_BillingInfo;
            this.Red_CustomerData = Red_CustomerData;
            this.Red_CustomInfo = Red_CustomInfo;
            this.Red_Items = Red_Items;
            this.Consel_MerchantPro = Consel_MerchantPro;
            this.Consel_CustomerInfo = Consel_CustomerInfo;
            this.payPalBillingAgreementDescription = payPalBillingAgreementDescription;
            this.amazonPayBillingAgreementDescription = amazonPayBillingAgreementDescription;
            this.satisPayBillingAgreementDescription = satisPayBillingAgreementDescription;
            this.OrderDetails = OrderDetails;
            this.apikey = apikey;
            this.transDetails = transDetails;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EncryptResponse", WrapperNamespace="https://ecomm.sella.it/", IsWrapped=true)]
    public partial class EncryptResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=0)]
        public System.Xml.XmlNode EncryptResult;
        
        public EncryptResponse() {
        }
        
        public EncryptResponse(System.Xml.XmlNode EncryptResult) {
            this.EncryptResult = EncryptResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Decrypt", WrapperNamespace="https://ecomm.sella.it/", IsWrapped=true)]
    public partial class DecryptRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=0)]
        public string shopLogin;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=1)]
        public string CryptedString;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=2)]
        public string apikey;
        
        public DecryptRequest() {
        }
        
        public DecryptRequest(string shopLogin, string CryptedString, string apikey) {
            this.shopLogin = shopLogin;
            this.CryptedString = CryptedString;
            this.apikey = apikey;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DecryptResponse", WrapperNamespace="https://ecomm.sella.it/", IsWrapped=true)]
    public partial class DecryptResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://ecomm.sella.it/", Order=0)]
        public System.Xml.XmlNode DecryptResult;
        
        public DecryptResponse() {
        }
        
        public DecryptResponse(System.Xml.XmlNode DecryptResult) {
            this.DecryptResult = DecryptResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class WSCryptDecryptSoapClient : System.ServiceModel.ClientBase<Nop.Plugin.Payments.GestPay.GestPayService.WSCryptDecryptSoap>, Nop.Plugin.Payments.GestPay.GestPayService.WSCryptDecryptSoap {
        
        /// <summary>
        /// Implement this partial method to configure the service endpoint.
        /// </summary>
        /// <param name="serviceEndpoint">The endpoint to configure</param>
        /// <param name="clientCredentials">The client credentials</param>
        static partial void ConfigureEndpoint(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, System.ServiceModel.Description.ClientCredentials clientCredentials);
        
        public WSCryptDecryptSoapClient(EndpointConfiguration endpointConfiguration) : 
                base(WSCryptDecryptSoapClient.GetBindingForEndpoint(endpointConfiguration), WSCryptDecryptSoapClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public WSCryptDecryptSoapClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(WSCryptDecryptSoapClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public WSCryptDecryptSoapClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(WSCryptDecryptSoapClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public WSCryptDecryptSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Threading.Tasks.Task<Nop.Plugin.Payments.GestPay.GestPayService.EncryptResponse> EncryptAsync(Nop.Plugin.Payments.GestPay.GestPayService.EncryptRequest request) {
            return base.Channel.EncryptAsync(request);
        }
        
        public System.Threading.Tasks.Task<Nop.Plugin.Payments.GestPay.GestPayService.DecryptResponse> DecryptAsync(Nop.Plugin.Payments.GestPay.GestPayService.DecryptRequest request) {
            return base.Channel.DecryptAsync(request);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.WSCryptDecryptSoap)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = 2147483647;
                result.AllowCookies = true;
                result.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
                return result;
            }
            if ((endpointConfiguration == EndpointConfiguration.WSCryptDecryptSoap12)) {
                System.ServiceModel.Channels.CustomBinding result = new System.ServiceModel.Channels.CustomBinding();
                System.ServiceModel.Channels.TextMessageEncodingBindingElement textBindingElement = new System.ServiceModel.Channels.TextMessageEncodingBindingElement();
                textBindingElement.MessageVersion = System.ServiceModel.Channels.MessageVersion.CreateVersion(System.ServiceModel.EnvelopeVersion.Soap12, System.ServiceModel.Channels.AddressingVersion.None);
                result.Elements.Add(textBindingElement);
                System.ServiceModel.Channels.HttpsTransportBindingElement httpsBindingElement = new System.ServiceModel.Channels.HttpsTransportBindingElement();
                httpsBindingElement.AllowCookies = true;
                httpsBindingElement.MaxBufferSize = int.MaxValue;
                httpsBindingElement.MaxReceivedMessageSize = 2147483647;
                result.Elements.Add(httpsBindingElement);
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.WSCryptDecryptSoap)) {
                return new System.ServiceModel.EndpointAddress("https://ecomms2s.sella.it/gestpay/GestPayWS/WsCryptDecrypt.asmx");
            }
            if ((endpointConfiguration == EndpointConfiguration.WSCryptDecryptSoap12)) {
                return new System.ServiceModel.EndpointAddress("https://ecomms2s.sella.it/gestpay/GestPayWS/WsCryptDecrypt.asmx");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        public enum EndpointConfiguration {
            
            WSCryptDecryptSoap,
            
            WSCryptDecryptSoap12,
        }
    }
}
