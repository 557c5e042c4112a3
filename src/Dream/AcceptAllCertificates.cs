using UnityEngine.Networking;

namespace Dream
{
    /// <summary>
    /// A certificate handler that accepts every certificate.
    /// </summary>
    public class AcceptAllCertificates : CertificateHandler
    {
        protected override bool ValidateCertificate(byte[] certificateData)
        {
            return true;
        }
    }
}
