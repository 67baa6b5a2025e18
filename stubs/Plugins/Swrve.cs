// Stand-in for the Swrve analytics SDK for Unity (SwrveComponent, namespaces Swrve and Swrve.Messaging), written for this project's scripts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Swrve;
using Swrve.Messaging;

/// <summary>The SDK's component: holds the settings and the SDK object that reports each call.</summary>
public class SwrveComponent : MonoBehaviour
{
	public int GameId;
	public string ApiKey;
	public SwrveConfig Config = new SwrveConfig();
	public SwrveSDK SDK = new SwrveSDK();
}

namespace Swrve
{
	public class SwrveConfig
	{
		public string AppVersion;
	}

	/// <summary>Nothing is sent anywhere: each call prints one "swrve: " line with its payload.</summary>
	public class SwrveSDK
	{
		public ISwrveMessageListener GlobalMessageListener;
		public ISwrveCustomButtonListener GlobalCustomButtonListener;
		public ISwrvePushNotificationListener PushNotificationListener;
		public SwrveResourceManager ResourceManager = new SwrveResourceManager();

		internal static void Report(string call, params object[] parts) =>
			Console.WriteLine("swrve: " + string.Join(" ", new[] { call }.Concat(parts.Select(Text))));

		static string Text(object part) => part is IDictionary<string, string> d
			? "{" + string.Join(", ", d.Select(kv => kv.Key + "=" + kv.Value)) + "}"
			: Convert.ToString(part, CultureInfo.InvariantCulture);

		public void SessionStart() => Report("SessionStart");

		public void NamedEvent(string name, Dictionary<string, string> payload) => Report("NamedEvent", name, payload);

		public void UserUpdate(Dictionary<string, string> attributes) => Report("UserUpdate", attributes);

		public void IapGooglePlay(string productId, double productPrice, string currency, string purchaseData, string dataSignature) =>
			Report("IapGooglePlay", productId, productPrice, currency, purchaseData, dataSignature);

		public void CurrencyGiven(string givenCurrency, double amount) => Report("CurrencyGiven", givenCurrency, amount);
	}

	/// <summary>There are no remote resources: every attribute asked for is its default.</summary>
	public class SwrveResourceManager
	{
		public T GetResourceAttribute<T>(string resourceId, string attributeName, T defaultValue)
		{
			SwrveSDK.Report("GetResourceAttribute", resourceId, attributeName, "->", defaultValue);
			return defaultValue;
		}
	}

	public interface ISwrvePushNotificationListener
	{
		void OnNotificationReceived(Dictionary<string, object> notificationJson);
		void OnOpenedFromPushNotification(Dictionary<string, object> notificationJson);
	}
}

namespace Swrve.Messaging
{
	/// <summary>A message's layout; no campaign is ever downloaded, so none is shown.</summary>
	public class SwrveMessageFormat
	{
	}

	public interface ISwrveMessageListener
	{
		void OnShow(SwrveMessageFormat format);
		void OnShowing(SwrveMessageFormat format);
		void OnDismiss(SwrveMessageFormat format);
	}

	public interface ISwrveCustomButtonListener
	{
		void OnAction(string customAction);
	}
}
