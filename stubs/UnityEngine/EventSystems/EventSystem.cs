// Stand-in for UnityEngine.EventSystems: the base of the UI components. There is no pointer here;
// the player presses buttons by name.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}
