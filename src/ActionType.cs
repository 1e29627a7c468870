/// <summary>
/// Enumerates thirteen action kinds, numbered from zero in declared order.
/// </summary>
internal enum ActionType
{
   
    Value,
    People,
    Army,
    Polity,
    Money,
    Feel,
    To,
    Add,
    Addclass,
    Life,
    Reset,
    Pro,
    End
}
