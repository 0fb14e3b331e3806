/*
 * Speech bubble shown over a world position for one of two characters. conversation finds the
 * current chapter's dialogue set by its target type and picks the line for the given role. It
 * shows the matching bubble and plays the voice clip, then after the line's speakSecond hides
 * itself and sets Player.self.isCanShowDialogue back to true. SetPlaneToSky instead takes control
 * from the player, shows a fixed line and, two seconds later, switches the chapter into the
 * flying-shooting mode.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Conversation : MonoBehaviour
{
    public GameObject XiongDa;
    public GameObject XiongEr;
    public Text TextXiongDa;
    public Text TextXiongEr;
    public Dialoue[] PlayerDialogues;
    private float speakTm;
    private ChapterMgr.ChapterContrl chapterContrl;
    public void conversation(RoleType type,Vector3 position)
    {
        chapterContrl = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
        // Both lookups return the first match, or null when nothing matches.
        Dialoue dialoue = GetDialoue();   //获取玩家对应关卡的对话
        TypeDia dia= GetTypeDia(dialoue,type);   //获取玩家对应关卡的对话
        if (dia.type == RoleType.Da)
        {
            XiongDa.SetActive(true);
            XiongEr.SetActive(false);
            TextXiongDa.text = dia.word;
        }
        else
        {
            XiongEr.SetActive(true);
            XiongDa.SetActive(false);
            TextXiongEr.text = dia.word;
        }
        SetPos(position);
        SoundEffectMgr.self.SetPlayEffectAC(dia.speakAudio);
        speakTm = dia.speakSecond;
        // The coroutine runs on this component, so it stops if the object is deactivated before
        // speakTm has passed.
        StartCoroutine(PlaneSpeak());
    }
    #region [获取对话内容]
    private Dialoue GetDialoue()
    {
        Dialoue dialoue = null;
        for (int i = 0; i < PlayerDialogues.Length; i++)
        {
            if (PlayerDialogues[i].kind == chapterContrl.chapterType)
            {
                dialoue = PlayerDialogues[i];
                break;
            }
        }
        return dialoue;
    }
    private TypeDia GetTypeDia(Dialoue dialoue, RoleType type)
    {
        TypeDia dia = null;
        for (int i = 0; i < dialoue.typeDias.Length; i++)
        {
            if (dialoue.typeDias[i].type == type)
            {
                dia = dialoue.typeDias[i];
                break;
            }
        }
        return dia;
    }
    #endregion

    IEnumerator PlaneSpeak()
    {
        yield return new WaitForSeconds(speakTm);
        XiongDa.SetActive(false);
        XiongEr.SetActive(false);
        Player.self.isCanShowDialogue = true;
        this.gameObject.SetActive(false);
    }
    private void SetPos(Vector3 pos)
    {
        Vector3 result = Vector3.zero;
        // Same projection as the health bars: the main-camera screen point is mapped into the UI
        // camera's world space with z fixed at 1.
        result = Camera.main.WorldToScreenPoint(pos);
        result = UiMgr.self.UICamera.ScreenToWorldPoint(result);
        result.z = 1;
        transform.position = result;   
    }
    public void SetPlaneToSky(Vector3 position)
    {
        WDebug.WLog("玩家失控_Conversation");
        Player.self.IsDisControl = true;
        XiongEr.SetActive(true);
        XiongDa.SetActive(false);
        TextXiongEr.text = "让俺出马吧！";
        SetPos(position);
        // The delay uses scaled time, so it does not advance while the time scale is 0.
        Tool.SetCoroutine(this, () =>
        {
            ChapterMgr.self.ShowFlyShootModel();
            XiongDa.SetActive(false);
            XiongEr.SetActive(false);
            this.gameObject.SetActive(false);
        }, 2f);
    }
    /// <summary>
    /// Serialized so the lines for each chapter target type can be set in the Inspector.
    /// </summary>
    [System.Serializable]
    public class Dialoue
    {
        public ChapterTargetType kind;
        public TypeDia[] typeDias;
    }
    [System.Serializable]
    public class TypeDia
    {
        public RoleType type;
        public string word;
        public AudioClip speakAudio;
        public float speakSecond;
    }
}
