/*
 * Holds one environment's connection settings as a data contract and turns them into a REST URL, a
 * web proxy and a connection test. Enum settings are serialized through int shadow properties.
 * Passwords are stored in a digit-group form that is decoded only when SettingsVersion is above 0,
 * and the user token is round-tripped through Rijndael in UserTokenEncrypted. IsConnected runs a
 * live test through OSCClient on first read and caches the answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ServiceModel;
using System.Xml.Linq;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.ServiceModel.Channels;

namespace Jalrator.Profit.Office.Client {
  public class ProfitConnectionException : Exception {
    public ProfitConnectionException(string message)
      : base(message) {

    }
  }

  [DataContract]
  public class EnvironmentSetting {
    /// <summary>
    /// JALRATOR client id
    /// </summary>
    [DataMember]
    public string EnvironmentId { get; set; }
    /// <summary>
    /// Key to unlock a client for automation
    /// </summary>
    [DataMember()]
    public string EnvironmentKey { get; set; }
    /// <summary>
    /// Custom key, used to get a proper sso token
    /// </summary>
    [DataMember()]
    public string OTP { get; set; }
    [DataMember()]
    public string InsiteSite { get; set; }
    [DataMember()]
    public string WebServiceUrl { get; set; }

    /// <summary>
    /// The url based on the oData version.
    /// This is normaly the <see cref="WebServiceUrl"/>but with "/ProfitRestServices" adden insteard of the file. See <see cref="GetRestServiceUrl"/>
    /// </summary>
    [DataMember()]
    public string RestServiceUrl { get; set; }

    [DataMember()]
    public string UserName { get; set; }
    [DataMember()]
    public bool ProfitUseNtlm { get; set; }
    /// <summary>
    /// Username used when connecting to webservice (only when not using ntlm authentication).
    /// </summary>
    [DataMember()]
    public string WebServiceUsername { get; set; }
    /// <summary>
    /// Use ntlm authentication when connecting to webservice
    /// </summary>
    [DataMember()]
    public bool WebServiceUseNtlm { get; set; }
    /// <summary>
    /// The proxy settings to use when doing calls
    /// </summary>
    [DataMember(Name = "ProxyType")]
    public int ProxyTypeInt {
      get { return (int)ProxyType; }
      set { ProxyType = (ProxyType)value; }
    }
    /// <summary>
    /// ProxyType is persisted only through ProxyTypeInt, whose setter casts the raw int without a
    /// range check, so an unknown number gives an undefined value that ProxyUsageType reports as
    /// IEProxy and GetWebProxy turns into no proxy.
    /// </summary>
    public ProxyType ProxyType { get; set; }

    [DataMember()]
    public string ProxyURL { get; set; }
    [DataMember()]
    public string ProxyUsername { get; set; }
    [DataMember(Name = "ProxyPassword")]
    public string ProxyPasswordEncrypted { get; set; }

    /// <summary>
    /// Collapses the five proxy types into three usages: Anonymous, UsernamePassword and
    /// WindowsAuthentication all read as CustomProxy.
    /// </summary>
    public ProxyUsage ProxyUsageType {
      get {
        switch (ProxyType) {
          case ProxyType.IESettingsProxy: return ProxyUsage.IEProxy;
          case ProxyType.Anonymous:
          case ProxyType.UsernamePassword:
          case ProxyType.WindowsAuthentication: return ProxyUsage.CustomProxy;
          case ProxyType.DoNotUseProxy: return ProxyUsage.NoProxy;
          default: return ProxyUsage.IEProxy;
        }
      }
      set {
        switch (value) {
          case ProxyUsage.IEProxy: ProxyType = ProxyType.IESettingsProxy; break;
          case ProxyUsage.NoProxy: ProxyType = ProxyType.DoNotUseProxy; break;
          // Choosing CustomProxy keeps an existing custom type, so a saved UsernamePassword stays;
          // only a switch away from IE settings or no proxy falls back to Anonymous.
          case ProxyUsage.CustomProxy:
            if (ProxyType == ProxyType.IESettingsProxy || ProxyType == ProxyType.DoNotUseProxy)
              ProxyType = ProxyType.Anonymous;
            break;
        }
      }
    }

    public WebServiceAuthenticationType WebServiceAuthenticationType { get; set; }

    [DataMember(Name = "WebServiceAuthenticationType")]
    public int WSAuthTypeInt {
      get { return (int)WebServiceAuthenticationType; }
      set { WebServiceAuthenticationType = (WebServiceAuthenticationType)value; }
    }


    [DataMember(Name = "WebServicePassword")]
    public string WebServicePasswordEncrypted { get; set; }

    [DataMember()]
    public int SettingsVersion { get; set; }

    [DataMember()]
    public bool IsConnectedShown { get; set; }

    /// <summary>
    /// _connectedChecked marks that the one-time test has run; both fields are touched only inside
    /// the lock.
    /// </summary>
    private bool _connectedChecked;
    private bool _isConnected;
    private static object locker = new object();
    /// <summary>
    /// The lock object is static, so tests for different environments run one at a time; the first
    /// read makes the network call and later reads return the cached value even if the server state
    /// changes.
    /// </summary>
    public bool IsConnected {
      get {
        lock(locker) {
          if(_connectedChecked)
            return _isConnected;

          _connectedChecked = true;
          _isConnected = ThisConnected();
          return _isConnected;
        }
      }
    }

    /// <summary>
    /// With SettingsVersion 0 the stored text is returned unchanged as plain text; from version 1
    /// on it is decoded by DecryptPassword.
    /// </summary>
    public string ProxyPassword {
      get {
        if (ProxyPasswordEncrypted != null && SettingsVersion > 0)
          return DecryptPassword(ProxyPasswordEncrypted);
        return ProxyPasswordEncrypted;
      }
    }

    public string WebServicePassword {
      get {
        if (WebServicePasswordEncrypted != null && SettingsVersion > 0)
          return DecryptPassword(WebServicePasswordEncrypted);
        return WebServicePasswordEncrypted;
      }
    }

    /// <summary>
    /// Its ASCII bytes must not exceed the algorithm's key length, or ConvertKey throws.
    /// </summary>
    private const string _encryptionKeyUserToken = "ENCRYPTION_KEY_PLACEHOLDER";
    /// <summary>
    /// User token
    /// </summary>
    public string UserToken { get; set; }

    /// <summary>
    /// Serialized under the name UserToken; the getter encrypts on every read, and a null value
    /// from storage is ignored so UserToken keeps its current value.
    /// </summary>
    [DataMember(Name = "UserToken")]
    public string UserTokenEncrypted {
      get {
        if (UserToken == null)
          return null;
        return Encrypt(UserToken, _encryptionKeyUserToken);
      }
      set {
        if (value == null)
          return;
        UserToken = Decrypt(value, _encryptionKeyUserToken);
      }
    }


    /// <summary>
    /// Used to get correct webservice and COM interfaces in ProfitOfficeAddin
    /// </summary>
    public ProfitCredentials GetProfitCredentials() {
      return new ProfitCredentials { EnvironmentName = this.EnvironmentId, SecurityToken = this.UserToken};
    }

    /// <summary>
    /// Encodes the text as UTF-16, encrypts it and returns Base64; null or empty input gives an
    /// empty string.
    /// </summary>
    private static string Encrypt(string data, string key) {
      if (string.IsNullOrEmpty(data))
        return string.Empty;
      try {
        using (var stream = new MemoryStream()) {
          using (var wrapper = ConvertKey(key).CreateEncryptor()) {
            using (var crypto = new CryptoStream(stream, wrapper, CryptoStreamMode.Write)) {
              // encryption
              var buffer = Encoding.Unicode.GetBytes(data);
              crypto.Write(buffer, 0, buffer.Length);
            }
          }
          // ToArray is read only after the CryptoStream has been disposed, because disposal writes
          // the final padded block.
          return Convert.ToBase64String(stream.ToArray());
        }
      } catch {
        // return value in catch is impossible to test because CryptStream-related code never fails
        return string.Empty;
      }
    }
    /// <summary>
    /// Reverses Encrypt with the same key; invalid Base64, a wrong key or bad padding all end in
    /// the catch and yield an empty string.
    /// </summary>
    private static string Decrypt(string encryptedData, string key) {
      if (string.IsNullOrEmpty(encryptedData))
        return string.Empty;
      try {
        using (var stream = new MemoryStream()) {
          string value;
          using (var wrapper = ConvertKey(key).CreateDecryptor()) {
            using (var crypto = new CryptoStream(stream, wrapper, CryptoStreamMode.Write)) {
              // decryption
              var buffer = Convert.FromBase64String(encryptedData);
              crypto.Write(buffer, 0, buffer.Length);
            }
          }
          value = Encoding.Unicode.GetString(stream.ToArray());
          if (value.Length == 0) {
            // avoid strings with content of "\0"
            return string.Empty;
          }
          return value;
        }
      } catch {
        // error received, must be the passwords, so leave an emty password.
        return string.Empty;
      }
    }

    /// <summary>
    /// The ASCII key bytes are copied into a zero-filled array of the algorithm's default key
    /// length, so a shorter key is padded and a longer one throws. The IV is a fixed zero-filled
    /// block, so Encrypt and Decrypt agree without storing an IV.
    /// </summary>
    private static SymmetricAlgorithm ConvertKey(string keyString) {
      byte[] keyBytes;
      byte[] finalKey;
      SymmetricAlgorithm algorythm;

      algorythm = new RijndaelManaged();
      keyBytes = Encoding.ASCII.GetBytes(keyString);

      if (keyBytes.Length > algorythm.Key.Length)
        throw new Exception("Invalid key size, to long");
      finalKey = new byte[algorythm.Key.Length];
      keyBytes.CopyTo(finalKey, 0);

      algorythm.Key = finalKey;
      algorythm.IV = new byte[algorythm.IV.Length];
      return algorythm;
    }

    /// <summary>
    /// Passes only when the reply is non-empty XML whose root has no Error child or an empty one; a
    /// filled Error is logged, while an empty reply, a parse failure or any client exception counts
    /// as not connected.
    /// </summary>
    private bool ThisConnected() {
      using (OSCClient client = new OSCClient(this))
        try {
          var info = client.TestConnection();

          if(!string.IsNullOrEmpty(info)) {
            var result = XElement.Parse(info);
            if (result.Element("Error") == null || string.IsNullOrEmpty(result.Element("Error").Value)) {
              return true;
            }
            WriteLog.WriteErrorLog(result.Element("Error").Value);
          }
        } catch(Exception){
          return false;
        }
      return false;
    }

    /// <summary>
    /// Each 5-character group is parsed as an integer, and the character code is that value minus
    /// 20000 minus (position + 21): a first group of 20086 gives 20086 - 20000 - 21 = 65, 'A'.
    /// Characters past a multiple of five are ignored, input shorter than five yields null, and a
    /// non-numeric group makes int.Parse throw.
    /// </summary>
    private static string DecryptPassword(string encryptedPassword) {
      string decryptet = null;
      if (!string.IsNullOrEmpty(encryptedPassword) && encryptedPassword.Length >= 5) {
        var charCount = encryptedPassword.Length / 5;
        for (int i = 0; i < charCount; i++) {
          var character = int.Parse(encryptedPassword.Substring(i * 5, 5)) - 20000 - (i + 1 + 20);
          decryptet += ((char)character).ToString();
        }
      }
      return decryptet;
    }

    /// <summary>
    /// Return the Uri to ProfitRestServices.
    /// First tries with the new if defined.
    /// Otherwise the WebService with a new path (.../ProfitRestServices")
    /// </summary>
    public string GetRestServiceUrl() {
      // A stored RestServiceUrl is used only from SettingsVersion 2 on; older settings derive the
      // URL from WebServiceUrl.
      if (SettingsVersion > 1 && RestServiceUrl != null) {
        return RestServiceUrl;
      } else {
        UriBuilder builder = new UriBuilder(WebServiceUrl);
        builder.Path = "ProfitRestServices/";
        return builder.ToString();
      }
    }

    /// <summary>
    /// Gets the WebProxy configuration for this environment
    /// </summary>
    public IWebProxy GetWebProxy() {
      // DoNotUseProxy and any unknown value return null; UsernamePassword passes the decoded
      // ProxyPassword.
      switch (ProxyType) {
        case ProxyType.Anonymous: return new WebProxy(ProxyURL) { Credentials = null };
        case ProxyType.UsernamePassword: return new WebProxy(ProxyURL) { Credentials = new NetworkCredential(ProxyUsername, ProxyPassword) };
        case ProxyType.WindowsAuthentication: return new WebProxy(ProxyURL) { Credentials = CredentialCache.DefaultCredentials };
        case ProxyType.IESettingsProxy: return WebRequest.GetSystemWebProxy();
        case ProxyType.DoNotUseProxy:
        default:
          return null;
      }
    }
  }
}
