#pragma warning disable 1591

namespace ZenbeRel.User.WIN.Client.OmniGeneralService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OmniGeneralClient : System.ServiceModel.ClientBase<ZenbeRel.User.WIN.Client.OmniGeneralService.IOmniGeneral>, ZenbeRel.User.WIN.Client.OmniGeneralService.IOmniGeneral {
        
        public OmniGeneralClient() {
        }
        
        public OmniGeneralClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string GetData(int value) {
            return base.Channel.GetData(value);
        }
    }
}
#pragma warning restore 1591
