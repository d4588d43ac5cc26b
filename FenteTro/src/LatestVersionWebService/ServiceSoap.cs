namespace FenteTro.LatestVersionWebService {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://updates.example/versionservice", ConfigurationName="LatestVersionWebService.ServiceSoap")]
    public interface ServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://updates.example/versionservice/HelloWorld", ReplyAction="*")]
        HelloWorldResponse HelloWorld(HelloWorldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://updates.example/versionservice/LatestVersionNumber", ReplyAction="*")]
        LatestVersionNumberResponse LatestVersionNumber(LatestVersionNumberRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://updates.example/versionservice/LatestVersionDate", ReplyAction="*")]
        LatestVersionDateResponse LatestVersionDate(LatestVersionDateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://updates.example/versionservice/LatestVersionComment", ReplyAction="*")]
        LatestVersionCommentResponse LatestVersionComment(LatestVersionCommentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://updates.example/versionservice/LatestVersionURL", ReplyAction="*")]
        LatestVersionURLResponse LatestVersionURL(LatestVersionURLRequest request);
    }
}
