/*
 * Reveals ending-choice buttons one by one, skinning each by heroine index and marking it locked
 * or sparkling from UserInfoManager's ending type. startAnimation resets the shared counter and
 * starts one staggered coroutine per button; from index 2 on, a coroutine shows the solo-ending
 * button if no ending has been counted.
 */
using UnityEngine;
using System.Collections;

/*
 * 水着エンディング選択
 */
public class EndingChoiceLayout : MonoBehaviour {
	public GameObject layout;
    public UIButton[] buttons;
    public GameObject[] buttonLocks;
    public GameObject[] particles;

	public UIButton btnSoloEnding;

	int endingCount;
	int mStartHeroinIndex = 0;

    IEnumerator animationCoroutine(int index)
    {
        float duration = 0.5f;

        // Index 2 pops in after 1 s and checks its ending at 1.5 s, after indexes 0 and 1 have
        // already added to endingCount.
        yield return new WaitForSeconds(duration * index);

        AnimationUtil.PopupIn(buttons[index].gameObject, null);

        yield return new WaitForSeconds(0.5f);

		switch (SingletonTemplete<UserInfoManager>.Instance.isEndingType (mStartHeroinIndex + index)) {
		case UserInfoManager.ENDING_NONE:
            buttonLocks[index].SetActive(true);
			break;
		case UserInfoManager.ENDING_NORMAL:
            endingCount++;
			break;
		case UserInfoManager.ENDING_HAPPY:
            particles[index].SetActive(true);
			endingCount++;
			break;
		}

		if (index >= 2 && endingCount == 0)
		{
			btnSoloEnding.gameObject.SetActive(true);
			AnimationUtil.PopupIn(btnSoloEnding.gameObject, null);
		}
    }


    public void startAnimation(int startHeroinIndex)
    {
		endingCount = 0;

		mStartHeroinIndex = startHeroinIndex;

        for (int i = 0; i < buttons.Length; i++)
        {
            // Sprite numbers are one-based: start index 3 with i = 0 gives "btn_p8_c4".
            buttons[i].normalSprite = string.Format("btn_p8_c{0:D}", startHeroinIndex + i + 1);
            buttons[i].pressedSprite = string.Format("btn_p8_c{0:D}_on", startHeroinIndex + i + 1);
            buttons[i].gameObject.transform.localScale = new Vector3(0, 0, 0);

            StartCoroutine(animationCoroutine(i));
        }
    }
}
