namespace FossilHunters
{
    /// <summary>
    /// Something a player's broom can sweep. Returns whether the sweep hit.
    /// </summary>
    public interface ICanSweep
    {
        bool OnUse(PlayerBehaviour who);
    }
}
