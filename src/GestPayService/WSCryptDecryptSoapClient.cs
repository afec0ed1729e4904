namespace Nop.Plugin.Payments.GestPay.GestPayService {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Threading.Tasks;
    using System.ServiceModel;
    using System.Xml.Linq;

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class WSCryptDecryptSoapClient : System.ServiceModel.ClientBase<WSCryptDecryptSoap>, WSCryptDecryptSoap {
        public WSCryptDecryptSoapClient() {
        }

        public WSCryptDecryptSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public WSCryptDecryptSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WSCryptDecryptSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WSCryptDecryptSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        EncryptResponse WSCryptDecryptSoap.Encrypt(EncryptRequest request) {
            return base.Channel.Encrypt(request);
        }

        public System.Xml.Linq.XElement Encrypt(string shopLogin, string uicCode, string amount, string shopTransactionId, string cardNumber, string expiryMonth, string expiryYear, string buyerName, string buyerEmail, string languageId, string cvv, string customInfo) {
            EncryptRequest inValue = new EncryptRequest();
            inValue.Body = new EncryptRequestBody();
            inValue.Body.shopLogin = shopLogin;
            inValue.Body.uicCode = uicCode;
            inValue.Body.amount = amount;
            inValue.Body.shopTransactionId = shopTransactionId;
            inValue.Body.cardNumber = cardNumber;
            inValue.Body.expiryMonth = expiryMonth;
            inValue.Body.expiryYear = expiryYear;
            inValue.Body.buyerName = buyerName;
            inValue.Body.buyerEmail = buyerEmail;
            inValue.Body.languageId = languageId;
            inValue.Body.cvv = cvv;
            inValue.Body.customInfo = customInfo;
            EncryptResponse retVal = ((WSCryptDecryptSoap)(this)).Encrypt(inValue);
            return retVal.Body.EncryptResult;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EncryptResponse> WSCryptDecryptSoap.EncryptAsync(EncryptRequest request) {
            return base.Channel.EncryptAsync(request);
        }
        
        public System.Threading.Tasks.Task<EncryptResponse> EncryptAsync(string shopLogin, string uicCode, string amount, string shopTransactionId, string cardNumber, string expiryMonth, string expiryYear, string buyerName, string buyerEmail, string languageId, string cvv, string customInfo) {
            EncryptRequest inValue = new EncryptRequest();
            inValue.Body = new EncryptRequestBody();
            inValue.Body.shopLogin = shopLogin;
            inValue.Body.uicCode = uicCode;
            inValue.Body.amount = amount;
            inValue.Body.shopTransactionId = shopTransactionId;
            inValue.Body.cardNumber = cardNumber;
            inValue.Body.expiryMonth = expiryMonth;
            inValue.Body.expiryYear = expiryYear;
            inValue.Body.buyerName = buyerName;
            inValue.Body.buyerEmail = buyerEmail;
            inValue.Body.languageId = languageId;
            inValue.Body.cvv = cvv;
            inValue.Body.customInfo = customInfo;
            return ((WSCryptDecryptSoap)(this)).EncryptAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        DecryptResponse WSCryptDecryptSoap.Decrypt(DecryptRequest request) {
            return base.Channel.Decrypt(request);
        }
        
        public System.Xml.Linq.XElement Decrypt(string shopLogin, string CryptedString) {
            DecryptRequest inValue = new DecryptRequest();
            inValue.Body = new DecryptRequestBody();
            inValue.Body.shopLogin = shopLogin;
            inValue.Body.CryptedString = CryptedString;
            DecryptResponse retVal = ((WSCryptDecryptSoap)(this)).Decrypt(inValue);
            return retVal.Body.DecryptResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DecryptResponse> WSCryptDecryptSoap.DecryptAsync(DecryptRequest request) {
            return base.Channel.DecryptAsync(request);
        }
        
        public System.Threading.Tasks.Task<DecryptResponse> DecryptAsync(string shopLogin, string CryptedString) {
            DecryptRequest inValue = new DecryptRequest();
            inValue.Body = new DecryptRequestBody();
            inValue.Body.shopLogin = shopLogin;
            inValue.Body.CryptedString = CryptedString;
            return ((WSCryptDecryptSoap)(this)).DecryptAsync(inValue);
        }
    }
}
