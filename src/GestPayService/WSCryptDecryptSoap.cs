namespace Nop.Plugin.Payments.GestPay.GestPayService
{
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using System.Threading.Tasks;

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace = "https://ecomm.sella.it/", ConfigurationName = "GestPayService.WSCryptDecryptSoap")]
    public interface WSCryptDecryptSoap
    {
        
        [OperationContractAttribute(Action="https://ecomm.sella.it/Encrypt", ReplyAction="*")]
        EncryptResponse Encrypt(EncryptRequest request);
        
        [OperationContractAttribute(Action="https://ecomm.sella.it/Encrypt", ReplyAction="*")]
        System.Threading.Tasks.Task<EncryptResponse> EncryptAsync(EncryptRequest request);
        
        [OperationContractAttribute(Action="https://ecomm.sella.it/Decrypt", ReplyAction="*")]
        DecryptResponse Decrypt(DecryptRequest request);
        
        [OperationContractAttribute(Action="https://ecomm.sella.it/Decrypt", ReplyAction="*")]
        System.Threading.Tasks.Task<DecryptResponse> DecryptAsync(DecryptRequest request);
    }
}
