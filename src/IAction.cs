/// <summary>
/// Declares the two outcome callbacks, OnSucceed and OnDefeated, for implementers to provide.
/// </summary>
public interface IAction
{
  void OnSucceed();
  void OnDefeated();
}
