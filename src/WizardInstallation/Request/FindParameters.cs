/*
 * Paging and search criteria for a request body; defaults ask for up to 1000 rows from offset 0.
 */
using System.Collections.Generic;

namespace WizardInstallation.Request
{
    class FindParameters
    {
        public int offset { get; set; } = 0;
        public int limit { get; set; } = 1000;
        public string keyword { get; set; } = "";
        public List<string> filterByColumn { get; set; }
        public Dictionary<string, string> additionalCriteria { get; set; }
    }
}
