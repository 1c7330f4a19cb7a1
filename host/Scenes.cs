// What Unity's build would hold: the scenes (Garage, and Play{scene}{weather} for the twelve race
// scenes) built as objects and components with their serialized fields set, and the assets the
// game loads by name. Art is a blank placeholder: blank sprites, materials, shader and clips.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// These are the x positions of the four lanes. The same array feeds the spawners, the road's
    /// roadWay and the police car's lane markers. The spawner at index i gets Way value i.
    /// </summary>
    static readonly float[] Lanes = { -6, -2, 2, 6 };
    /// <summary>
    /// BuildAssets sets these fields and Garage and Play read them, so BuildAssets has to have run
    /// before either scene is built.
    /// </summary>
    static Shader shader;
    static PlayShare[] cars;
    static GameObject[] ais;
    static GameObject addTime;
    static MapSelected tile;

    public static void Register()
    {
        Engine.BuildAssets(BuildAssets);
        Engine.AddScene("Garage", Garage);
        for (int scene = 0; scene < 4; scene++)
            for (int weather = 0; weather < 3; weather++)
                Engine.AddScene("Play" + scene + weather, Play);
    }

    // ---- helpers ----

    static GameObject Go(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        // Passing false to SetParent keeps the values as local ones, so later calls to At place
        // the object relative to its parent.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject Ui(string name, Transform parent, params Type[] components)
    {
        // RectTransform goes first in the list, so the object is built as a UI object from the
        // start.
        return Go(name, parent, components.Prepend(typeof(RectTransform)).ToArray());
    }

    static GameObject At(this GameObject go, float x, float y, float z = 0) { go.transform.localPosition = new Vector3(x, y, z); return go; }

    static GameObject Hidden(this GameObject go) { go.SetActive(false); return go; }

    static GameObject Box(this GameObject go, Vector3 size, bool trigger)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    static Text Txt(string name, Transform parent, string text = "") { var t = Ui(name, parent, typeof(Text)).GetComponent<Text>(); t.text = text; return t; }

    static Image Img(string name, Transform parent) { return Ui(name, parent, typeof(Image)).GetComponent<Image>(); }

    static Sprite[] Sprites(int n) { return Enumerable.Range(0, n).Select(i => new Sprite { name = "sprite" + i }).ToArray(); }

    static FieldInfo Field(Type type, string name)
    {
        // DeclaredOnly on each type in the chain also finds private fields that base classes
        // declare. If no type has the field, null comes back, and Set or Get then fail on it.
        for (Type t = type; t != null; t = t.BaseType)
            if (t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is FieldInfo f) return f;
        return null;
    }

    static void Set(object target, string field, object value) { Field(target.GetType(), field).SetValue(target, value); }

    static T Get<T>(object target, string field) { return (T)Field(target.GetType(), field).GetValue(target); }

    /// <summary>Each unset serialized reference of c (or only the named ones) gets a blank child
    /// object of its type under `under`, named after the field; a new game component is filled
    /// the same way.</summary>
    static void Fill(Component c, Transform under, params string[] only)
    {
        // The walk stops only at MonoBehaviour, so c must derive from it.
        for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // The checks follow Unity's serialization rule: public or [SerializeField], and
                // not [HideInInspector]. Already-set references are kept, so hand-set fields and
                // earlier Fill calls win. Value-type fields are never null and are never touched.
                // This is why the builders first call Fill with a name list to place those widgets
                // under a chosen parent, and only then call a plain Fill that puts the rest under
                // the panel root.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector)) || f.GetValue(c) != null) continue;
                if (only.Length > 0 && !only.Contains(f.Name)) continue;
                // Blank returns null for types it does not handle, and those fields stay unset.
                object blank = Blank(f.FieldType, f.Name, under);
                if (blank != null) f.SetValue(c, blank);
            }
    }

    static object Blank(Type type, string name, Transform under)
    {
        // Whether to build a UI object depends only on whether the parent is a RectTransform.
        bool ui = under is RectTransform;
        if (type == typeof(GameObject)) return (ui ? Ui(name, under) : Go(name, under));
        if (typeof(Transform).IsAssignableFrom(type)) return (ui ? Ui(name, under) : Go(name, under)).transform;
        if (typeof(Component).IsAssignableFrom(type))
        {
            // Collider is abstract, so a field of that type gets a BoxCollider.
            Type kind = type == typeof(Collider) ? typeof(BoxCollider) : type;
            // UI components get a RectTransform even under a non-UI parent.
            GameObject go = ui || typeof(UIBehaviour).IsAssignableFrom(kind) ? Ui(name, under) : Go(name, under);
            if (kind == typeof(Button)) go.AddComponent<Image>();
            Component c = go.AddComponent(kind);
            // Components from the game's own assembly are filled in turn under their own object,
            // so nested game components also get their references.
            if (kind.Assembly == typeof(GameContext).Assembly) Fill(c, go.transform);
            return c;
        }
        if (type == typeof(Sprite)) return new Sprite { name = name };
        if (type == typeof(AudioClip)) return new AudioClip { name = name };
        // Every blank material uses the shared shader, which BuildAssets creates before anything
        // else.
        if (type == typeof(Material)) return new Material(shader) { name = name };
        if (type == typeof(Shader)) return shader;
        // An array field becomes an empty array of its element type, so a Sprite[] field gets
        // length 0.
        if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
        return null;
    }

    static T Panel<T>(Transform canvas, out Transform ui, bool shown = false) where T : MonoBehaviour
    {
        // Each panel is an object named after its type, holding a child "UIGameObject" that
        // carries its content. The content is inactive unless shown is true. The field is set by
        // reflection because it may not be public. Callers receive the content's transform and
        // build their widgets under it.
        GameObject go = Ui(typeof(T).Name, canvas);
        T panel = go.AddComponent<T>();
        GameObject content = Ui("UIGameObject", go.transform);
        content.SetActive(shown);
        Set(panel, "UIGameObject", content);
        ui = content.transform;
        return panel;
    }

    // ---- assets ----

    static void BuildAssets()
    {
        shader = new Shader { name = "blank" };
        // Each field of MusicName gives a clip provided under "Audio/" plus the field's value.
        // This matches the "Audio/" ResDir that Garage gives the SoundManager.
        foreach (FieldInfo f in typeof(MusicName).GetFields())
            Resources.Provide("Audio/" + f.GetValue(null), new AudioClip { name = (string)f.GetValue(null) });
        Resources.Provide("Audio/CC", new AudioClip { name = "CC" });

        var carTable = (CarInfoConfigSheetSerializableSet)Resources.Load("CarInfoConfigSheetSerializableSet");
        // The table has one row per car per level, so Distinct leaves one prefab per car in
        // first-seen order. Rows with carid 0,0,0,1,1,1 give Car0 and Car1.
        cars = carTable.CarInfoConfigs.Select(row => row.carid).Distinct().Select(CarPrefab).ToArray();
        ais = Enumerable.Range(0, 3).Select(AiPrefab).ToArray();

        // Three prop templates, Prop0 to Prop2, each a 2×2×2 trigger tagged Prop with a matching
        // TriggerProp type.
        for (int type = 0; type < 3; type++)
        {
            GameObject prop = Go("Prop" + type, null).Box(new Vector3(2, 2, 2), true);
            prop.tag = "Prop";
            prop.AddComponent<TriggerProp>().type = type;
            Resources.Provide("Prop" + type, prop);
        }
        // This template is not provided by name. Play hands it to SpawnTime directly.
        addTime = Go("AddTime", null, typeof(AddTime)).Box(new Vector3(4, 4, 4), true);
        addTime.tag = "AddTime";

        GameObject t = Ui("MapSelected", null);
        tile = t.AddComponent<MapSelected>();
        tile.GameTypeProp = Ui("GameTypeProp", t.transform).Hidden();
        tile.txtYellowNum = Txt("txtYellowNum", tile.GameTypeProp.transform);
        tile.txtGreenNum = Txt("txtGreenNum", tile.GameTypeProp.transform);
        tile.txtBuleNum = Txt("txtBuleNum", tile.GameTypeProp.transform);
        tile.GameTypeDistance = Ui("GameTypeDistance", t.transform).Hidden();
        Txt("txtGoal", tile.GameTypeDistance.transform, "REACH THE DISTANCE");
        tile.GameTypeMiss = Ui("GameTypeMiss", t.transform).Hidden();
        // The named Fill has to come first: txtMiss then sits under GameTypeMiss instead of being
        // placed at the tile's root by the general Fill that follows.
        Fill(tile, tile.GameTypeMiss.transform, "txtMiss");
        Fill(tile, t.transform);
    }

    static PlayShare CarPrefab(int id)
    {
        // The root is a solid 1.8×1.5×4 box tagged Player.
        GameObject root = Go("Car" + id, null, typeof(PlayShare), typeof(LineCarControl), typeof(LineCarAudio), typeof(HandAniController), typeof(Rigidbody), typeof(AudioListener))
            .Box(new Vector3(1.8f, 1.5f, 4), false);
        root.tag = "Player";
        var control = root.GetComponent<LineCarControl>();
        control.Body = Go("Body", root.transform).transform;
        Go("Light", control.Body);
        Go("Driver", control.Body, typeof(Animator));
        control.cameraContnier = Go("cameraContnier", root.transform).transform;
        GameObject cam = Go("cameraTransform", control.cameraContnier, typeof(Camera), typeof(SimpleColorCorrection));
        control.cameraTransform = cam.transform;
        control.simpleColorCorrection = cam.GetComponent<SimpleColorCorrection>();
        control.simpleColorCorrection.enabled = false;
        control.simpleColorCorrection.simpleColorCorrectionCurvesShader = shader;
        // These are three camera anchors: one near the driver's seat, a chase point 3 up and 7
        // behind, and one 1.8 ahead.
        control.cameraFollow1 = Go("cameraFollow1", root.transform).At(-0.4f, 1.1f, 0.2f).transform;
        control.cameraFollow2 = Go("cameraFollow2", root.transform).At(0, 3, -7).transform;
        control.cameraFollow3 = Go("cameraFollow3", root.transform).At(0, 1.4f, 1.8f).transform;
        // The two side star zones sit at x ±1.8, and ts holds their TriggerStar components. The
        // front zone, 3.5 ahead, is built but not added to ts.
        control.ts = new[] { Star("TriggerStarLeft", root, -1.8f, 0, typeof(TriggerStar)), Star("TriggerStarRight", root, 1.8f, 0, typeof(TriggerStar)) }
            .Select(s => s.GetComponent<TriggerStar>()).ToArray();
        Star("TriggerStarFont", root, 0, 3.5f, typeof(TriggerStarFont));
        // Even indices sit on the left (x −0.8) and indices below 2 at the front (z 1.3). Wheel 3
        // therefore ends up at (0.8, 0.3, −1.3).
        control.wheelMesh = Enumerable.Range(0, 4).Select(i => Go("wheel" + i, root.transform).At(i % 2 == 0 ? -0.8f : 0.8f, 0.3f, i < 2 ? 1.3f : -1.3f).transform).ToArray();
        control.leftSkid = Go("leftSkid", root.transform, typeof(LineWheel)).At(-0.8f, 0, -1.3f).GetComponent<LineWheel>();
        control.rightSkid = Go("rightSkid", root.transform, typeof(LineWheel)).At(0.8f, 0, -1.3f).GetComponent<LineWheel>();
        // The curve rises from 0 to 0.05 at its midpoint and back to 0.
        control.bodyAnimationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.05f), new Keyframe(1, 0));
        control.pitch = 0.3f;
        // Fill creates carLight and rearLight as blank objects, which the next lines can then
        // switch off. The fields set by hand above are left as they are.
        Fill(control, root.transform);
        control.carLight.SetActive(false);
        control.rearLight.SetActive(false);
        var audio = root.GetComponent<LineCarAudio>();
        Fill(audio, root.transform);
        var share = root.GetComponent<PlayShare>();
        Fill(share, root.transform);
        // The colour blends from the id: id 0 gives (0, 0.3, 1), id 5 gives (0.5, 0.3, 0.5) and id
        // 10 gives (1, 0.3, 0).
        share.bodyMaterial.SetColor("_Color", new Color(id / 10f, 0.3f, 1 - id / 10f));
        return share;
    }

    static GameObject Star(string name, GameObject car, float x, float z, Type kind)
    {
        // The zone is a 1.8×1.5×3 trigger at (x, 0, z). Its component's "prefab" field is set by
        // reflection to a child named "star".
        GameObject zone = Go(name, car.transform, kind).At(x, 0, z).Box(new Vector3(1.8f, 1.5f, 3), true);
        Set(zone.GetComponent(kind), "prefab", Go("star", zone.transform));
        return zone;
    }

    static GameObject AiPrefab(int i)
    {
        // A solid box the size of the player car, tagged AI and put on layer 10.
        GameObject go = Go("AI" + i, null, typeof(CarAI), typeof(Rigidbody)).Box(new Vector3(1.8f, 1.5f, 4), false);
        go.tag = "AI";
        go.layer = 10;
        Go("Body", go.transform);
        return go;
    }

    // ---- the garage: menu, garage, map screen, settings, shop, prompts ----

    static void Garage()
    {
        GameObject context = Go("GameContext", null, typeof(GameContext), typeof(SoundManager), typeof(SocialAndroid));
        var gameContext = context.GetComponent<GameContext>();
        // GameContext gets the car and AI prefabs built by BuildAssets.
        gameContext.prefabs = Scenes.cars;
        gameContext.ais = ais;
        context.GetComponent<SoundManager>().ResDir = "Audio/";

        Transform canvas = Ui("Canvas", null, typeof(CanvasScaler)).transform;
        // The hidden, rotating car holder is shared by the cars, map and shop presenters.
        GameObject carPos = Go("CarPos", canvas, typeof(CarContainerRotate)).Hidden();
        carPos.GetComponent<CarContainerRotate>().speed = 20;

        var menu = Panel<MenuViewPresenter>(canvas, out Transform menuUi);
        Fill(menu, menuUi);

        var cars = Panel<CarsViewPresenter>(canvas, out Transform carsUi);
        Set(cars, "CarPos", carPos.transform);
        cars.imgColor = Img("imgColor", carsUi);
        // The apply-colour button starts hidden.
        cars.btnApplyColor = Ui("btnApplyColor", cars.imgColor.transform, typeof(Image), typeof(Button)).Hidden().GetComponent<Button>();
        // Each of the four swatch buttons gets its colour written to its own Image.
        var swatches = new[] { ("colorRed", Color.red), ("colorGreen", Color.green), ("colorBlue", Color.blue), ("colorWhite", Color.white) };
        cars.btnColors = swatches.Select(s =>
        {
            var b = Ui(s.Item1, cars.imgColor.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
            b.image.color = s.Item2;
            return b;
        }).ToArray();
        GameObject objLock = Ui("objLock", carsUi);
        Set(cars, "objLock", objLock);
        Fill(cars, objLock.transform, "btnBuyCar", "txtCarCoin");
        cars.imgUpContainer = Img("imgUpContainer", carsUi);
        Fill(cars, cars.imgUpContainer.transform, "btnUpSpeed", "btnUpBrake", "btnUpFuel", "btnUpAcc", "txtSpeed2", "txtAcc2", "txtBrake2", "txtFuel2",
            "txtNextSpeed", "txtNextAcc", "txtNextBrake", "txtNextFuel", "txtSpeedUpCoins", "txtBrakeUpCoins", "txtFuelUpCoins", "txtAccUpCoins",
            "txtAccLevel", "txtFuelLevel", "txtBrakeLevel", "txtSpeedLevel", "imgSpeed2", "imgBrake2", "imgFuel2", "imgAcc2");
        Fill(cars, carsUi, "imgAccUpSucc", "imgFullUpSucc", "imgBrakeUpSucc", "imgSpeedUpSucc");
        // The four upgrade-success marks are created by the Fill above and hidden right away.
        foreach (UpSuccessAni mark in new[] { cars.imgAccUpSucc, cars.imgFullUpSucc, cars.imgBrakeUpSucc, cars.imgSpeedUpSucc }) mark.gameObject.SetActive(false);
        cars.imgbottomUnLocked = Img("imgbottomUnLocked", carsUi);
        Fill(cars, cars.imgbottomUnLocked.transform, "btnUp", "btnColor", "btnSet", "btnOpenShop1", "btnGetFree", "btnRate", "btnShare", "btnRank", "btnLevel");

        MapScreen(canvas, carPos);

        var shop = Panel<ShopViewPresenter>(canvas, out Transform shopUi);
        shop.carpos = carPos;
        Fill(shop, shopUi);
        var set = Panel<SetViewPresenter>(canvas, out Transform setUi);
        Fill(set, setUi);
        var share = Panel<ShareViewPresenter>(canvas, out Transform shareUi);
        Fill(share, shareUi);
        var promotion = Panel<PopularizeViewPresenter>(canvas, out Transform promotionUi);
        promotion.icons = Sprites(2);
        promotion.xcs = Sprites(2);
        Fill(promotion, promotionUi);
        TipViewPresenter tip = Panel<TipViewPresenter>(canvas, out Transform tipUi);
        Fill(tip, tipUi);
        // Assigning the tip panel before the last Fill stops Fill from creating a blank one. That
        // last Fill puts every still-unset cars field under carsUi.
        cars.tipViewPresenter = tip;
        Fill(cars, carsUi);
    }

    static void MapScreen(Transform canvas, GameObject carPos)
    {
        var map = Panel<MapViewPresenter>(canvas, out Transform ui);
        // There are four scene names and three weather names, the same counts as the scene and
        // weather loops in Register.
        map.SceneName = new[] { "CITY", "DESERT", "SNOW", "COAST" };
        map.WeatherName = new[] { "DAY", "DUSK", "NIGHT" };
        map.TypeName0 = "ONE WAY";
        map.TypeName1 = "TWO WAY";
        map.sceneSprite = Sprites(4);
        map.weatherSprite = Sprites(3);
        map.gametype = Sprites(2);
        map.carContatiner = carPos;
        map.mapselected = tile;

        map.imgSelectModePanel = Img("imgSelectModePanel", ui);
        Fill(map, map.imgSelectModePanel.transform, "btnCAREER", "btnENDLESS", "btnTIMETRIAL", "btnFREERIDE", "imgModeSelect", "txtGameMode", "txtHighestScore",
            "btnOneWay", "btnTwoWay", "btnOneWayLocked", "btnTwoWayLocked", "imgWaySelect");
        // The locked labels can only be added once the Fill above has created the locked buttons.
        map.txtOneWayLocked = Txt("txtOneWayLocked", map.btnOneWayLocked.transform);
        map.txtTwoWayLocked = Txt("txtTwoWayLocked", map.btnTwoWayLocked.transform);

        map.imgSelectScenePanel = Img("imgSelectScenePanel", ui);
        Fill(map, map.imgSelectScenePanel.transform, "btnSecne0", "btnSecne1", "btnSecne2", "btnSecne3", "imgSceneSelect",
            "btnWeatherDay", "btnWeatherDusk", "btnWeatherNight", "btnWeatherDayLocked", "btnWeatherDuskLocked", "btnWeatherNightLocked", "imgWeatherSelect");
        // Each scene button gets a child text named SceneName.
        foreach (Button b in new[] { map.btnSecne0, map.btnSecne1, map.btnSecne2, map.btnSecne3 }) Txt("SceneName", b.transform);
        map.txtWeatherDayLocked = Txt("txtWeatherDayLocked", map.btnWeatherDayLocked.transform);
        map.txtWeatherDuskLocked = Txt("txtWeatherDuskLocked", map.btnWeatherDuskLocked.transform);
        map.txtWeatherNightLocked = Txt("txtWeatherNightLocked", map.btnWeatherNightLocked.transform);

        map.imgMaps = Img("imgMaps", ui);
        GameObject list = Ui("mapContatiner", map.imgMaps.transform, typeof(GridLayoutGroup), typeof(InputMapTran));
        map.mapContatiner = (RectTransform)list.transform;
        var grid = list.GetComponent<GridLayoutGroup>();
        grid.cellSize = new Vector2(250, 164);
        grid.constraintCount = 3;
        var pan = list.GetComponent<InputMapTran>();
        pan.speed = 1;
        // The row count rounds up with integer division, so 7 maps give (7+2)/3 = 3 rows and imgY
        // = 3 × 164 = 492.
        int rows = (((MapInfoConfigSheetSerializableSet)Resources.Load("MapInfoConfigSheetSerializableSet")).MapInfoConfigs.Length + 2) / 3;
        pan.imgY = rows * grid.cellSize.y;
        map.imgSelected = Img("imgSelected", map.imgMaps.transform);

        map.imgWeather = Img("imgWeather", ui);
        map.txtWeather = Txt("txtWeather", map.imgWeather.transform);
        map.imgType = Img("imgType", ui);
        map.txtType = Txt("txtType", map.imgType.transform);

        // The loading overlay starts hidden and holds an image plus four map sprites.
        GameObject load = Ui("load", ui, typeof(Image), typeof(LoadImg)).Hidden();
        var loadImg = load.GetComponent<LoadImg>();
        loadImg.imgload = Img("imgload", load.transform);
        loadImg.mapSprite = Sprites(4);
        map.load = load;
        Fill(map, ui);
    }

    // ---- a race scene ----

    static void Play()
    {
        GameObject gamePlay = Go("GamePlay", null, typeof(GamePlay));
        var play = gamePlay.GetComponent<GamePlay>();
        GameObject spawn = Go("SpawnParent", gamePlay.transform, typeof(SpawnParent));
        play.spawnParent = spawn.GetComponent<SpawnParent>();
        // Spawner i sits in lane Lanes[i] as a 3×2×8 trigger and gets Way value i.
        for (int i = 0; i < 4; i++)
            Go("SpawnCar" + i, spawn.transform, typeof(SpawnCar)).At(Lanes[i], 0).Box(new Vector3(3, 2, 8), true).GetComponent<SpawnCar>().way = (Way)i;
        Go("SpawnProp", spawn.transform, typeof(SpawnProp));
        // SpawnTime's addTime field is set by reflection to the shared template from BuildAssets.
        Set(Go("SpawnTime", spawn.transform, typeof(SpawnTime)).GetComponent<SpawnTime>(), "addTime", addTime);
        play.CameraFollow3 = Go("CameraFollow3", gamePlay.transform).At(0, 7, -8).transform;
        Fill(play, gamePlay.transform);

        GameObject roads = Go("RoadSetting", null, typeof(RoadSetting));
        var road = roads.GetComponent<RoadSetting>();
        // Five sections 100 apart, at z 0 to 400. Each one holds a 20-wide trigger 90 along it. A
        // distance of 500 equals five sections of 100.
        road.roads = Enumerable.Range(0, 5).Select(k => Go("Road" + k, roads.transform).At(0, 0, k * 100)).ToArray();
        foreach (GameObject section in road.roads)
            Go("TriggerNextRoad", section.transform, typeof(TriggerNextRoad)).At(0, 0, 90).Box(new Vector3(20, 4, 2), true);
        road.roadWay = Lanes;
        road.distance = 500;

        GameObject score = Go("TriggerScore", null, typeof(AudioSource), typeof(TriggerScore)).Box(new Vector3(8, 2, 4), true);
        score.GetComponent<AudioSource>().playOnAwake = false;
        // The hide trigger sits 30 behind the score trigger, as its child.
        Go("TriggerHideCar", score.transform, typeof(TriggerHideCar)).At(0, 0, -30).Box(new Vector3(30, 4, 4), true);
        Go("InputSystem", null, typeof(InputSystem));
        GameObject skid = Go("Skidmarks", null, typeof(AudioSource), typeof(Skidmarks));
        skid.GetComponent<Skidmarks>().audio = skid.GetComponent<AudioSource>();

        // The police car starts 40 behind the origin as a solid box the size of the player car.
        GameObject policeCar = Go("PoliceCar", null, typeof(PoliceCar)).At(0, 0, -40).Box(new Vector3(1.8f, 1.5f, 4), false);
        policeCar.tag = "Police";
        var police = policeCar.GetComponent<PoliceCar>();
        police.angle = 20;
        police.angleSpeed = 5;
        police.road = Go("road", null).transform;
        // The road root gets one roadWay child per lane.
        police.roadWays = Lanes.Select(x => Go("roadWay", police.road).At(x, 0).transform).ToArray();
        // Only these six fields are filled. No general Fill follows, so any other unset field of
        // the police car stays null.
        Fill(police, policeCar.transform, "body", "Wheel1", "Wheel2", "BlueLight", "RedLight", "audio");

        Transform canvas = Ui("Canvas", null, typeof(CanvasScaler)).transform;
        var controls = Panel<GameViewPresenter>(canvas, out Transform controlsUi);
        Fill(controls, controlsUi);
        // Hud returns its content transform so that Intro can look up the HUD widgets by name.
        // This is why Intro runs last.
        Transform hud = Hud(canvas);
        Pause(canvas);
        Results(canvas);
        Intro(canvas, hud);
    }

    static Transform Hud(Transform canvas)
    {
        // The HUD is the only panel in this scene that is created shown.
        var info = Panel<GameInfoViewPresenter>(canvas, out Transform ui, true);
        Image clock = Img("imgTime", ui);
        info.imgTime = clock;
        info.txtTime = Txt("txtTime", clock.transform);
        // The ChangeScale on the clock starts disabled.
        info.cs = clock.gameObject.AddComponent<ChangeScale>();
        info.cs.enabled = false;
        info.txtYellow = Txt("txtYellow", Img("imgYellow", ui).transform);
        info.txtGreen = Txt("txtGreen", Img("imgGreen", ui).transform);
        info.txtBlue = Txt("txtBlue", Img("imgBlue", ui).transform);
        info.txtovertakes = Txt("txtovertakes", ui, "OVERTAKES");
        info.txtMiss = Txt("txtMiss", info.txtovertakes.transform);
        info.imgDis = Img("imgDis", Img("imgDisbg", ui).transform);
        info.imgHighSpeed = Img("imgHighSpeed", ui);
        info.imgHighSpeed.gameObject.SetActive(false);
        info.txtHighSpeed = Txt("txtHighSpeed", info.imgHighSpeed.transform);
        // The two "+20" texts sit 200 to either side and start hidden.
        info.txtPassScoreRight = Txt("txtPassScoreRight", ui, "+20").gameObject.At(200, 0).Hidden().GetComponent<Text>();
        info.txtPassScoreLeft = Txt("txtPassScoreLeft", ui, "+20").gameObject.At(-200, 0).Hidden().GetComponent<Text>();
        info.imgProp = Img("imgProp", ui);
        info.imgProp.gameObject.SetActive(false);
        info.imgSpeed = Img("imgSpeed", ui);
        info.imgIndic = Img("imgIndic", info.imgSpeed.transform);
        Fill(info, ui);
        return ui;
    }

    static void Pause(Transform canvas)
    {
        var pause = Panel<PauseViewPresenter>(canvas, out Transform ui);
        pause.imgContainer = Img("imgContainer", ui);
        Fill(pause, pause.imgContainer.transform, "btnResume", "btnMenu", "btnRestart", "btnShowSet");
        pause.imgSet = Img("imgSet", ui);
        Fill(pause, pause.imgSet.transform, "btnMirrors", "btnSound", "btnClose", "dropCamera", "dropControl");
        pause.load = Ui("load", ui).Hidden();
        Fill(pause, ui);
    }

    static void Results(Transform canvas)
    {
        var over = Panel<OverViewPresenter>(canvas, out Transform ui);
        over.imgOver = Img("imgOver", ui);
        over.imgOver.gameObject.SetActive(false);
        Transform panel = over.imgOver.transform;
        (string img, string[] texts)[] figures =
        {
            ("imgDis", new[] { "txtDistance", "txtdisc" }), ("imgMiss", new[] { "txtMiss", "txtmissc" }),
            ("imgHighSpeed", new[] { "txtHighSpeed", "txthightspeedc" }), ("imgAward", new[] { "txtAwardc" }), ("imgTotalCoins", new[] { "txtCoins" }),
        };
        // The figures stack downward at y = 100 − 50i, that is 100, 50, 0, −50 and −100. Each
        // image is set on the presenter by its name, and its texts are filled under it.
        for (int i = 0; i < figures.Length; i++)
        {
            Image figure = Img(figures[i].img, panel);
            figure.gameObject.At(0, 100 - 50 * i);
            Set(over, figures[i].img, figure);
            Fill(over, figure.transform, figures[i].texts);
        }
        over.imgLevel = Img("imgLevel", panel);
        over.txtLevel = Txt("txtLevel", over.imgLevel.transform);
        // These named widgets go under the result panel. imgBroken, created here, is hidden next.
        Fill(over, panel, "txtScore", "txtTitle", "txtCurrentLevel", "imgScore", "imgBroken", "btnNext", "btnMenu", "btnRestart", "btnRate", "btnShare", "btnGetFreeCoins");
        over.imgBroken.gameObject.SetActive(false);
        over.imgCrashed = Img("imgCrashed", ui);
        over.imgCrashed.gameObject.SetActive(false);
        Fill(over, over.imgCrashed.transform, "btnCancel", "btnFree");
        over.imgRate = Img("imgRate", ui);
        over.imgRate.gameObject.SetActive(false);
        Txt("txtRate", over.imgRate.transform, "RATE THIS GAME");
        Fill(over, over.imgRate.transform, "btnRate2", "btnClose");
        over.load = Ui("load", ui).Hidden();
        // The last Fill places every remaining field under the results root.
        Fill(over, ui);
    }

    static void Intro(Transform canvas, Transform hud)
    {
        GameObject go = Ui("UIGameStart", canvas, typeof(UIGameStart));
        var intro = go.GetComponent<UIGameStart>();
        intro.missiontemp = (RectTransform)Ui("missiontemp", go.transform).At(0, 600).transform;
        intro.mission = (RectTransform)Ui("mission", go.transform).transform;
        intro.txtMission = Txt("txtMission", intro.mission);
        intro.Txtovertake = Txt("Txtovertake", intro.mission);
        intro.keepYourEyes = Txt("keepYourEyes", intro.mission, "KEEP YOUR EYES ON THE ROAD");
        // Find only searches direct children by name. Each of these was made by Img or Txt
        // straight under the HUD content, so the lookup finds it, and the cast holds because Ui
        // gives each one a RectTransform.
        intro.imgs = new[] { "imgYellow", "imgGreen", "imgBlue" }.Select(n => (RectTransform)hud.Find(n)).ToArray();
        // The three markers sit at x −600 and y 0, 50 and 100.
        intro.imgPos = Enumerable.Range(0, 3).Select(i => (RectTransform)Ui("imgPos" + i, go.transform).At(-600, 50 * i).transform).ToArray();
        intro.txtovertakes = (RectTransform)hud.Find("txtovertakes");
        intro.time = (RectTransform)hud.Find("imgTime");
        intro.timeTempPos = (RectTransform)Ui("timeTempPos", go.transform).At(0, 600).transform;
        intro.imgDisbg = (RectTransform)hud.Find("imgDisbg");
        // The countdown texts 3, 2 and 1 start hidden, and sc keeps their objects in that order.
        intro.sc = new[] { "3", "2", "1" }.Select(n => Txt("count" + n, go.transform, n).gameObject.Hidden()).ToArray();
        Fill(intro, go.transform);
    }
}
