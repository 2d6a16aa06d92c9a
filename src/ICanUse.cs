namespace FossilHunters
{
    /// <summary>
    /// Something a player can use, with the special action's press, hold and release. Each returns
    /// whether it acted.
    /// </summary>
    public interface ICanUse
    {
        bool OnUse(PlayerBehaviour who);

        bool OnSpecialDown(PlayerBehaviour who);

        bool OnSpecialHold(PlayerBehaviour who);

        bool OnSpecialUp(PlayerBehaviour who);
    }
}
