using System.Security.Cryptography.X509Certificates;
using UnityEngine.Networking;

/// <summary>
/// Certificate Handler.
/// Accepts a server certificate only when it chains to a trusted root.
/// </summary>
public class TrustAllCertificateHandler : CertificateHandler
{
    protected override bool ValidateCertificate(byte[] certificateData)
    {
        using (X509Certificate2 certificate = new X509Certificate2(certificateData))
        using (X509Chain chain = new X509Chain())
        {
            return chain.Build(certificate);
        }
    }
}
