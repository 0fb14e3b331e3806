/*
 * Fills a role's stats card with attack and HP bars and numbers plus fight power, and shows the
 * next level's values unless the role is at the level cap. Bars are scaled against the last role
 * of the same type at MaxLevel, so that role at the cap fills the bars completely.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropertyDetials : MonoBehaviour {
	//角色类型显示
	public SortCompent sortCompent;
	public Transform roleNowTF;
	public Image nowAttackFill;
	public Text nowAttackNum;
	public Image nowWearFill;
	public Text nowWearNum;
	public SpriteNumber nowPowerNum;
	
	public Transform roleNextTF;
	public Image nextAttackFill;
	public Text nextAttackNum;
	public Image nextWearFill;
	public Text nextWearNum;
	public SpriteNumber nextPowerNum;
	public Transform maxLevelTF;

	void OnEnable(){
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UpLV_Down);
	}

	public void showDetials(RoleType roleType, int roleI){
		//最大level
		Data.PlayerProperty[] roleDatas = roleType == RoleType.Play? Data.self.PlayerPropertys : Data.self.FollowCPropertys;
		// The reference is the last index of the role list. Its HP is BaseHp plus HpAddWithLevel
		// times MaxLevel, each cut to int first: BaseHp 100, HpAddWithLevel 20 and MaxLevel 10
		// give 300.
		int maxRoleI = (roleType == RoleType.Play ? Data.MaxPlayer : Data.MaxFollowC) - 1;
		float maxHp = (int)roleDatas[maxRoleI].BaseHp + (int)roleDatas[maxRoleI].HpAddWithLevel * RoleCostData.self.MaxLevel;
		float maxAttact = RoleCostData.self.getRoleAttack(roleType, maxRoleI, RoleCostData.self.MaxLevel);
		
		sortCompent.showSort(roleType,roleI);
		int level = GameDataSave.GetLevel(roleType, roleI);
		// Same formula at the current level; with the values above, level 5 gives 200, so the HP
		// bar fills 200/300, about 0.67.
		int hp = (int)roleDatas[roleI].BaseHp + (int)roleDatas[roleI].HpAddWithLevel * level;
		float attact = RoleCostData.self.getRoleAttack(roleType,roleI,level);
		
		float nowFill = attact / maxAttact;
		nowAttackFill.fillAmount = nowFill;
		nowAttackNum.text = ((int)attact).ToString();
		
		nowFill = 1.0f * hp / maxHp;
		nowWearFill.fillAmount = nowFill;
		nowWearNum.text = hp.ToString();
		
		// Fight power is computed by RoleCostData from this role's own multipliers.
		nowPowerNum.setNumber(RoleCostData.self.getRoleFight(roleType, roleI, level));
		
		int nextLevel = level + 1;
		// At or above the cap, nextLevel is clamped, the next-level group is hidden and the max
		// marker shows.
		if (GameDataSave.GetLevel(roleType, roleI) >= RoleCostData.self.MaxLevel)
		{
			nextLevel = RoleCostData.self.MaxLevel;
			maxLevelTF.gameObject.SetActive(true);
			roleNextTF.gameObject.SetActive(false);
		}
		else
		{
			maxLevelTF.gameObject.SetActive(false);
			roleNextTF.gameObject.SetActive(true);
			float nextAttact = RoleCostData.self.getRoleAttack(roleType, roleI, nextLevel);
			float nextFill = nextAttact / maxAttact;
			nextAttackFill.fillAmount = nextFill;
			nextAttackNum.text = ((int)nextAttact).ToString();
			
			// Next-level HP uses the same formula with level + 1.
			float nextHp = (int)roleDatas[roleI].BaseHp + (int)roleDatas[roleI].HpAddWithLevel * nextLevel;
			nextFill = nextHp / maxHp;
			nextWearFill.fillAmount = nextFill;
			nextWearNum.text = ((int)nextHp).ToString();
			
			nextPowerNum.setNumber(RoleCostData.self.getRoleFight(roleType, roleI, nextLevel));
		}
	}
}
