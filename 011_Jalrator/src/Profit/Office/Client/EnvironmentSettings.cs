/*
 * Keeps environment settings in a dictionary keyed by environment id with case-insensitive keys.
 * Adding, replacing or removing an entry raises collection-change events, and Add and Remove also
 * raise a Count notification, so a bound view can follow the list. A removal also saves all
 * settings through SettingsManager. These members hide the Dictionary ones with new, so changes
 * made through a Dictionary or IDictionary reference raise no events.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace Jalrator.Profit.Office.Client {
  [CollectionDataContract(Name = "EnvironmentSettings", ItemName = "Environment", KeyName = "EnvironmentId", ValueName = "Settings")]
  public class EnvironmentSettings : Dictionary<string, EnvironmentSetting>, INotifyCollectionChanged, INotifyPropertyChanged {
    public EnvironmentSettings()
      : base(StringComparer.InvariantCultureIgnoreCase) {
    }

    public new void Add(string key, EnvironmentSetting value) {
      var newItem = new KeyValuePair<string, EnvironmentSetting>(key, value);
      base.Add(key, value);
      // Events fire only after base.Add succeeds, so a duplicate key throws with no notification;
      // the index is the key's position in enumeration order.
      OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, newItem, Keys.ToList().IndexOf(key)));
      OnPropertyChanged("Count");
    }

    public event NotifyCollectionChangedEventHandler CollectionChanged;
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Returns the first entry in enumeration order; on an empty collection FirstOrDefault gives a
    /// default pair whose Value is null.
    /// </summary>
    public EnvironmentSetting GetDefaultEnvironment() {
      try {
        var firstEnvironment = this.FirstOrDefault();
        return firstEnvironment.Value;
      } catch (ArgumentNullException ex) {
        WriteLog.WriteErrorLog(SR.NoEnvironment, ex);
        return null;
      }
    }

    public new bool Remove(string key) {
      EnvironmentSetting value;
      if (TryGetValue(key, out value)) {
        var oldItem = new KeyValuePair<string, EnvironmentSetting>(key, base[key]);
        var index = Keys.ToList().IndexOf(key);
        var ok = base.Remove(key);
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, oldItem, index));
        OnPropertyChanged("Count");
        // Saves after each successful removal; a missing key returns false with no events and no
        // save.
        SettingsManager.Instance.Save();
        return ok;
      }
      return false;
    }

    public new EnvironmentSetting this[string key] {
      get { return base[key]; }
      set {
        EnvironmentSetting oldValue;
        TryGetValue(key, out oldValue);
        var oldItem = new KeyValuePair<string, EnvironmentSetting>(key, oldValue);
        base[key] = value;
        var newItem = new KeyValuePair<string, EnvironmentSetting>(key, value);
        // Always reported as Replace, with a null old value when the key was new, and with no
        // Count notification.
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, newItem, oldItem, Keys.ToList().IndexOf(key)));
      }
    }

    protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e) {
      NotifyCollectionChangedEventHandler handler = CollectionChanged;
      if (handler != null)
        handler(this, e);
    }

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) {
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
        handler(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
