/*
 * Loads the dossier types for one environment from the service's subject-type XML and indexes them
 * for lookup and search. The constructor runs Load, which fills _dossierTypes with the top-level
 * types and _cache with both types and their profiles, keyed by id with spaces removed. Contains,
 * Get and GetText read _cache. List and Find work over the top-level list, and Find returns
 * filtered copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Jalrator.Profit.Office.Client
{
    public class DossierTypeCollection
    {
        /// <summary>
        /// Holds type ids and profile ids in one dictionary, so Get may return a
        /// DossierTypeProfile. A profile id equal to any other cached id makes Add throw during
        /// parsing.
        /// </summary>
        private Dictionary<string, DossierType> _cache;
        private List<DossierType> _dossierTypes;

        public DossierTypeCollection(string environmentId)
        {
            Load(environmentId);
        }

        public bool Contains(string id)
        {
            return _cache.ContainsKey(id);
        }

        public List<DossierType> Find(string needle)
        {
            return _dossierTypes.Where(i => i.IsMatch(needle)).Select(d => d.Copy(needle)).ToList();
        }

        public DossierType Get(string id)
        {
            if (!Contains(id))
                return null;

            return _cache[id];
        }

        public string GetText(string id)
        {
            // Unlike Get, an unknown id throws KeyNotFoundException here.
            return _cache[id].Name;
        }

        public List<DossierType> List()
        {
            // Returns the internal list itself, so changes made by the caller change the
            // collection.
            return _dossierTypes;
        }

        private void Load(string environmentId)
        {
            _cache = new Dictionary<string, DossierType>();
            _dossierTypes = new List<DossierType>();

            EnvironmentSetting settings = PccHelper.GetEnvironmentSettings(environmentId);

            try
            {
                var client = new OSCClient(settings);
                _dossierTypes = ParseDossierTypes(settings, client.GetSubjectTypes());
            }
            catch (Exception e)
            {
                // Any failure, including XML, missing-attribute or duplicate-id errors from
                // parsing, is rethrown as an ApplicationException with the same message and the
                // original exception as its inner exception.
                throw new ApplicationException(e.Message, e);
            }
        }

        private List<DossierType> ParseDossierTypes(EnvironmentSetting settings, string result)
        {
            var tempLst = new List<DossierType>();
            var doc = XDocument.Parse(result);
            var dossiertypes = doc.Descendants("Dossieritem");

            foreach (XElement dossiertype in dossiertypes)
            {
                // Only items whose url begins with the environment's InsiteSite, ignoring case,
                // are kept. A missing url attribute throws.
                if (dossiertype.Attribute("url").Value.StartsWith(settings.InsiteSite, StringComparison.CurrentCultureIgnoreCase))
                {
                    var d = new DossierType(
                        dossiertype.Attribute("id").Value.Replace(" ", ""),
                        dossiertype.Element("Name").Value,
                        dossiertype.Attribute("url").Value,
                        (dossiertype.Attribute("orgPerAllowed") == null || dossiertype.Attribute("orgPerAllowed").Value == "true"),
                        Array.Empty<DossierTypeProfile>()
                    );

                    string dossiertypeid = dossiertype.Attribute("id").Value.Replace(" ", "");

                    // For a repeated id the entry with the shorter url wins. A cached url of
                    // length 40 against a new one of length 30 replaces the old type, its list
                    // entry and its profile keys, while a new url of length 40 or 45 skips the
                    // item.
                    if (_cache.ContainsKey(dossiertypeid))
                    {
                        if (_cache[dossiertypeid].Url.Length > d.Url.Length)
                        {
                            tempLst.Remove(_cache[dossiertypeid]);
                            foreach (var oldProfile in _cache[dossiertypeid].Profiles)
                                _cache.Remove(oldProfile.Id);
                            _cache[dossiertypeid] = d;
                        }
                        else
                            continue;
                    }
                    else
                        _cache.Add(dossiertypeid, d);

                    foreach (XElement profiletype in dossiertype.Elements("Profiles"))
                    {
                        // A profile takes its name from the element's text and the contact flag of
                        // its dossier item, and is also cached under its own id.
                        DossierTypeProfile p = new DossierTypeProfile(
                            profiletype.Attribute("id").Value.Replace(" ", ""),
                            profiletype.Value,
                            profiletype.Attribute("url").Value,
                            (dossiertype.Attribute("orgPerAllowed") == null || dossiertype.Attribute("orgPerAllowed").Value == "true"),
                            d.Id,
                            d.Name
                        );

                        d.Profiles.Add(p);

                        _cache.Add(profiletype.Attribute("id").Value.Replace(" ", ""), p);
                    }

                    tempLst.Add(d);
                }
            }

            return tempLst;
        }
    }
}
