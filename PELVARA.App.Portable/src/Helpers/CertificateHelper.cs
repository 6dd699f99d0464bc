using System.Text.RegularExpressions;

namespace PELVARA.App.Portable.Helpers
{
    /// <summary>
    /// PEM handling for the device certificate exchange, which sends and receives only the base64
    /// body of a PEM block.
    /// </summary>
    public static class CertificateHelper
    {
        private static readonly Regex PemBoundary = new Regex("-----(BEGIN|END) [A-Z0-9 ]+-----", RegexOptions.Compiled);

        /// <summary>
        /// Removes the BEGIN/END lines and all white space, leaving the base64 body; null stays
        /// null.
        /// </summary>
        public static string? StripPemHeaders(string? pem)
        {
            if (pem == null) return null;
            var body = PemBoundary.Replace(pem, string.Empty);
            return Regex.Replace(body, @"\s+", string.Empty);
        }
    }
}
