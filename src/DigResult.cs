namespace FossilHunters
{
    /// <summary>
    /// What a dig did.
    /// </summary>
    public enum DigResult
    {
        CannotDig,
        DigSuccess
    }
}
