using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 对话状态机，用于表ui上的对话播放
/// </summary>
public class DialoguePlay : MonoBehaviour
{
    public RectTransform DialogueTF;
    public Text dialogueText;   //文字内容
    private UiMgr.DialogueOfRole[] dialogueStr; //对话数组
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// 播放对话
    /// </summary>
    /// <param name="diaEnum"></param>
    public void SetPlayDialogue(UiMgr.DialogueEnum diaEnum)
    {
        this.gameObject.SetActive(true);
        TimeScale.SetPause(true);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
