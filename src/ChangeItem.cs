/*
 * Displays one experience task in a list. initData builds the title from the task group and count,
 * runs checkIsAward to open the task when the matching best-value statistic is higher than the
 * count, and then shows either the view button or the award button. Both button handlers find the
 * tagged award panel and pass it the current task.
 */
using UnityEngine;
using GameDataEditor;
public class ChangeItem : MonoBehaviour {
	/// <summary>
	/// 任务描述
	/// </summary>
	public UILabel title;

	/// <summary>
	/// 操作页面
	/// </summary>
	public GameObject ViewButton,AwardButton;
	/// <summary>
	/// 奖励面板
	/// </summary>
	public GameObject AwardPanel;
	private string key;
	private GDEBestValueData bestValue;
	//设置当前数据
	private GDEExperienceData currentdata;

	/// <summary>
	/// 启用初始化数据
	/// </summary>
	private void OnEnable()
	{
		// key stays empty until initData(data) has run once, so the first enable does nothing.
		// Each later enable rebuilds the task from its key.
		if (!string.IsNullOrEmpty (key)) {
			initData ();
		}

	}

	/// <summary>
	/// 初始化数据
	/// </summary>
	private void initData()
	{
		currentdata = new GDEExperienceData (key);
		initData (currentdata);

	}

	/// <summary>
	/// 初始化数据
	/// </summary>
	/// <param name="data">Data.</param>
	public void initData(GDEExperienceData data)
	{
		currentdata = data;
		key = data.Key;
		// The count is appended to the group text. For example, group 2 with a count of 500 gives
		// "Cumulative Gain Gold 500".
		title.text = getTitle (data.group)+  data.count;
		// This must run before the buttons are chosen, because it can set isOpen. It changes only
		// this object, and nothing in this class saves that change.
		checkIsAward (data);
		if (!data.isOpen) {
			ViewButton.SetActive (true);
			AwardButton.SetActive (false);
		} else {
			AwardButton.SetActive (true);
			ViewButton.SetActive (false);
		}
	}

	/// <summary>
	/// 显示领取奖励界面
	/// </summary>
	public void ViewAward()
	{
		// The panel is looked up by tag on every call, and GetAwardPanel below does the same.
		AwardPanel  = GameObject.FindGameObjectWithTag ("AwardPanel");
		//加载奖励面板信息
		AwardPanel.GetComponent<AwardPanelController> ().initData (currentdata);

	}

	/// <summary>
	/// 显示奖励面板
	/// </summary>
	public void GetAwardPanel()
	{
		AwardPanel  = GameObject.FindGameObjectWithTag ("AwardPanel");
		AwardPanel.GetComponent<AwardPanelController> ().initData (currentdata);
	}

	/// <summary>
	/// 判断任务完成情况
	/// </summary>
	/// <param name="data">Data.</param>
	public void checkIsAward(GDEExperienceData data)
	{
		//判断完成
		switch (data.group) {
		case 0:
			// The comparison is strict, so a count of 100 opens the task only once the statistic
			// reaches 101.
			if (BestValue.TotalDistance > data.count) {
				data.isOpen = true;
			}
			break;
		case 1:
			if (BestValue.EliminatedMonsters > data.count) {
				data.isOpen = true;
			}
			break;
		case 2:
			if (BestValue.TotalGoldGained > data.count) {
				data.isOpen = true;
			}
			break;
		case 3:
			if (BestValue.TotalUseProp > data.count) {
				data.isOpen = true;
			}
			break;
		case 4:
			if (BestValue.GamePlayCount> data.count) {
				data.isOpen = true;
			}
			break;
		case 5:
			if (BestValue.WeaponlevelFull > data.count) {
				data.isOpen = true;
			}
			break;
		// Groups 6, 7 and 10 never open here. Unknown groups are left unchanged.
		case 6:
			break;
		case 7:
			break;
		case 8:
			if (BestValue.singleflightDis > data.count) {
				data.isOpen = true;
			}
			break;
		case 9:
			if (BestValue.SingleflightSprint > data.count) {
				data.isOpen = true;
			}
			break;
		case 10:
			break;
		case 11:
			if (BestValue.BestScore > data.count) {
				data.isOpen = true;
			}
			break;
		default:
			break;

		}

	}

	/// <summary>
	/// 获取描述
	/// </summary>
	/// <returns>The title.</returns>
	/// <param name="groups">Groups.</param>
	private string getTitle(int groups)
	{
		// Any unknown group falls back to the text for group 0.
		switch (groups)
		{
		case 0:
			return "Cumulative light ";
		case 1:
			return "Cumulative killmonsters ";
		case 2:
			return "Cumulative Gain Gold ";
		case 3:
			return "Cumulative use of props ";
		case 4:
			return "Cumulative death ";
		case 5:
			return "Role arms raised full level";
		case 6:
			return "Pet Upgrade ";
		case 7:
			return "Pet role to full level ";
		case 8:
			return "Single flight ";
		case 9:
			return "Single flight for Sprint ";
		case 10:
			return "Single flight using a spraygun ";
		case 11:	
			return "Highest score";
		default:
			return "Cumulative light ";

		}
	}

	private GDEBestValueData BestValue{
		get{ 
			// The record is fetched once and then cached, so later reads reuse the same object.
			if (bestValue == null) {
				bestValue = GamedataManager.instance.getBestValue ();
			}
			return bestValue;
		}
	}
}
