/// <summary>
/// Declares a license-check contract (licensed flag, info object, reset) and a separate revocation
/// contract.
/// </summary>
internal interface ILicenseCheck
{
    bool IsLicensed();

    object GetLicenseInfo();

    void Reset();
}

internal interface IRevocable
{
    void Revoke();
}
