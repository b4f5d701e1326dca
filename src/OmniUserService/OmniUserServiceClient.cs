#pragma warning disable 1591

namespace ZenbeRel.User.WIN.Client.OmniUserService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OmniUserServiceClient : System.ServiceModel.ClientBase<ZenbeRel.User.WIN.Client.OmniUserService.IOmniUserService>, ZenbeRel.User.WIN.Client.OmniUserService.IOmniUserService {
        
        public OmniUserServiceClient() {
        }
        
        public OmniUserServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string[] ProcessData(string l, string p, int mode) {
            return base.Channel.ProcessData(l, p, mode);
        }
    }
}
#pragma warning restore 1591
