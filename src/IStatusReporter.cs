/// <summary>
/// Contract for reporting readiness, returning an untyped state, and resetting.
/// </summary>
internal interface IStatusReporter
{
    bool IsReady();
    object GetState();
    void Reset();
}
