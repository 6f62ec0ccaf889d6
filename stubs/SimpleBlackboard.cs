// Stand-in for the SimpleBlackboard library, which no registry serves: only what the save code calls.
namespace SimpleBlackboard
{
    [System.Serializable]
    public class Blackboard
    {
    }
}
