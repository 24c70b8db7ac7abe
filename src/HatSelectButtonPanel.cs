/*
 * Binds each hat in HatDataList, in order, to a child HatSelectButton and hides any buttons left
 * over. It expects at least as many child buttons as hats, counting inactive ones.
 */
using UnityEngine;

public class HatSelectButtonPanel : MonoBehaviour
{
	public AppearancePreview Preview;
	public HatDataList HatDataList;
	public HatSelectButton[] HatButtons;

	public void Start()
	{
		HatButtons = GetComponentsInChildren<HatSelectButton>(true);
		int hatDataListIndex = 0;
		for (; hatDataListIndex < HatDataList.Hats.Length; ++hatDataListIndex)
		{
			HatButtons[hatDataListIndex].InitButton(HatDataList.Hats[hatDataListIndex], Preview);
		}

		for (; hatDataListIndex < HatButtons.Length; ++hatDataListIndex)
		{
			HatButtons[hatDataListIndex].gameObject.SetActive(false);
		}
	}

	public void ResetAppearance()
	{
		Preview.OnEnable();
	}
}
