/*
 * A Unity component with no members; attaching it adds no behavior.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class ChatHandler : MonoBehaviour
{


}
