/*
 * Opens a SOAP connection to AnalysisService.asmx for one environment. ConnectionBase does the
 * setup, and this class supplies only the typed client factory.
 */
using System.ServiceModel;
using Jalrator.AnalysisServiceReference;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.Analysis.Client;
internal class AnalysisClientConnection : ConnectionBase<AnalysisServiceSoapClient, AnalysisServiceSoap>
{
	private const string _serviceName = "AnalysisService.asmx";

	/// <summary>
	/// The private constructor forces callers to create connections through Open.
	/// </summary>
	private AnalysisClientConnection()
	{
	}

	public static AnalysisClientConnection Open(EnvironmentSetting settings)
	{
		AnalysisClientConnection analysisClientConnection = new AnalysisClientConnection();
		try
		{
			analysisClientConnection.Initialize(settings, _serviceName);
			return analysisClientConnection;
		}
		catch
		{
			// If Initialize fails, the half-built connection is disposed before the exception is
			// rethrown, so callers never receive one that still needs cleanup.
			analysisClientConnection.Dispose();
			throw;
		}
	}

	/// <summary>
	/// Overrides the base factory and builds the typed client from the binding and endpoint it is
	/// given.
	/// </summary>
	protected override AnalysisServiceSoapClient CreateClient(BasicHttpBinding binding, EndpointAddress endpoint)
	{
		return new AnalysisServiceSoapClient(binding, endpoint);
	}
}
