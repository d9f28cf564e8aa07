/*
 * Shows the coin reward for one task. initData fills the label and picks which button is visible.
 * getAward credits the coins to the user data, marks the task claimed, hides the panel and saves
 * both records.
 */
using UnityEngine;
using GameDataEditor;

public class AwardPanelController : MonoBehaviour {

	/// <summary>
	/// 奖励文本
	/// </summary>
	public UILabel AwardCoin;

	/// <summary>
	/// 领取奖励按钮
	/// </summary>
	public UIButton getAwardButton;

	/// <summary>
	/// 好的按钮
	/// </summary>
	public UIButton DoneButton;

	/// <summary>
	/// 奖励面板对象
	/// </summary>
	public UIPanel APanel;

	/// <summary>
	/// 当前任务数据，参数传递
	/// </summary>
	private GDEExperienceData currentdata;

	/// <summary>
	/// 初始化任务数据内容
	/// </summary>
	/// <param name="currentdata">Currentdata.</param>
	public void initData(GDEExperienceData currentdata)
	{
		this.currentdata = currentdata;
		AwardCoin.text = currentdata.coin.ToString ();
		if (currentdata.isOpen) {
			DoneButton.gameObject.SetActive (false);
			getAwardButton.gameObject.SetActive (true);
		} else {
			DoneButton.gameObject.SetActive (true);
			getAwardButton.gameObject.SetActive (false);
		}
		//如果已经领取
		if (currentdata.isAward) {
			// A claimed reward overrides the isOpen choice above, so an open task that has already
			// been claimed still shows only Done.
			DoneButton.gameObject.SetActive (true);
			getAwardButton.gameObject.SetActive (false);
		}
		APanel.enabled = true;
	}

	/// <summary>
	/// 关闭奖励面板
	/// </summary>
	public void closeAwardPanel()
	{
		APanel.enabled = false;
	}

	/// <summary>
	/// 领取奖励
	/// </summary>
	public void getAward()
	{
		// getAward depends on initData having run first, because that is where currentdata is set.
		GamedataManager.instance.getUserData ().coin_num += currentdata.coin;
		currentdata.isAward = true;
		closeAwardPanel ();
		// Both changed records are handed to the data manager, and then a single Save writes them.
		GDEDataManager.UpdateItem (GamedataManager.instance.getUserData (), false);
		GDEDataManager.UpdateItem (currentdata, false);
		GDEDataManager.Save ();
	}



}
