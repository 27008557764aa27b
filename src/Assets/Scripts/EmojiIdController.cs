/*
 * When the button is clicked, it sends this object's EmojiId to ControllerTable.Instance as an
 * emoji request.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmojiIdController : MonoBehaviour
{
    [SerializeField]
    private Button btnEmoji;
    public int EmojiId;

    // Start is called before the first frame update
    void Start()
    {
        // Clearing first leaves exactly one click handler on the button.
        btnEmoji.onClick.RemoveAllListeners();
        btnEmoji.onClick.AddListener(()=> 
        {
            SendEmojiComponents();
        });
    }
    private void SendEmojiComponents()
    {
        Debug.Log("SendEmojiComponents");
        ControllerTable.Instance.SendEmojiRequest(EmojiId);
    }
}
