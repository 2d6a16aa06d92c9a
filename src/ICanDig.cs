namespace FossilHunters
{
    /// <summary>
    /// Something a player can dig at, with the feedback the dig tool reports.
    /// </summary>
    public interface ICanDig
    {
        DigResult OnDig(float digPower);

        float GetVibration();

        float GetDurability();
    }
}
