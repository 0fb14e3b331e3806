/*
 * Turns an integer into a row of digit images, taking each digit's sprite from one of several
 * sprite sets chosen by UiMgr.NumSpriteEnum. The component keeps itself across scene loads and
 * exposes itself through a static field, so other code can call SetImageNumber without holding a
 * reference.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UTools;

/// <summary>
/// Spriter 图片字符管理
/// </summary>
public class SpriterNumberMgr : MonoBehaviour
{
    public static SpriterNumberMgr self;

    public Sprite[] YellowNumSprites;
    public Sprite[] RedNumSprites;
    public Sprite[] WhiteNumSprites;
    public Sprite[] GreenNumSprites;

    public Sprite[] CoinsNumSprites;
    public Sprite[] RMBNumSprites;
    public Sprite[] LevelNumSprites;
    public Sprite[] LvNumSprites;
    public Sprite[] HurtNumSprites;
    public Sprite[] PowerNumSprites;
    public Sprite[] RMB_YellowNumSprites;
    public Sprite[] HeartNumSprites;
    public Sprite[] BossHpNumSprites;
    public Sprite[] WaveNumSprites;
    public Sprite[] HitNumSprites;
    public Sprite[] TargetNumSprites;
    public Sprite[] ChapterNumSprites;
    public Sprite[] RMBBlueSprites;
    public Sprite[] DistanceSprites;
    public Sprite[] EndLessWaveSprites;
    public Sprite[] EndLessWave1Sprites;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // self points to whichever instance ran Awake last.
        self = this;
    }

    /// <summary>
    /// 设置图片数字
    /// </summary>
    public void SetImageNumber(int number, Image[] images,UiMgr.NumSpriteEnum numSpriteEnum, bool isCell, bool isShowZero)
    {
        // The digit count comes from the decimal text, so 305 gives three digits.
        int numLenght = number.ToString().Length;//数字长度

        int[] randNum = new int[numLenght];
        // Zero always shows as a single "0", even when the caller asks to hide zeros.
        isShowZero=number == 0 ? true : isShowZero;
        // Fills from the right, so randNum holds the most significant digit first; 305 becomes [3,
        // 0, 5].
        for (int i = randNum.Length - 1; i >= 0; i--)
        {
            randNum[i] = number % 10;
            number /= 10;
        }

        bool isHasNoZero = false;
        for (int i = 0; i < images.Length; i++)
        {
            // Images beyond the digit count are hidden; with five images and 305, images 3 and 4
            // are hidden.
            if (i >= randNum.Length)
            {
                // With isCell, the image's parent is shown or hidden instead of the image itself.
                if (isCell) images[i].transform.parent.gameObject.SetActive(false);
                else images[i].gameObject.SetActive(false);
                continue;
            }
            // Once a nonzero digit has been shown, later zeros stay visible, so the middle 0 of
            // 305 is drawn even with isShowZero false; only zeros before the first nonzero digit
            // are hidden.
            if (randNum[i] > 0 || isShowZero || isHasNoZero)
            {
                isHasNoZero = true;

                images[i].sprite = GetnumberSprite(numSpriteEnum, randNum[i]);

                if (isCell) images[i].transform.parent.gameObject.SetActive(true);
                else images[i].gameObject.SetActive(true);
            }
            else
            {
                if (isCell) images[i].transform.parent.gameObject.SetActive(false);
                else images[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each sprite array is indexed by the digit value, so it needs entries for 0 to 9; an enum
    /// value not listed falls back to the coin sprites.
    /// </summary>
    Sprite GetnumberSprite(UiMgr.NumSpriteEnum numSpriteType, int i)
    {
        switch (numSpriteType)
        {
            case UiMgr.NumSpriteEnum.Yellow: return YellowNumSprites[i];
            case UiMgr.NumSpriteEnum.Red: return RedNumSprites[i];
            case UiMgr.NumSpriteEnum.White: return WhiteNumSprites[i];
            case UiMgr.NumSpriteEnum.Green: return GreenNumSprites[i];
                
            case UiMgr.NumSpriteEnum.CoinsNum: return CoinsNumSprites[i];
            case UiMgr.NumSpriteEnum.RMBNum: return RMBNumSprites[i];
            case UiMgr.NumSpriteEnum.LevelNum: return LevelNumSprites[i];
            case UiMgr.NumSpriteEnum.LvNum: return LvNumSprites[i];
            case UiMgr.NumSpriteEnum.HurtNum: return HurtNumSprites[i];
            case UiMgr.NumSpriteEnum.PowerNum: return PowerNumSprites[i];
            case UiMgr.NumSpriteEnum.RMB_YellowNum: return RMB_YellowNumSprites[i];
            case UiMgr.NumSpriteEnum.HeartNum: return HeartNumSprites[i];
            case UiMgr.NumSpriteEnum.BossHp: return BossHpNumSprites[i];
            case UiMgr.NumSpriteEnum.WaveNum: return WaveNumSprites[i];
            case UiMgr.NumSpriteEnum.HitNum: return HitNumSprites[i];
            case UiMgr.NumSpriteEnum.TargetNum: return TargetNumSprites[i];
            case UiMgr.NumSpriteEnum.ChapterNum: return ChapterNumSprites[i];
            case UiMgr.NumSpriteEnum.RMB_Blue: return RMBBlueSprites[i];
            case UiMgr.NumSpriteEnum.DistanceNum: return DistanceSprites[i];
            case UiMgr.NumSpriteEnum.EndLessWaveNum: return EndLessWaveSprites[i];
            case UiMgr.NumSpriteEnum.EndLessWaveNum1: return EndLessWave1Sprites[i];
            default: return CoinsNumSprites[i];
        }
    }

}
