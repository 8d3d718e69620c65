public static class GDEDataConst
{
    /// <summary>
    /// Id of the first tutorial, the one a new account plays on joining.
    /// </summary>
    public const int TUTORIAL_JOIN = 1;
}
