/*
 * Shows, hides and fills two tilt indicators, each made of a headline and an arrow whose filled
 * sprite takes a fill amount; callers drive it through the public methods.
 */
using UnityEngine;

public class DeviceTiltBox : MonoBehaviour
{
	public GameObject arrowLeft;
    public UIFilledSprite arrowLeftFill;

	public GameObject arrowRight;
    public UIFilledSprite arrowRightFill;

	public GameObject headlineLeft;
	public GameObject headlineRight;

	void Awake()
	{
		// Only the right side starts hidden; the left headline and arrow keep whatever state the
		// scene gave them.
		HideRightArrow();
	}

	public void HideLeftArrow()
	{
		headlineLeft.SetActive(false);
		arrowLeft.SetActive(false);
	}

	public void HideRightArrow()
	{
		headlineRight.SetActive(false);
		arrowRight.SetActive(false);
	}

	public void ShowLeftArrow()
	{
		headlineLeft.SetActive(true);
		arrowLeft.SetActive(true);
	}

	public void ShowRightArrow()
	{
		headlineRight.SetActive(true);
		arrowRight.SetActive(true);
	}

    public void FillLeftArrow(float value)
    {
        arrowLeftFill.fillAmount = value;
    }

    public void FillRightArrow(float value)
    {
        arrowRightFill.fillAmount = value;
    }
}
