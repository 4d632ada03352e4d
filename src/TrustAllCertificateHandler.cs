using UnityEngine.Networking;

/// <summary>
/// Certificate Handler.
/// Skips SSL certificate verification.
/// </summary>
public class TrustAllCertificateHandler : CertificateHandler
{
    protected override bool ValidateCertificate(byte[] certificateData)
    {
        return true;
    }
}
