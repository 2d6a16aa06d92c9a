using System.Collections.Generic;

namespace FossilHunters
{
    /// <summary>
    /// Save data shared by every level, such as the items the players lost.
    /// </summary>
    [System.Serializable]
    public class GlobalSave
    {
        public List<string> lostItems = new List<string>();

        // The resource paths of the lost items: the saved list itself.
        public List<string> GetLostItems()
        {
            return lostItems;
        }

        public void SetLostItems(List<string> items)
        {
            lostItems = items;
        }
    }
}
