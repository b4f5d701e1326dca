namespace ZenbeRel.User.WIN.Client.OmniUserService
{
	#pragma warning disable 1591

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	[System.ServiceModel.ServiceContractAttribute(ConfigurationName = "OmniUserService.IOmniUserService")]
	public interface IOmniUserService
	{
		[System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IOmniUserService/ProcessData", ReplyAction = "http://tempuri.org/IOmniUserService/ProcessDataResponse")]
		string[] ProcessData(string l, string p, int mode);
	}

	#pragma warning restore 1591
}
