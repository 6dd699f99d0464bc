/*
 * Builds an absolute URL string from a base address, a path that grows with each assignment, and a
 * dictionary of query parameters that is written into the query on each ToString call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PELVARA.App.Portable.Operations.UrlBuilders
{
    /// <summary>
    /// A bella-specific wrapper around uribuilder that helps create parameterized urls
    /// </summary>
    internal class UrlBuilder
    {
        private UriBuilder _uriBuilder;

        public UrlBuilder(string baseAddress)
        {
            _uriBuilder = new UriBuilder(baseAddress);
            Parameters = new Dictionary<string, string>();
        }

        public Dictionary<string, string> Parameters { get; set; }

        public string Path
        {
            get { return _uriBuilder.Path; }
            // Assigning appends to the existing path instead of replacing it.
            set { _uriBuilder.Path += value; }
        }

        public override string ToString()
        {
            GenerateQuery();
            // Example: Parameters {a: 1, b: 2} give the query "a=1&b=2"; trailing slashes are
            // trimmed.
            return _uriBuilder.Uri.AbsoluteUri.TrimEnd('/');
        }

        private void GenerateQuery()
        {
            _uriBuilder.Query = string.Join("&", Parameters.Select(kv => kv.Key.ToString() + "=" + kv.Value.ToString()).ToArray());
        }
    }
}
