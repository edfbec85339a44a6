/*
 * Wraps the analysis SOAP service. Each public method opens a fresh AnalysisClientConnection,
 * makes one service call with credentials from GetProfitCredentials, and disposes the connection.
 * Before the first successful call in the process, the connection is checked with
 * GetProfitSettings, and the result is recorded in a static flag shared by all instances. Every
 * error is rethrown as a MessageException whose message depends on whether that check has ever
 * succeeded.
 */
using System;
using System.ServiceModel;
using Jalrator.AnalysisServiceReference;
using Jalrator.Profit.Office.Client;
using ProfitCredentials = Jalrator.AnalysisServiceReference.ProfitCredentials;
namespace Jalrator.Profit.Office.Analysis.Client;

public class AnalysisClient
{
	private EnvironmentSetting _environmentSettings;

	private string _environmentId;

	/// <summary>
	/// Static, so after any instance passes the check, no instance repeats it, even one for another
	/// environment.
	/// </summary>
	private static bool _isConnectionVerified = false;

	public string EnvironmentId => _environmentId;

	public EnvironmentSetting EnvironmentSettings => _environmentSettings;

	/// <summary>
	/// When set, this replaces the settings-based credentials; see GetProfitCredentials.
	/// </summary>
	public string SecurityToken { get; set; }

	public AnalysisClient(string environmentId, EnvironmentSetting environmentSettings)
	{
		_environmentId = environmentId;
		_environmentSettings = environmentSettings;
	}

	public void ClearMemberData(string chunkId)
	{
		ExecuteUsingConnection(delegate(AnalysisClientConnection connection)
		{
			// Sends only the environment name from the credentials, not the full credentials
			// object.
			connection.Client.ClearMemberData(GetProfitCredentials().EnvironmentName, chunkId);
		});
	}

	public string GetAnalysisSystemIdGuidFromDescription(string description)
	{
		return ExecuteUsingConnection((AnalysisClientConnection connection) => connection.Client.GetAnalysisSystemIdGuidFromDescription(GetProfitCredentials(), description));
	}

	public string GetBezettingsAnalysisHandler(string description, string dateFrom, string dateTo, string periodTable, string employer, bool formation, bool calendar)
	{
		return ExecuteUsingConnection((AnalysisClientConnection connection) => connection.Client.GetBezettingsAnalysisHandler(GetProfitCredentials(), description, dateFrom, dateTo, periodTable, employer, formation, calendar));
	}

	public string GetSocialAnalysisHandler(string description, string employer, string periodTable)
	{
		return ExecuteUsingConnection((AnalysisClientConnection connection) => connection.Client.GetSocialAnalysisHandler(GetProfitCredentials(), description, employer, periodTable));
	}

	public bool HasValidLock(string analysisId)
	{
		return ExecuteUsingConnection((AnalysisClientConnection connection) => connection.Client.HasValidLock(GetProfitCredentials(), analysisId));
	}

	public AnalysisReadFileInfo PrepareReadAnalysisFile(string systemId, string analysisId)
	{
		return ExecuteUsingConnection((AnalysisClientConnection connection) => connection.Client.PrepareReadAnalysisFile(GetProfitCredentials(), systemId, analysisId));
	}

	public MemberDataInfo PrepareReadMemberData(string systemId, string viewId, byte[] viewMetaDataHash, string handlerData, string filterData, string unitId)
	{
		return ExecuteUsingConnection((AnalysisClientConnection connection) => connection.Client.PrepareReadMemberDataV2(GetProfitCredentials(), systemId, viewId, viewMetaDataHash, handlerData, filterData, unitId));
	}

	public MemberDataInfo PrepareReadMemberDataTest(string test)
	{
		// The test call itself sends no credentials, but the first-time check in
		// ExecuteUsingConnection still uses them.
		return ExecuteUsingConnection((AnalysisClientConnection connection) => connection.Client.PrepareReadMemberDataTest(test));
	}

	public AnalysisMetaDataDto ReadAnalysisMetaData(string analysisId, bool isMaintenanceMode, string directViewBufferMetaData)
	{
		return ExecuteUsingConnection((AnalysisClientConnection connection) => connection.Client.ReadAnalysisMetaData(GetProfitCredentials(), analysisId, isMaintenanceMode, directViewBufferMetaData));
	}

	public MemberDataBlock ReadMemberData(string chunkId, long offset, long size)
	{
		return ExecuteUsingConnection((AnalysisClientConnection connection) => connection.Client.ReadMemberData(GetProfitCredentials().EnvironmentName, chunkId, offset, size));
	}

	public void ReleaseEditLock(string analysisId)
	{
		ExecuteUsingConnection(delegate(AnalysisClientConnection connection)
		{
			connection.Client.ReleaseEditLock(GetProfitCredentials(), analysisId);
		});
	}

	/// <summary>
	/// Lets void calls share the generic path; the null result is discarded.
	/// </summary>
	private void ExecuteUsingConnection(Action<AnalysisClientConnection> action)
	{
		ExecuteUsingConnection<object>(delegate(AnalysisClientConnection c)
		{
			action(c);
			return null;
		});
	}

	private T ExecuteUsingConnection<T>(Func<AnalysisClientConnection, T> func)
	{
		Exception exception = null;
		try
		{
			using AnalysisClientConnection connection = OpenConnection();
			if (!_isConnectionVerified)
			{
				// If this check throws, the flag stays false and the next call tries the check
				// again.
				connection.Client.GetProfitSettings(GetProfitCredentials());
				_isConnectionVerified = true;
			}
			return func(connection);
		}
		catch (FaultException ex)
		{
			// A fault is replaced by its embedded exception when one is found; otherwise the fault
			// itself is kept.
			exception = ((!ex.TryGetEmbeddedException(out var embeddedException)) ? ex : embeddedException);
		}
		catch (Exception ex)
		{
			exception = ex;
		}
		if (exception != null)
		{
			// After a successful check, errors are reported as a data retrieval failure. Before
			// that, they are reported as a general connection error, and this includes
			// OpenConnection's missing-URL MessageException, which is wrapped again.
			if (_isConnectionVerified)
			{
				throw new MessageException(SR.FailedRetrievingDataFromServer, exception);
			}
			throw new MessageException(SR.GeneralConnectionError, exception);
		}
		return default(T);
	}

	private ProfitCredentials GetProfitCredentials()
	{
		// With no SecurityToken, the credentials from the settings are converted. With a token,
		// the environment name is _environmentId, or the settings' EnvironmentId when
		// _environmentId is empty.
		if (string.IsNullOrEmpty(SecurityToken))
		{
			return _environmentSettings.GetProfitCredentials().ToAnalysisCredentials();
		}
		return new ProfitCredentials
		{
			EnvironmentName = (string.IsNullOrEmpty(_environmentId) ? _environmentSettings.EnvironmentId : _environmentId),
			SecurityToken = SecurityToken
		};
	}

	private AnalysisClientConnection OpenConnection()
	{
		// This check runs before any SOAP client is created, so a missing URL fails fast.
		if (string.IsNullOrEmpty(_environmentSettings.WebServiceUrl))
		{
			throw new MessageException(SR.NoWebservicesUrlSpecified);
		}
		return AnalysisClientConnection.Open(_environmentSettings);
	}
}
