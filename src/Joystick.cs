/*
 * Drives an on-screen joystick. The pointer handlers store the latest screen position and set
 * isClick. Each Update converts that position to 960-wide UI units, places the knob inside a
 * 70-unit circle and switches the direction flag children. OnInitializePotentialDrag starts
 * tracking, OnDrag updates the position, and OnEndDrag or a plain click recentres the knob and
 * clears isClick. While CameraMgr.self.isSceneStart is false, these handlers also drive the move
 * tutorial.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Joystick : MonoBehaviour, IDragHandler, IInitializePotentialDragHandler, IEndDragHandler, IPointerClickHandler
{
    public RectTransform joystickCenter;
    public RectTransform joystickBackground;
    public RectTransform joystickRect;
    public Transform leftFlag;
    public Transform rightFlag;

    private float radius;
    private GameObject leftFlag1;
    private GameObject leftFlag2;
    private GameObject rightFlag1;
    private GameObject rightFlag2;

    [System.NonSerialized]
    public bool isClick;
    private Vector2 clickPosition;

    void Awake()
    {
        radius = 70f;
        // Each flag transform needs at least two children, because GetChild throws on a missing
        // index.
        leftFlag1 = leftFlag.GetChild(0).gameObject;
        leftFlag2 = leftFlag.GetChild(1).gameObject;
        rightFlag1 = rightFlag.GetChild(0).gameObject;
        rightFlag2 = rightFlag.GetChild(1).gameObject;
    }

    void Start()
    {
        ChangeAlpha(1f);
    }

    void Update()
    {
        JoystickController();
    }

    /// <summary>
    /// 摇杆位置跟随手指，超出半径时限制在圆周上
    /// </summary>
    public void JoystickController()
    {
        if (isClick)
        {
            // 屏幕坐标换算到960宽度的UI坐标
            Vector2 uiPosition = clickPosition / Screen.width * 960f;
            float distance = Vector2.Distance(uiPosition, joystickRect.anchoredPosition);
            // Inside the circle, the knob takes the raw offset from joystickRect. With
            // joystickRect at (200, 120), the point (240, 150) is 50 away and gives (40, 30).
            if (distance < radius)
            {
                joystickCenter.anchoredPosition = new Vector2(uiPosition.x - joystickRect.anchoredPosition.x, uiPosition.y - joystickRect.anchoredPosition.y);
            }
            else
            {
                // Outside the circle, the offset is scaled to length radius. For example, (340,
                // 120) is 140 from (200, 120), and (140, 0) * 70 / 140 gives (70, 0).
                Vector2 offset = (uiPosition - joystickRect.anchoredPosition) * radius / distance;
                joystickCenter.anchoredPosition = offset;
            }

            // 移动教学时不允许向左拖动
            if (GamePanel.self.beTeachMove)
            {
                // During move teaching, the knob's x is clamped so it never goes left of
                // joystickBackground's x.
                if (joystickCenter.anchoredPosition.x < joystickBackground.anchoredPosition.x)
                {
                    joystickCenter.anchoredPosition = new Vector2(joystickBackground.anchoredPosition.x, joystickCenter.anchoredPosition.y);
                }
            }
        }
        showDirectionFlag();
    }

    private void showDirectionFlag()
    {
        if (isClick)
        {
            // A knob right of zero shows leftFlag1 and rightFlag2. Zero or left shows leftFlag2
            // and rightFlag1. The activeSelf checks skip redundant SetActive calls on every frame.
            if (joystickCenter.anchoredPosition.x > 0f)
            {
                if (!leftFlag1.activeSelf)
                {
                    leftFlag1.SetActive(true);
                }
                if (leftFlag2.activeSelf)
                {
                    leftFlag2.SetActive(false);
                }
                if (rightFlag1.activeSelf)
                {
                    rightFlag1.SetActive(false);
                }
                if (!rightFlag2.activeSelf)
                {
                    rightFlag2.SetActive(true);
                }
            }
            else
            {
                if (leftFlag1.activeSelf)
                {
                    leftFlag1.SetActive(false);
                }
                if (!leftFlag2.activeSelf)
                {
                    leftFlag2.SetActive(true);
                }
                if (!rightFlag1.activeSelf)
                {
                    rightFlag1.SetActive(true);
                }
                if (rightFlag2.activeSelf)
                {
                    rightFlag2.SetActive(false);
                }
            }
        }
        else
        {
            leftFlag1.SetActive(true);
            leftFlag2.SetActive(false);
            rightFlag1.SetActive(true);
            rightFlag2.SetActive(false);
        }
    }

    public void OnInitializePotentialDrag(PointerEventData eventData)
    {
        ChangeAlpha(1f);
        clickPosition = eventData.position;
        isClick = true;
        if (!CameraMgr.self.isSceneStart)
        {
            PanelTeach.self.SetPointTeachBtn(true, TeachEnum.Teach_Move);
            GamePanel.self.SetFreeTeachClose();
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // This guard makes a second end, such as a click after a drag, do nothing.
        if (!isClick)
        {
            return;
        }
        ChangeAlpha(1f);
        joystickCenter.anchoredPosition = Vector2.zero;
        isClick = false;
        if (!CameraMgr.self.isSceneStart)
        {
            PanelTeach.self.SetPointTeachBtn(false, TeachEnum.Teach_Move);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        clickPosition = eventData.position;
        if (!CameraMgr.self.isSceneStart)
        {
            GamePanel.self.SetFreeTeachClose();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A tap without a drag ends here. Passing null works because OnEndDrag never reads
        // eventData.
        OnEndDrag(null);
    }

    private void ChangeAlpha(float alphaValue)
    {
        joystickCenter.GetComponent<Image>().color = new Color(1f, 1f, 1f, alphaValue);
    }
}
