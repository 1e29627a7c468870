/// <summary>
/// How a title's value is compared with its target.
/// </summary>
internal enum NickJudgeCondition
{
    Maxby, //比最大值大
    Isby,  //值达到
    Minby, //比最小值小
}
