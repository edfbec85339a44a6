/*
 * Models a dossier type with its profiles and answers case-insensitive substring searches over
 * them. A profile is itself a DossierType with an empty profile list, so its IsMatch tests only
 * its own name. Copy builds a search result that keeps only the profiles matching the needle.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalrator.Profit.Office.Client
{
    public class DossierType
    {
        public DossierType(string id, string name, string url, bool contactAllowed, params DossierTypeProfile[] profiles)
        {
            Id = id;
            Name = name;
            Url = url;
            ContactAllowed = contactAllowed;
            // A null params array becomes an empty list. The list is a new copy, so profiles can
            // be added to it later, as the collection parser does.
            Profiles = new List<DossierTypeProfile>(profiles ?? new DossierTypeProfile[0]);
        }

        public bool IsMatch(string needle)
        {
            return Name.IndexOf(needle, StringComparison.InvariantCultureIgnoreCase) > -1 || Profiles.Any(p => p.IsMatch(needle));
        }

        public bool ContactAllowed { get; private set; }

        public string Id { get; private set; }

        public string Name { get; private set; }

        public List<DossierTypeProfile> Profiles { get; private set; }

        public string Url { get; private set; }

        internal DossierType Copy(string needle)
        {
            // Keeps Id, Name, Url and the contact flag but filters the profiles, so a type matched
            // only by its name yields a copy with no profiles.
            return new DossierType(Id, Name, Url, ContactAllowed, Profiles.Where(p => p.IsMatch(needle)).ToArray());
        }
    }

    public class DossierTypeProfile : DossierType
    {
        public DossierTypeProfile(string id, string name, string url, bool contactAllowed, string dossiertypeid, string dossiertypename)
            : base(id, name, url, contactAllowed)
        {
            DossierTypeId = dossiertypeid;
            DossierTypeName = dossiertypename;
        }

        public string DossierTypeId { get; private set; }

        public string DossierTypeName { get; private set; }
    }
}
