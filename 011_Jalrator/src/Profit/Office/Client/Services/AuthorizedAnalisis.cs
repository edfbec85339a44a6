/*
 * Immutable record of an analysis holding a system id, an id and a description, searchable by a
 * case-insensitive substring of the description.
 */
using System;

namespace Jalrator.Profit.Office.Client.Services
{
    public class AuthorizedAnalisis
    {
        public AuthorizedAnalisis(string systemId, string id, string description)
        {
            SystemId = systemId;
            Id = id;
            Description = description;
        }

        public string Description { get; private set; }
        public string Id { get; private set; }
        public string SystemId { get; private set; }

        public bool IsMatch(string needle)
        {
            // Example: the needle "sales" matches the description "Monthly Sales". An empty needle
            // gives index 0, so it matches any description.
            return Description.IndexOf(needle, StringComparison.InvariantCultureIgnoreCase) > -1;
        }

        internal AuthorizedAnalisis Copy(string needle)
        {
            // Returns a new instance with the same three values.
            return new AuthorizedAnalisis(SystemId, Id, Description);
        }
    }
}
