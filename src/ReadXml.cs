/*
 * Loads game configuration from XML text assets under Resources into three static lists when the
 * component wakes: one role file, weapon files Weapon_1 to Weapon_5, and skill files Skill_1 to
 * Skill_3. Each list is cleared first, so loading again replaces its contents instead of
 * appending. Per-level values go into parallel lists, so index i in each list of one config refers
 * to the same level. Code that reads these lists must run after this Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Globalization;

public class ReadXml : MonoBehaviour {

    public static ReadXml self;

    void Awake()
    {
        self = this;
        loadXML();
    }
    

    void loadXML()
    {
        XmlDocument xmlDoc = new XmlDocument();
        All_Player_Datas.Clear();

        // A missing asset leaves text null, and the next line then throws, stopping the whole
        // load.
        TextAsset text = Resources.Load("AllDatas/RoleDatas/role_1") as TextAsset;
        xmlDoc.LoadXml(text.text);
        XmlElement xe = xmlDoc.DocumentElement;
        XmlNodeList levelNodeList = xe.SelectNodes("level");
        PlayerConfigue data = new PlayerConfigue();
        // int.Parse throws if an attribute is missing or is not a whole number.
        data.MaxAngle = int.Parse(xe.GetAttribute("MaxAngle"));
        data.AngleAddWithCombo = int.Parse(xe.GetAttribute("AngleAddWithCombo"));
        data.MinDistanceOfTank = int.Parse(xe.GetAttribute("MinDistanceOfTank"));

        // Each level element adds one Hp and one Damage, in document order.
        foreach (XmlElement _playerLevelNode in levelNodeList)
        {
            data.Hp.Add(int.Parse(_playerLevelNode.GetAttribute("Hp")));
            data.Damage.Add(int.Parse((_playerLevelNode.GetAttribute("Damage"))));
        }
        
        All_Player_Datas.Add(data);


        All_Weapon_Datas.Clear();
        for (int i = 1; i <= 5; i++)
        {
            text = Resources.Load("AllDatas/WeaponDatas/Weapon_" + i) as TextAsset;
            xmlDoc.LoadXml(text.text);
            xe = xmlDoc.DocumentElement;
            // A new config object is made per file, while the one XmlDocument is reused; LoadXml
            // replaces its content each time.
            WeaponConfigue weaponData = new WeaponConfigue();
            weaponData.weaponI = int.Parse(xe.GetAttribute("id"));
            weaponData.name = xe.GetAttribute("name");
            levelNodeList = xe.SelectNodes("level");

            foreach (XmlElement _weaponLevelNode in levelNodeList)
            {
                 weaponData.Damage.Add( int.Parse(_weaponLevelNode.GetAttribute("hurt")));
                 weaponData.AttackSpeed.Add(float.Parse(_weaponLevelNode.GetAttribute("attack_speed"), CultureInfo.InvariantCulture));
            }

            All_Weapon_Datas.Add(weaponData);

        }


        All_PlayerSkill_Datas.Clear();
        for (int i = 1; i <= 3; i++)
        {
            text = Resources.Load("AllDatas/SkillDatas/Skill_" + i) as TextAsset;
            xmlDoc.LoadXml(text.text);

            xe = xmlDoc.DocumentElement;

            PlayerSkillConfigue playerSkillConfigue = new PlayerSkillConfigue();
            playerSkillConfigue.costAngle = int.Parse(xe.GetAttribute("costAngle"));
            // float.Parse uses the invariant culture, so values written with a dot parse the same
            // in every locale.
            playerSkillConfigue.skillCD = float.Parse(xe.GetAttribute("skillCD"), CultureInfo.InvariantCulture);
            playerSkillConfigue.playerSkillType = int.Parse(xe.GetAttribute("SkillType"));
            levelNodeList = xe.SelectNodes("level");

            foreach (XmlElement _playerSkillLevelNode in levelNodeList)
            {
                playerSkillConfigue.Damage.Add(int.Parse(_playerSkillLevelNode.GetAttribute("Damage")));
                // StunTm and ShieldTm are parsed as whole numbers, so a decimal value such as 1.5
                // throws.
                playerSkillConfigue.StunTm.Add(int.Parse(_playerSkillLevelNode.GetAttribute("StunTm")));
                playerSkillConfigue.ShieldTm.Add(int.Parse(_playerSkillLevelNode.GetAttribute("ShieldTm")));
                playerSkillConfigue.ShieldReceiveDamage.Add(int.Parse(_playerSkillLevelNode.GetAttribute("ShieldReceiveDamage")));
            }

            All_PlayerSkill_Datas.Add(playerSkillConfigue);
        }

    }

    //玩家数据
    public static List<PlayerConfigue> All_Player_Datas = new List<PlayerConfigue>();
    //武器数据
    public static List<WeaponConfigue> All_Weapon_Datas = new List<WeaponConfigue>();
    //主角技能数据
    public static List<PlayerSkillConfigue> All_PlayerSkill_Datas = new List<PlayerSkillConfigue>();

}
