namespace FenteTro.LatestVersionWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="LatestVersionWebService.ServiceSoap")]
    public interface ServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://versioncheck.example/updates/HelloWorld", ReplyAction="*")]
        FenteTro.LatestVersionWebService.HelloWorldResponse HelloWorld(FenteTro.LatestVersionWebService.HelloWorldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://versioncheck.example/updates/LatestVersionNumber", ReplyAction="*")]
        FenteTro.LatestVersionWebService.LatestVersionNumberResponse LatestVersionNumber(FenteTro.LatestVersionWebService.LatestVersionNumberRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://versioncheck.example/updates/LatestVersionDate", ReplyAction="*")]
        FenteTro.LatestVersionWebService.LatestVersionDateResponse LatestVersionDate(FenteTro.LatestVersionWebService.LatestVersionDateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://versioncheck.example/updates/LatestVersionComment", ReplyAction="*")]
        FenteTro.LatestVersionWebService.LatestVersionCommentResponse LatestVersionComment(FenteTro.LatestVersionWebService.LatestVersionCommentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://versioncheck.example/updates/LatestVersionURL", ReplyAction="*")]
        FenteTro.LatestVersionWebService.LatestVersionURLResponse LatestVersionURL(FenteTro.LatestVersionWebService.LatestVersionURLRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class HelloWorldRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="HelloWorld", Namespace="http://versioncheck.example/updates", Order=0)]
        public FenteTro.LatestVersionWebService.HelloWorldRequestBody Body;
        
        public HelloWorldRequest() {
        }
        
        public HelloWorldRequest(FenteTro.LatestVersionWebService.HelloWorldRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class HelloWorldResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="HelloWorldResponse", Namespace="http://versioncheck.example/updates", Order=0)]
        public FenteTro.LatestVersionWebService.HelloWorldResponseBody Body;
        
        public HelloWorldResponse() {
        }
        
        public HelloWorldResponse(FenteTro.LatestVersionWebService.HelloWorldResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class LatestVersionNumberRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="LatestVersionNumber", Namespace="http://versioncheck.example/updates", Order=0)]
        public FenteTro.LatestVersionWebService.LatestVersionNumberRequestBody Body;
        
        public LatestVersionNumberRequest() {
        }
        
        public LatestVersionNumberRequest(FenteTro.LatestVersionWebService.LatestVersionNumberRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class LatestVersionNumberResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="LatestVersionNumberResponse", Namespace="http://versioncheck.example/updates", Order=0)]
        public FenteTro.LatestVersionWebService.LatestVersionNumberResponseBody Body;
        
        public LatestVersionNumberResponse() {
        }
        
        public LatestVersionNumberResponse(FenteTro.LatestVersionWebService.LatestVersionNumberResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class LatestVersionDateRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="LatestVersionDate", Namespace="http://versioncheck.example/updates", Order=0)]
        public FenteTro.LatestVersionWebService.LatestVersionDateRequestBody Body;
        
        public LatestVersionDateRequest() {
        }
        
        public LatestVersionDateRequest(FenteTro.LatestVersionWebService.LatestVersionDateRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class LatestVersionDateResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="LatestVersionDateResponse", Namespace="http://versioncheck.example/updates", Order=0)]
        public FenteTro.LatestVersionWebService.LatestVersionDateResponseBody Body;
        
        public LatestVersionDateResponse() {
        }
        
        public LatestVersionDateResponse(FenteTro.LatestVersionWebService.LatestVersionDateResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class LatestVersionCommentRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="LatestVersionComment", Namespace="http://versioncheck.example/updates", Order=0)]
        public FenteTro.LatestVersionWebService.LatestVersionCommentRequestBody Body;
        
        public LatestVersionCommentRequest() {
        }
        
        public LatestVersionCommentRequest(FenteTro.LatestVersionWebService.LatestVersionCommentRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class LatestVersionCommentResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="LatestVersionCommentResponse", Namespace="http://versioncheck.example/updates", Order=0)]
        public FenteTro.LatestVersionWebService.LatestVersionCommentResponseBody Body;
        
        public LatestVersionCommentResponse() {
        }
        
        public LatestVersionCommentResponse(FenteTro.LatestVersionWebService.LatestVersionCommentResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class LatestVersionURLRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="LatestVersionURL", Namespace="http://versioncheck.example/updates", Order=0)]
        public FenteTro.LatestVersionWebService.LatestVersionURLRequestBody Body;
        
        public LatestVersionURLRequest() {
        }
        
        public LatestVersionURLRequest(FenteTro.LatestVersionWebService.LatestVersionURLRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class LatestVersionURLResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="LatestVersionURLResponse", Namespace="http://versioncheck.example/updates", Order=0)]
        public FenteTro.LatestVersionWebService.LatestVersionURLResponseBody Body;
        
        public LatestVersionURLResponse() {
        }
        
        public LatestVersionURLResponse(FenteTro.LatestVersionWebService.LatestVersionURLResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class ServiceSoapClient : System.ServiceModel.ClientBase<FenteTro.LatestVersionWebService.ServiceSoap>, FenteTro.LatestVersionWebService.ServiceSoap {
        
        public ServiceSoapClient() {
        }
        
        public ServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FenteTro.LatestVersionWebService.HelloWorldResponse FenteTro.LatestVersionWebService.ServiceSoap.HelloWorld(FenteTro.LatestVersionWebService.HelloWorldRequest request) {
            return base.Channel.HelloWorld(request);
        }
        
        public string HelloWorld() {
            FenteTro.LatestVersionWebService.HelloWorldRequest inValue = new FenteTro.LatestVersionWebService.HelloWorldRequest();
            inValue.Body = new FenteTro.LatestVersionWebService.HelloWorldRequestBody();
            FenteTro.LatestVersionWebService.HelloWorldResponse retVal = ((FenteTro.LatestVersionWebService.ServiceSoap)(this)).HelloWorld(inValue);
            return retVal.Body.HelloWorldResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FenteTro.LatestVersionWebService.LatestVersionNumberResponse FenteTro.LatestVersionWebService.ServiceSoap.LatestVersionNumber(FenteTro.LatestVersionWebService.LatestVersionNumberRequest request) {
            return base.Channel.LatestVersionNumber(request);
        }
        
        public string LatestVersionNumber(string appName) {
            FenteTro.LatestVersionWebService.LatestVersionNumberRequest inValue = new FenteTro.LatestVersionWebService.LatestVersionNumberRequest();
            inValue.Body = new FenteTro.LatestVersionWebService.LatestVersionNumberRequestBody();
            inValue.Body.appName = appName;
            FenteTro.LatestVersionWebService.LatestVersionNumberResponse retVal = ((FenteTro.LatestVersionWebService.ServiceSoap)(this)).LatestVersionNumber(inValue);
            return retVal.Body.LatestVersionNumberResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FenteTro.LatestVersionWebService.LatestVersionDateResponse FenteTro.LatestVersionWebService.ServiceSoap.LatestVersionDate(FenteTro.LatestVersionWebService.LatestVersionDateRequest request) {
            return base.Channel.LatestVersionDate(request);
        }
        
        public System.DateTime LatestVersionDate(string appName) {
            FenteTro.LatestVersionWebService.LatestVersionDateRequest inValue = new FenteTro.LatestVersionWebService.LatestVersionDateRequest();
            inValue.Body = new FenteTro.LatestVersionWebService.LatestVersionDateRequestBody();
            inValue.Body.appName = appName;
            FenteTro.LatestVersionWebService.LatestVersionDateResponse retVal = ((FenteTro.LatestVersionWebService.ServiceSoap)(this)).LatestVersionDate(inValue);
            return retVal.Body.LatestVersionDateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FenteTro.LatestVersionWebService.LatestVersionCommentResponse FenteTro.LatestVersionWebService.ServiceSoap.LatestVersionComment(FenteTro.LatestVersionWebService.LatestVersionCommentRequest request) {
            return base.Channel.LatestVersionComment(request);
        }
        
        public string LatestVersionComment(string appName) {
            FenteTro.LatestVersionWebService.LatestVersionCommentRequest inValue = new FenteTro.LatestVersionWebService.LatestVersionCommentRequest();
            inValue.Body = new FenteTro.LatestVersionWebService.LatestVersionCommentRequestBody();
            inValue.Body.appName = appName;
            FenteTro.LatestVersionWebService.LatestVersionCommentResponse retVal = ((FenteTro.LatestVersionWebService.ServiceSoap)(this)).LatestVersionComment(inValue);
            return retVal.Body.LatestVersionCommentResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FenteTro.LatestVersionWebService.LatestVersionURLResponse FenteTro.LatestVersionWebService.ServiceSoap.LatestVersionURL(FenteTro.LatestVersionWebService.LatestVersionURLRequest request) {
            return base.Channel.LatestVersionURL(request);
        }
        
        public string LatestVersionURL(string appName) {
            FenteTro.LatestVersionWebService.LatestVersionURLRequest inValue = new FenteTro.LatestVersionWebService.LatestVersionURLRequest();
            inValue.Body = new FenteTro.LatestVersionWebService.LatestVersionURLRequestBody();
            inValue.Body.appName = appName;
            FenteTro.LatestVersionWebService.LatestVersionURLResponse retVal = ((FenteTro.LatestVersionWebService.ServiceSoap)(this)).LatestVersionURL(inValue);
            return retVal.Body.LatestVersionURLResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://versioncheck.example/updates")]
    public partial class HelloWorldRequestBody {
        
        public HelloWorldRequestBody() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://versioncheck.example/updates")]
    public partial class HelloWorldResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string HelloWorldResult;
        
        public HelloWorldResponseBody() {
        }
        
        public HelloWorldResponseBody(string HelloWorldResult) {
            this.HelloWorldResult = HelloWorldResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://versioncheck.example/updates")]
    public partial class LatestVersionNumberRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string appName;
        
        public LatestVersionNumberRequestBody() {
        }
        
        public LatestVersionNumberRequestBody(string appName) {
            this.appName = appName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://versioncheck.example/updates")]
    public partial class LatestVersionNumberResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string LatestVersionNumberResult;
        
        public LatestVersionNumberResponseBody() {
        }
        
        public LatestVersionNumberResponseBody(string LatestVersionNumberResult) {
            this.LatestVersionNumberResult = LatestVersionNumberResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://versioncheck.example/updates")]
    public partial class LatestVersionDateRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string appName;
        
        public LatestVersionDateRequestBody() {
        }
        
        public LatestVersionDateRequestBody(string appName) {
            this.appName = appName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://versioncheck.example/updates")]
    public partial class LatestVersionDateResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=0)]
        public System.DateTime LatestVersionDateResult;
        
        public LatestVersionDateResponseBody() {
        }
        
        public LatestVersionDateResponseBody(System.DateTime LatestVersionDateResult) {
            this.LatestVersionDateResult = LatestVersionDateResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://versioncheck.example/updates")]
    public partial class LatestVersionCommentRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string appName;
        
        public LatestVersionCommentRequestBody() {
        }
        
        public LatestVersionCommentRequestBody(string appName) {
            this.appName = appName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://versioncheck.example/updates")]
    public partial class LatestVersionCommentResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string LatestVersionCommentResult;
        
        public LatestVersionCommentResponseBody() {
        }
        
        public LatestVersionCommentResponseBody(string LatestVersionCommentResult) {
            this.LatestVersionCommentResult = LatestVersionCommentResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://versioncheck.example/updates")]
    public partial class LatestVersionURLRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string appName;
        
        public LatestVersionURLRequestBody() {
        }
        
        public LatestVersionURLRequestBody(string appName) {
            this.appName = appName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://versioncheck.example/updates")]
    public partial class LatestVersionURLResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string LatestVersionURLResult;
        
        public LatestVersionURLResponseBody() {
        }
        
        public LatestVersionURLResponseBody(string LatestVersionURLResult) {
            this.LatestVersionURLResult = LatestVersionURLResult;
        }
    }
}
