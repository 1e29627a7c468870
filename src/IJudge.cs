/// <summary>
/// Declares a single OnJudge callback for implementers to run a judgement.
/// </summary>
public interface IJudge
{
    void OnJudge();
}
