/*
 * Builds two lists of rows, one for experience records and one for skill records taken from
 * GamedataManager, by cloning the Line template once per record and handing it that record. Two
 * toggles then switch which list is visible.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;


public class HonorPanel : MonoBehaviour {
	public GameObject experience;
	public GameObject skills;
	public UIGrid experienceGrid;
	public UIGrid skillsGrid;
	public UIToggle exp;
	public UIToggle ski;

	List<GameDataEditor.GDEExperienceData> experienceData;
	List<GameDataEditor.GDEExperienceData> skillsData;
	
	public Transform Line;
	
	private Transform ExperienceTrans;
	private Transform SkillsTrans;

	
	private void Awake(){
		// Cached in Awake so the holders exist before Start instantiates rows under them.
		ExperienceTrans=experience.transform;
		SkillsTrans=skills.transform;
	}
	
	private void Start(){
		initExperience();
		initSkills();
	}
	
	private void OnEnable(){

	}
	
	private void OnDisable(){

	}

	public void OnExperienceButtonChange(){
		// Experience shows only when exp is on and ski is off; any other toggle combination shows
		// skills.
		if(exp.value&&!ski.value){
			experience.SetActive(true);
			skills.SetActive(false);
		}else{
			experience.SetActive(false);
			skills.SetActive(true);
		}
		SoundManager.instance.playButton();
	}

	public void OnSkillsButtonChange(){
		if(exp.value&&!ski.value){
			experience.SetActive(true);
			skills.SetActive(false);
		}else{
			experience.SetActive(false);
			skills.SetActive(true);
		}
		SoundManager.instance.playButton();
	}

	private void initExperience(){
		if(experienceData==null){
			experienceData=GamedataManager.instance.getExperienceData();
		}
		foreach(GameDataEditor.GDEExperienceData data in experienceData){
			GameObject line=GameObject.Instantiate(Line.gameObject, ExperienceTrans);
			// Forces unit scale on each row under its grid parent.
			line.transform.localScale=Vector3.one;
			// The template must carry ChangeItem; without it item is null and initData throws.
			ChangeItem item=line.GetComponent<ChangeItem>();
			item.initData(data);
		}
		experienceGrid.Reposition();
	}

	private void initSkills(){
		if(skillsData==null){
			skillsData=GamedataManager.instance.getSkillsData();
		}
		foreach(GameDataEditor.GDEExperienceData data in skillsData){
			GameObject line=GameObject.Instantiate(Line.gameObject, SkillsTrans);
			line.transform.localScale=Vector3.one;
			ChangeItem item=line.GetComponent<ChangeItem>();
			item.initData(data);
		}
		skillsGrid.Reposition();
	}
}
