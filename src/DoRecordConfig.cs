/*
 * Holds a fixed lookup from integer ids to prefab resource paths, built once behind a lazy
 * singleton. getInstance creates the instance and fills the shared static dictionary on first use;
 * callers then read single paths through GetPrefabName or the whole table through getConfig. Ids
 * fall in blocks: 3001 and up, 3101 and up, 3201 and up, and 10000 to 10024. Numbers inside a
 * block are not contiguous, for example 3009, 3010 and 3019 to 3021 have no entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoRecordConfig
{

    /// <summary>
    /// Set only by getInstance, which is also the only caller of initConfig.
    /// </summary>
    private static DoRecordConfig instance;
    public DoRecordConfig()
    {

    }


    /// <summary>
    /// Static, so every DoRecordConfig instance reads and writes this same table.
    /// </summary>
    static Dictionary<int, string> mapConfig = new Dictionary<int, string>();

    /// <summary>
    /// Lazy and unsynchronized: the first call builds and fills the table, later calls return the
    /// same object. Only the first call runs initConfig, which keeps the Add calls from meeting
    /// keys already present.
    /// </summary>
    public static DoRecordConfig getInstance()
    {
        if(instance == null)
        {
            instance = new DoRecordConfig();
            instance.initConfig();
        }

        return instance;
    }
    /// <summary>
    /// Dictionary.Add throws ArgumentException on a key already present, so a second run against
    /// the filled static table would fail on its first id, 3001.
    /// </summary>
    private void initConfig()
    {
        WDebug.WLog("初始化地图配置");
        // First block, ids from 3001, paths under Scene_C1.
        mapConfig.Add(3001, "Scene_C1/Sc01_dikuai(1)_1");
        mapConfig.Add(3002, "Scene_C1/Sc01_dikuai(1)_2");
        mapConfig.Add(3003, "Scene_C1/Sc01_dikuai(2)_3");
        mapConfig.Add(3004, "Scene_C1/Sc01_yuan(3)_1");
        mapConfig.Add(3005, "Scene_C1/Sc01_yuan(3)_2");
        mapConfig.Add(3006, "Scene_C1/Sc01_zhandao_01");
        mapConfig.Add(3007, "Scene_C1/Sc01_zs_dumuqiao_01");
        mapConfig.Add(3008, "Scene_C1/Sc01_zs_dumuqiao_02");
        mapConfig.Add(3011, "Scene_C1/Sc01_zs_menlou_01");
        mapConfig.Add(3012, "Scene_C1/Sc01_zs_mugu_01");
        mapConfig.Add(3013, "Scene_C1/Sc01_zs_mugu_02");
        mapConfig.Add(3014, "Scene_C1/Sc01_zs_mugu_03");
        mapConfig.Add(3015, "Scene_C1/Sc01_zs_mupai");
        mapConfig.Add(3016, "Scene_C1/Sc01_zs_muzhuang_01");
        mapConfig.Add(3017, "Scene_C1/Sc01_zs_muzhuang_02");
        mapConfig.Add(3018, "Scene_C1/Sc01_zs_shishizi");
        mapConfig.Add(3022, "Scene_C1/Sc01_zs_stone_01");
        mapConfig.Add(3023, "Scene_C1/Sc01_zs_stone_02");
        mapConfig.Add(3024, "Scene_C1/Sc01_zs_zhuzi_01");
        mapConfig.Add(3025, "Scene_C1/Sc01_zs_zhuzi_02");
        mapConfig.Add(3026, "Scene_C1/SC01_duorou_1");
        mapConfig.Add(3027, "Scene_C1/SC01_duorou_2");
        mapConfig.Add(3028, "Scene_C1/SC01_duorou_3");
        mapConfig.Add(3029, "Scene_C1/SC01_duorou_4");
        mapConfig.Add(3030, "Scene_C1/Sc01_zs_Campfire");

        // Second block, ids from 3101, paths under Scene_C2.
        mapConfig.Add(3101, "Scene_C2/Sc02_dimian1");
        mapConfig.Add(3102, "Scene_C2/Sc02_zs_1_caomei1");
        mapConfig.Add(3103, "Scene_C2/Sc02_zs_1_ningmeng2");
        mapConfig.Add(3104, "Scene_C2/Sc02_zs_1_xigua");
        mapConfig.Add(3105, "Scene_C2/Sc02_zs_2_huaban_1");
        mapConfig.Add(3106, "Scene_C2/Sc02_zs_2_huaban_2");
        mapConfig.Add(3107, "Scene_C2/Sc02_zs_bing_1");
        mapConfig.Add(3108, "Scene_C2/Sc02_zs_bing_2");
        mapConfig.Add(3109, "Scene_C2/Sc02_zs_dikuai_2");
        mapConfig.Add(3110, "Scene_C2/Sc02_zs_dikuai_3");
        mapConfig.Add(3111, "Scene_C2/Sc02_zs_muqiao");
        mapConfig.Add(3112, "Scene_C2/Sc02_zs_san");
        mapConfig.Add(3113, "Scene_C2/Sc02_zs_Tree_Dead1");
        mapConfig.Add(3114, "Scene_C2/Sc02_zs_Tree_Dead2");
        mapConfig.Add(3115, "Scene_C2/Sc02_zs_xue_1");
        mapConfig.Add(3116, "Scene_C2/Sc02_zs_xue_2");
        mapConfig.Add(3117, "Scene_C2/Sc02_zs_xue_3");
        mapConfig.Add(3118, "Scene_C2/Sc02_zs_yongquan");
        mapConfig.Add(3119, "Scene_C2/SC02_Cj_Ylc_lh_01");
        mapConfig.Add(3120, "Scene_C2/SC02_Cj_Ylc_lh_02");
        mapConfig.Add(3121, "Scene_C2/SC02_Cj_Ylc_lh_04");
        mapConfig.Add(3122, "Scene_C2/SC02_Cj_Ylc_shu_03");
        mapConfig.Add(3123, "Scene_C2/SC02_Cj_Ylc_shu_04");
        // Values need not be unique: 3119, 3124 and 3125 all map to the same path, so the path
        // alone cannot tell which of them was used.
        mapConfig.Add(3124, "Scene_C2/SC02_Cj_Ylc_lh_01");
        mapConfig.Add(3125, "Scene_C2/SC02_Cj_Ylc_lh_01");

        // Third block, ids 3201 to 3219, paths under Scene_C3.
        mapConfig.Add(3201, "Scene_C3/Sc03_dimian1");
        mapConfig.Add(3202, "Scene_C3/Sc03_guodao");
        mapConfig.Add(3203, "Scene_C3/Sc03_men_1");
        mapConfig.Add(3204, "Scene_C3/Sc03_qiangbi1");
        mapConfig.Add(3205, "Scene_C3/Sc03_qiangbi2 1");
        mapConfig.Add(3206, "Scene_C3/Sc03_qiao_1");
        mapConfig.Add(3207, "Scene_C3/Sc03_qiao_2");
        mapConfig.Add(3208, "Scene_C3/Sc03_xiangzi");
        mapConfig.Add(3209, "Scene_C3/Sc03_yuanjing");
        mapConfig.Add(3210, "Scene_C3/Sc03_zs_guandao");
        mapConfig.Add(3211, "Scene_C3/Sc03_zs_guandao1");
        mapConfig.Add(3212, "Scene_C3/Sc03_zs_guandao2");
        mapConfig.Add(3213, "Scene_C3/Sc03_zs_guandao3");
        mapConfig.Add(3214, "Scene_C3/Sc03_zs_guandao4");
        mapConfig.Add(3215, "Scene_C3/Sc03_zs_peiyangcao");
        mapConfig.Add(3216, "Scene_C3/Sc03_zs_shuimian_gc");
        mapConfig.Add(3217, "Scene_C3/Sc03_zsa_che");
        mapConfig.Add(3218, "Scene_C3/Sc03_zsa_jixiebi");
        mapConfig.Add(3219, "Scene_C3/Sc03_zsa_zhuzi");



        // Ids from 10000 map to paths under prefab/zhuangshi, except 10022, which maps under
        // prefab/item.
        mapConfig.Add(10000, "prefab/zhuangshi/Mod_mudimain");
        mapConfig.Add(10001, "prefab/zhuangshi/Mod_qiangmian");
        mapConfig.Add(10002, "prefab/zhuangshi/Mod_paodao");
        mapConfig.Add(10003, "prefab/zhuangshi/Mod_shu_01");
        mapConfig.Add(10004, "prefab/zhuangshi/Mod_shu_02");
        mapConfig.Add(10005, "prefab/zhuangshi/Mod_shu_03");
        mapConfig.Add(10006, "prefab/zhuangshi/Mod_liheHong");
        mapConfig.Add(10007, "prefab/zhuangshi/Mod_liheLv");
        mapConfig.Add(10008, "prefab/zhuangshi/Mod_liheCheng");
        mapConfig.Add(10009, "prefab/zhuangshi/Mod_muhe");
        mapConfig.Add(10010, "prefab/zhuangshi/Mod_shounaheHong");
        mapConfig.Add(10011, "prefab/zhuangshi/Mod_shounaheLan");
        mapConfig.Add(10012, "prefab/zhuangshi/Mod_shounaheLv");
        mapConfig.Add(10013, "prefab/zhuangshi/Mod_tijiaoxian");
        mapConfig.Add(10014, "prefab/zhuangshi/Mod_ditan");
        mapConfig.Add(10015, "prefab/zhuangshi/Mod_qiangmian_all");
        mapConfig.Add(10016, "prefab/zhuangshi/Mod_keaixiong_01");
        mapConfig.Add(10017, "prefab/zhuangshi/Mod_TianSky");
        mapConfig.Add(10018, "prefab/zhuangshi/Mod_yinying");
        mapConfig.Add(10019, "prefab/zhuangshi/Mod_xiaokonglongHong");
        mapConfig.Add(10020, "prefab/zhuangshi/Mod_xiaokonglongLv");
        mapConfig.Add(10021, "prefab/zhuangshi/Mod_chuanghu");
        mapConfig.Add(10022, "prefab/item/csdoor_effect");
        mapConfig.Add(10023, "prefab/zhuangshi/Mod_chufang_dimian");
        mapConfig.Add(10024, "prefab/zhuangshi/Mod_zhuobu");

    }
    /// <summary>
    /// Returns the live static dictionary, not a copy, so any change a caller makes is seen by
    /// every other user of the table.
    /// </summary>
    public Dictionary<int, string> getConfig()
    {
        return mapConfig;
    }

    /// <summary>
    /// Looks up with TryGetValue, so an unknown id such as 3009 returns string.Empty instead of
    /// throwing.
    /// </summary>
    public string GetPrefabName(int index)
    {
        string name;
        if (mapConfig.TryGetValue(index, out name))
        {
            return name;
        }
        else
        {
            return string.Empty;
        }
    }
}
