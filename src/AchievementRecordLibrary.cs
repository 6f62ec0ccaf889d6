/*
 * Declares an empty serializable class with no members.
 */
namespace Undying.Achievement
{
    [System.Serializable]
    public class AchievementRecordLibrary
    {
    }
}
