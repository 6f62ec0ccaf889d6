/*
 * A plain serializable item record holding an id, a count and an endurance value.
 */
namespace Undying.Item
{
    [System.Serializable]
    public class ItemInfo
    {
        public string itemId;
        public int count;
        public float endurance;
    }
}
