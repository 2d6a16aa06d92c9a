namespace FossilHunters
{
    /// <summary>
    /// One object's entry in a level save.
    /// </summary>
    [System.Serializable]
    public class LevelObject
    {
        public string assetName;
        public string detailedData;
        public string transformData;
    }
}
