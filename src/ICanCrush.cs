namespace FossilHunters
{
    /// <summary>
    /// Something a crushing tool can break. Returns whether the object is still standing.
    /// </summary>
    public interface ICanCrush
    {
        bool OnCrush();
    }
}
