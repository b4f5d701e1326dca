namespace ZenbeRel.User.WIN.Client.OmniGeneralService
{
	#pragma warning disable 1591

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	[System.ServiceModel.ServiceContractAttribute(ConfigurationName = "OmniGeneralService.IOmniGeneral")]
	public interface IOmniGeneral
	{
		[System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IOmniGeneral/GetData", ReplyAction = "http://tempuri.org/IOmniGeneral/GetDataResponse")]
		string GetData(int value);
	}
}
#pragma warning restore 1591
