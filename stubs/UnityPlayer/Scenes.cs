// Plays Unity's part for the game: the scenes, prefabs and inspector values are engine assets and are not here, so this
// builds them once in plain values with the game's real components. The first scene's objects are made at the start;
// "UIScene" and each level scene are filled when they load. Prefabs are kept inactive under "Assets", and the ones the
// code loads by path are registered with the engine stand-in's Resources. Fields a scene or prefab points at its own
// child objects (transforms, texts, images, audio sources) get plain child objects of that kind; art is the engine
// stand-in's blank placeholders. The tables are plain values consistent with the code, not the game's real tuning.
// Roles.cs holds the roles' tables and the roster's views, Menus.cs the menus', Chapters.cs the levels'.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    static Transform assets;

    /// <summary>Builds the first scene: UiMgr (with the canvas), the managers that live across scenes, the sound and InitGame.</summary>
    public static InitGame LoadFirstScene()
    {
        LoadAssets();
        // UiMgr comes first: InitGame.Awake writes UiMgr.self.isOriresolution.
        var uiMgr = Make("UiMgr", null, false, typeof(UiMgr));
        var canvas = Make("Canvas", uiMgr.transform, true, typeof(Canvas), typeof(CanvasScaler), typeof(GraphicRaycaster), typeof(UiDepth));
        var mgr = uiMgr.GetComponent<UiMgr>();
        mgr.uiCanvas = canvas.GetComponent<Canvas>();
        mgr.panelLoading = Make("PanelLoading", canvas.transform, false, typeof(Canvas), typeof(PanelLoading)).GetComponent<PanelLoading>();
        mgr.panelShowTips = Make("PanelShowTips", canvas.transform, true, typeof(Canvas), typeof(PanelShowTips)).GetComponent<PanelShowTips>();
        // A tip is a UI object that ShowWordTips moves and fades as a whole; its text is a child.
        var tip = Asset("ShowWordTips", typeof(RectTransform), typeof(CanvasGroup));
        var words = tip.AddComponent<ShowWordTips>();
        words.thisTF = (RectTransform)tip.transform;
        Wire(words);
        mgr.panelShowTips.showWordTips = tip;
        Wire(mgr);
        UiTables(mgr);
        uiMgr.SetActive(true);

        GameDataObject(null).SetActive(true);
        SoundObject(null).SetActive(true);
        // Kept across scenes (its Awake): ChapterMgr inits it before each chapter scene loads.
        Make("WeatherMgr", null, true, typeof(WeatherMgr));
        var initGame = Make("InitGame", null, false, typeof(InitGame));
        initGame.GetComponent<InitGame>().siGeAni.SetActive(false);
        initGame.SetActive(true);
        return initGame.GetComponent<InitGame>();
    }

    /// <summary>
    /// The prefabs, made once and kept inactive as assets are; those loaded by path are registered with Resources. From
    /// here on each scene is filled when it loads.
    /// </summary>
    public static void LoadAssets()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
        if (assets) return;
        assets = Make("Assets", null, false).transform;
        UnityEngine.Object.DontDestroyOnLoad(assets.gameObject);
        RolePrefabs();
        MenuPrefabs();
        LevelPrefabs();
    }

    /// <summary>"GameData", the managers that live across scenes, with their inspector tables; left inactive.</summary>
    static GameObject GameDataObject(Transform parent)
    {
        var gameData = Make("GameData", parent, false, typeof(InitSet), typeof(Data), typeof(ChapterMgr), typeof(GamePlayers),
            typeof(RoleCostData), typeof(Constant), typeof(TeachMgr), typeof(StoryDialogMgr), typeof(LuckyData), typeof(ShowGiftBox),
            typeof(MonthGiftManager), typeof(EnargyMgr), typeof(EndLessModeMgr), typeof(ReadXml), typeof(SpriterNumberMgr), typeof(ToolUpdate));
        var initSet = gameData.GetComponent<InitSet>();
        initSet.isAllowNormal = initSet.isAllowError = initSet.isAllowWarning = true;
        RoleTables(gameData);
        MenuTables(gameData);
        ChapterTables(gameData);
        return gameData;
    }

    /// <summary>SoundEffectMgr with its audio sources and clip lists (blank clips); left inactive.</summary>
    static GameObject SoundObject(Transform parent)
    {
        var go = Make("SoundEffectMgr", parent, false, typeof(SoundEffectMgr));
        SoundTables(go.GetComponent<SoundEffectMgr>());
        return go;
    }

    /// <summary>The boot: the first scene, InitGame's loading of "UIScene", until PanelMainMenu is open and its Start has run.</summary>
    public static bool RunToMainMenu(Action<string> log)
    {
        log("[start] first scene: UiMgr with the canvas, the GameData managers, SoundEffectMgr, InitGame");
        var initGame = LoadFirstScene();
        string scene = SceneManager.GetActiveScene().name;
        for (int frame = 0; frame < 3000; frame++)
        {
            Engine.Step();
            if (frame == 0) log("[start] InitGame started; comic shown: " + initGame.siGeAni.activeSelf + ", loading bar shown: " + initGame.progress.gameObject.activeSelf);
            // The comic's pages are scene art that is not here: after the two seconds InitGame waits, press its skip button.
            if (initGame && initGame.siGeAni.activeSelf && Time.time > 2.1f)
            {
                log("[start] pressing the comic's skip button (InitGame.BtnBack)");
                initGame.BtnBack();
            }
            if (SceneManager.GetActiveScene().name != scene)
            {
                scene = SceneManager.GetActiveScene().name;
                log("[start] frame " + Time.frameCount + ": scene '" + scene + "' loaded");
            }
            if (PanelMainMenu.self != null && PanelMainMenu.self.gameObject.activeInHierarchy)
            {
                log("[start] pools found: UiPool " + (Data.self.uiPool != null) + ", PathPool " + (Data.self.pathPool != null)
                    + ", ObjectPool " + (Data.self.objectPool != null) + "; PanelTeach " + (PanelTeach.self != null));
                Engine.Step();
                log("[start] frame " + Time.frameCount + ": PanelMainMenu open, its Start read the save: coins "
                    + LItemManager.Instance.GetItem(EItemType.TB).Count + ", diamonds " + LItemManager.Instance.GetItem(EItemType.HC).Count
                    + ", chapters passed " + (GameDataSave.GetPassChapterI() + 1));
                return true;
            }
        }
        return false;
    }

    static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "UIScene") BuildUIScene();
        else BuildLevelScene(scene.name);
    }

    /// <summary>UIScene: the three pools, and every panel that is looked up by name under the canvas.</summary>
    static void BuildUIScene()
    {
        // InitGame finds the pools once; every later scene uses them, so they are kept across loads.
        foreach (var pool in new[] { "UiPool", "PathPool", "ObjectPool" })
        {
            var go = Make(pool, null, false, typeof(Pool));
            go.GetComponent<Pool>().isDontDestroyOnLoad = true;
            go.SetActive(true);
        }
        var canvas = UiMgr.self.uiCanvas.transform;
        foreach (var type in typeof(UiMgr).Assembly.GetTypes())
        {
            var field = type.GetField("panelName", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null && typeof(MonoBehaviour).IsAssignableFrom(type) && canvas.Find((string)field.GetValue(null)) == null)
                Make((string)field.GetValue(null), canvas, false, typeof(Canvas), type);
        }
        var menu = Make("PanelMainMenu", canvas, false, typeof(Canvas), typeof(PanelMainMenu)).GetComponent<PanelMainMenu>();
        menu.cdKeyPanel.gameObject.SetActive(false);
        // The month-gift icon sits on its button, which PanelSelectTank shows or hides.
        var tank = canvas.Find(PanelSelectTank.panelName).GetComponent<PanelSelectTank>();
        tank.monthGiftImg.transform.SetParent(Make("BtnMonthGift", tank.transform, true).transform, false);
        Make("PanelTeach", canvas, false, typeof(Canvas), typeof(PanelTeach));
        // The garage behind the roster panels. Its camera renders the roles (UICamera; the scene's main camera) and carries
        // the path CameraChange reads in its Awake, which must run before PanelCarport's (it reads that path).
        var carport = Make("PanelCarport", null, false, typeof(PanelCarport)).GetComponent<PanelCarport>();
        var cam = carport.camerachange.cameraTF.gameObject;
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<DG.Tweening.DOTweenPath>();
        carport.tankCarport.cameraTF = carport.planeCarport.cameraTF = cam.AddComponent<UICamera>();
        carport.planeCarport.roleType = RoleType.T_Plane;
        carport.planeCarport.gameObject.SetActive(false);  // it opens on the tanks' view
        foreach (var stand in new[] { carport.tankCarport, carport.planeCarport })
        {
            // One stand a role, holding the slot its model is put in (the models are prefabs: Data.UiRole_Tank/UiRole_Plane).
            stand.uiRoles = new Transform[Data.MaxPlayer];
            stand.rolesItem = new Transform[Data.MaxPlayer];
            for (int i = 0; i < Data.MaxPlayer; i++)
                stand.rolesItem[i] = Make("Item", (stand.uiRoles[i] = Make("Role" + i, stand.transform, true).transform), true).transform;
        }
        carport.camerachange.transform.SetParent(null, false);  // wakes CameraChange first, then puts it back
        carport.camerachange.transform.SetParent(carport.transform, false);
        carport.gameObject.SetActive(true);
        RosterPanels(canvas);
        MenuPanels(canvas);
        LevelPanels(canvas);
        Routers(canvas);
    }

    /// <summary>A new object with the given components, their scene references filled, left inactive or made active.</summary>
    static GameObject Make(string name, Transform parent, bool active, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (var type in components) Wire(go.AddComponent(type));
        if (active) go.SetActive(true);
        return go;
    }

    /// <summary>Points each empty scene reference of a game component at a new child object of its kind.</summary>
    static void Wire(Component component)
    {
        for (var type = component.GetType(); type != null && type.Assembly == typeof(UiMgr).Assembly; type = type.BaseType)
            foreach (var f in type.GetFields(Fields))
            {
                if (f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                var value = f.GetValue(component);
                if (value is UnityEngine.Object o ? o != null : value != null) continue;
                var t = f.FieldType;
                // Unity's serializer never leaves a serialized array, list or serializable class null.
                if (t.IsArray) f.SetValue(component, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(component, Activator.CreateInstance(t));
                else if (t.IsClass && t.IsSerializable && !typeof(UnityEngine.Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(component, Activator.CreateInstance(t));
                else if (t == typeof(GameObject)) f.SetValue(component, Child(component, f.Name, null));
                else if (t == typeof(Transform) || t == typeof(RectTransform)) f.SetValue(component, Child(component, f.Name, t == typeof(RectTransform) ? t : null).transform);
                else if (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly && !t.IsAbstract)
                    f.SetValue(component, Child(component, f.Name, t).GetComponent(t));
                // A game component: the one on this object or above it, else a child of its own (singletons and the pools,
                // found by name, live elsewhere; a Biont field is a target found at run time).
                else if (typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly == typeof(UiMgr).Assembly && !t.IsAbstract && !typeof(Biont).IsAssignableFrom(t))
                {
                    Component above = null;
                    for (var p = component.transform; p != null && above == null; p = p.parent) above = p.GetComponent(t);
                    if (above != null) f.SetValue(component, above);
                    else if (t != typeof(Pool) && t.GetField("self", BindingFlags.Static | BindingFlags.Public) == null)
                        f.SetValue(component, Make(f.Name, component.transform, true, t).GetComponent(t));
                }
                else if (t == typeof(Sprite) || t == typeof(AudioClip) || t == typeof(Texture) || t == typeof(Texture2D))
                    f.SetValue(component, Resources.Load(f.Name, t));
            }
    }

    /// <summary>A prefab kept under "Assets", registered with Resources under its path (its name is the path's last part).</summary>
    static GameObject Prefab(string path, params Type[] components)
    {
        var go = Asset(path.Substring(path.LastIndexOf('/') + 1), components);
        Resources.Register(path, go);
        return go;
    }

    /// <summary>A prefab kept under "Assets" that a field points at (not loaded by path).</summary>
    static GameObject Asset(string name, params Type[] components) => Make(name, assets, true, components);

    /// <summary>n rows of a table.</summary>
    static T[] Rows<T>(int n, Func<int, T> row)
    {
        var rows = new T[n];
        for (int i = 0; i < n; i++) rows[i] = row(i);
        return rows;
    }

    /// <summary>n child objects of the owner, each with the given component (a plain object for Transform).</summary>
    static T[] Kids<T>(Component owner, string name, int n) where T : Component =>
        Rows(n, i => (T)(typeof(T) == typeof(Transform) ? Make(name + i, owner.transform, true).transform
            : (Component)Make(name + i, owner.transform, true, typeof(T)).GetComponent<T>()));

    static GameObject Child(Component owner, string name, Type component)
    {
        var go = component == null ? new GameObject(name) : new GameObject(name, component);
        go.transform.SetParent(owner.transform, false);
        return go;
    }
}
