using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using System.Threading.Tasks;
using Jalrator.NotificationHub.Models;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.PCC;

namespace Jalrator.Profit.Office.PCC
{
	/// <summary>
	/// Keeps at most one hub client and one cancellation source per environment, both keyed by
	/// EnvironmentId.
	/// </summary>
	internal sealed class NotificationManager : IDisposable
	{
		#region IDisposable
		private readonly object _lockObject = new object();
		private readonly ConcurrentDictionary<string, EnvironmentHubClient> _environmentHubClients = new ConcurrentDictionary<string, EnvironmentHubClient>();
		private readonly ConcurrentDictionary<string, CancellationTokenSource> _envHubCancellationTokens = new ConcurrentDictionary<string, CancellationTokenSource>();

		internal NotificationManager(Func<NotificationMessage, Task> notificationHandler)
		{
			_notificationHandler = notificationHandler;

			// Create notification hub connections for any environments added at runtime
			SettingsManager.Instance.PccSettings.EnvironmentSettings.CollectionChanged += EnvironmentSettingsChanged;
		}

		public void Dispose()
		{
			// This unlocked check only skips the lock on repeat calls; the check inside the lock
			// ensures only one caller tears down.
			if (_isDisposed)
			{
				return;
			}

			lock (_lockObject)
			{
				if (_isDisposed)
				{
					return;
				}

				// Each source is cancelled before it is disposed, so a pending CreateAsync sees
				// the cancellation instead of a disposed token.
				foreach (var cts in _envHubCancellationTokens.Values)
				{
					cts.Cancel();
					cts.Dispose();
				}

				foreach (var hubClient in _environmentHubClients.Values)
				{
					hubClient.Dispose();
				}

				// The settings singleton would otherwise keep this instance reachable and keep
				// calling EnvironmentSettingsChanged.
				SettingsManager.Instance.PccSettings.EnvironmentSettings.CollectionChanged -= EnvironmentSettingsChanged;

				_isDisposed = true;
				GC.SuppressFinalize(this);
			}
		}

		~NotificationManager()
		{
			Dispose();
		}
		#endregion

		private bool _isDisposed;
		private readonly Func<NotificationMessage, Task> _notificationHandler;

		/// <summary>
		/// Creates hub ticket and puts the new connection in the list of hub clients. This may take a while, in which
		/// case we don't want to await the task.
		/// </summary>
		/// <param name="environmentSetting"></param>
		/// <returns></returns>
		private Task CreateEnvironmentInitializeTask(EnvironmentSetting environmentSetting)
		{
			// Clean up/remove earlier Task if something else is already running
			if (_envHubCancellationTokens.TryRemove(environmentSetting.EnvironmentId,
				    out var cancellationCts))
			{
				// A new attempt for the same environment cancels the earlier one, so only one
				// attempt per id stays registered.
				cancellationCts.Cancel();
				cancellationCts.Dispose();
			}

			cancellationCts = new CancellationTokenSource();
			var cancellationToken = cancellationCts.Token;
			_envHubCancellationTokens.TryAdd(environmentSetting.EnvironmentId, cancellationCts);

			// Create connection (but do not await it because it may involve retrying): Task.Run();
			return Task.Run(async () =>
			{
				try
				{
					var hubClient = await EnvironmentHubClient.CreateAsync(this,
						environmentSetting,
						cancellationToken);

					// A client that finishes after its attempt was cancelled is not stored.
					if (!cancellationToken.IsCancellationRequested)
					{
						_environmentHubClients.TryAdd(environmentSetting.EnvironmentId, hubClient);
					}
				}
				catch (UnrecoverableConnectionException exception)
				{
					// Getting a hub ticket failed, not retrying this connection is unrecoverable
					WriteLog.WriteErrorLog("Failed receiving notification hub ticket! Not retrying this connection is unrecoverable",
						exception);
					// Cancelling marks this attempt as ended; no client is stored for this
					// environment.
					cancellationCts.Cancel();
				}
			}, cancellationToken);
		}

		/// <summary>
		/// After the PCC gets new settings then remove old clients and start envhub connections for new configurations.
		/// </summary>
		/// <param name="args"></param>
		private async void EnvironmentSettingsChanged(Object sender, NotifyCollectionChangedEventArgs args)
		{
			var settings = (EnvironmentSettings)sender;
			// Clean up/remove EnvCloudHubClientTasks when an environment is removed from settings.
			foreach (var environment in _envHubCancellationTokens
				         .Where(e => !settings.ContainsKey(e.Key)))
			{
				// TryRemove lets only the caller that actually removes the entry cancel and
				// dispose it.
				if (_envHubCancellationTokens.TryRemove(environment.Key,
					    out var cancellationCts))
				{
					cancellationCts.Cancel();
					cancellationCts.Dispose();
				}
			}

			// Remove environmentHubClients for environments that have been removed from settings.
			foreach (var hub in _environmentHubClients.Where(hub => !settings.ContainsKey(hub.Key)))
			{
				// Only the caller that removes the client disposes it.
				if (_environmentHubClients.TryRemove(hub.Key, out var hubClient))
				{
					hubClient.Dispose();
				}
			}

			// Clean up/remove earlier Task and EnvHubClient.
			await Task.WhenAll(settings
				.Where(s => !_environmentHubClients.Keys.Contains(s.Key))
				.Select(e => e.Value)
				.Select(CreateEnvironmentInitializeTask));
		}

		internal Task HandleNotificationAsync(EnvironmentSetting environment, Notification notification)
		{
			// Tags the message with the id of the environment it came from.
			var message = NotificationMessageFactory.Create(notification, environment.EnvironmentId);
			return _notificationHandler.Invoke(message);
		}

		/// <summary>
		/// Creates a hub connection (with a ticket) for each environment in settings. This may take a while, in which
		/// case we don't want to await the task.
		/// </summary>
		/// <returns></returns>
		internal Task InitializeAsync()
		{
			// Environments with a null or empty user token get no connection.
			return Task.WhenAll(SettingsManager.Instance.PccSettings.EnvironmentSettings.Values
				.Where(e => !string.IsNullOrEmpty(e.UserToken))
				.Select(CreateEnvironmentInitializeTask));
		}

	}
}
